/*
 * Abstraction over the AppMetrica analytics library. It covers activation with a config and an
 * activation event, pausing and resuming sessions, and reporting events, errors, revenue and user
 * profiles. It also switches location tracking and statistics sending, flushes the events buffer
 * and looks up the device id.
 */
using System;
using System.Collections.Generic;

public interface IYandexAppMetrica
{
  event ConfigUpdateHandler OnActivation;

  YandexAppMetricaConfig? ActivationConfig { get; }

  void ActivateWithConfiguration(YandexAppMetricaConfig config);

  void ResumeSession();

  void PauseSession();

  void ReportEvent(string message);

  void ReportEvent(string message, Dictionary<string, object> parameters);

  void ReportEvent(string message, string json);

  void ReportError(string condition, string stackTrace);

  void ReportError(string groupIdentifier, string condition, string stackTrace);

  void ReportError(string groupIdentifier, string condition, Exception exception);

  void SetLocationTracking(bool enabled);

  void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates);

  string LibraryVersion { get; }

  int LibraryApiLevel { get; }

  void SetUserProfileID(string userProfileID);

  void ReportUserProfile(YandexAppMetricaUserProfile userProfile);

  void ReportRevenue(YandexAppMetricaRevenue revenue);

  void SetStatisticsSending(bool enabled);

  void SendEventsBuffer();

  /// <summary>
  /// The device id comes back through the callback as a string plus a nullable error, not as a
  /// return value.
  /// </summary>
  void RequestAppMetricaDeviceID(
    Action<string, YandexAppMetricaRequestDeviceIDError?> action);

  void ReportReferralUrl(string referralUrl);

  void ReportAppOpen(string deeplink);

  void PutErrorEnvironmentValue(string key, string value);
}
