/*
 * Keeps analytics calls on the device: each report method formats its arguments into one line of
 * text and passes it to Report, which adds it to Reports and writes it to the Unity log while
 * statistics sending is on. Activation, session, location, profile id and error-environment calls
 * only set state, and activation also raises OnActivation. The device id request answers at once
 * with a network error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AppMetrica stand-in: no SDK ships, so reports are kept in Reports and written to the log;
/// nothing leaves the device. Session, location and sending switches are only held.
/// </summary>
public class YandexAppMetricaSink : IYandexAppMetrica
{
  /// <summary>
  /// A repeated key replaces the earlier value.
  /// </summary>
  private readonly Dictionary<string, string> _errorEnvironment = new Dictionary<string, string>();

  public event ConfigUpdateHandler OnActivation;

  public YandexAppMetricaConfig? ActivationConfig { get; private set; }

  public bool SessionActive { get; private set; }

  public bool LocationTracking { get; private set; }

  public YandexAppMetricaConfig.Coordinates? Location { get; private set; }

  /// <summary>
  /// Starts true, so reports are kept from construction until SetStatisticsSending(false).
  /// </summary>
  public bool StatisticsSending { get; private set; } = true;

  public string UserProfileID { get; private set; }

  public List<string> Reports { get; } = new List<string>();

  public string LibraryVersion => "stand-in";

  public int LibraryApiLevel => 0;

  public void ActivateWithConfiguration(YandexAppMetricaConfig config)
  {
    // The config is stored and the session opened before OnActivation is raised, so handlers
    // already see SessionActive as true.
    ActivationConfig = config;
    SessionActive = true;
    OnActivation?.Invoke(config);
  }

  public void ResumeSession() => SessionActive = true;

  public void PauseSession() => SessionActive = false;

  public void ReportEvent(string message) => Report("event", message);

  /// <summary>
  /// Each parameter prints as its KeyValuePair text, so {"lvl": 3} gives "msg [lvl, 3]". Null
  /// parameters give the message followed by a space.
  /// </summary>
  public void ReportEvent(string message, Dictionary<string, object> parameters) =>
    Report("event", message + " " + string.Join(", ", parameters ?? new Dictionary<string, object>()));

  public void ReportEvent(string message, string json) => Report("event", message + " " + json);

  public void ReportError(string condition, string stackTrace) => Report("error", condition + "\n" + stackTrace);

  public void ReportError(string groupIdentifier, string condition, string stackTrace) =>
    Report("error", $"[{groupIdentifier}] {condition}\n{stackTrace}");

  public void ReportError(string groupIdentifier, string condition, Exception exception) =>
    Report("error", $"[{groupIdentifier}] {condition}\n{exception}");

  public void SetLocationTracking(bool enabled) => LocationTracking = enabled;

  public void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates) => Location = coordinates;

  public void SetUserProfileID(string userProfileID) => UserProfileID = userProfileID;

  /// <summary>
  /// Only the stored profile id goes into the report, not the profile's contents.
  /// </summary>
  public void ReportUserProfile(YandexAppMetricaUserProfile userProfile) => Report("profile", UserProfileID);

  /// <summary>
  /// A null Quantity prints as 1, so product "gem" at 0.99 USD gives "gem 0.99 USD x1".
  /// </summary>
  public void ReportRevenue(YandexAppMetricaRevenue revenue) =>
    Report("revenue", $"{revenue.ProductID} {revenue.PriceDecimal} {revenue.Currency} x{revenue.Quantity ?? 1}");

  public void SetStatisticsSending(bool enabled) => StatisticsSending = enabled;

  /// <summary>
  /// Only logs how many reports are held and leaves the list as it is.
  /// </summary>
  public void SendEventsBuffer() => Debug.Log($"AppMetrica: {Reports.Count} reports kept");

  /// <summary>
  /// There is no server to give a device id, so the request fails as a network error.
  /// </summary>
  public void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action) =>
    action?.Invoke(null, YandexAppMetricaRequestDeviceIDError.NETWORK);

  public void ReportReferralUrl(string referralUrl) => Report("referral", referralUrl);

  public void ReportAppOpen(string deeplink) => Report("open", deeplink);

  public void PutErrorEnvironmentValue(string key, string value) => _errorEnvironment[key] = value;

  private void Report(string kind, string text)
  {
    // Sending switched off keeps reports out, as the SDK would.
    if (!StatisticsSending) return;

    // Entries read "kind: text", so ReportEvent("start") stores "event: start" and logs
    // "AppMetrica event: start".
    Reports.Add(kind + ": " + text);
    Debug.Log("AppMetrica " + kind + ": " + text);
  }
}
