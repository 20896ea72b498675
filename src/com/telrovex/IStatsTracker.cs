/*
 * Event and purchase tracking contract; each call takes a flag mask that chooses which trackers
 * receive it.
 */
using System.Collections.Generic;
namespace com.telrovex
{
	[System.Flags]
	public enum TrackerType
	{
		None = 0,
		AppMetricaTracker = 1,
		FirebaseTracker = 2,
		FacebookTracker = 4,
		AppsFlyerTracker = 8,
		/// <summary>
		/// ~8 is -9, every bit set except 8, so masking it with All leaves AppMetrica, Firebase and
		/// Facebook.
		/// </summary>
		AllExeptAppsFlyer = ~AppsFlyerTracker,
		All = AppMetricaTracker | FirebaseTracker | FacebookTracker | AppsFlyerTracker
	}
	public interface IStatsTracker
	{
		void TrackEvent(string eventName, TrackerType trackerMask = TrackerType.AllExeptAppsFlyer);
		void TrackEvent(string eventName, Dictionary<string,object> parameters, TrackerType trackerMask = TrackerType.AllExeptAppsFlyer);
		void TrackPurchase(IPurchaseData purchaseData, TrackerType trackerMask = TrackerType.AllExeptAppsFlyer);
	}
}
