/*
 * Checks the daily bonus, bonus panel, Android notifications, Play Games, review, privacy window
 * and analytics on a fresh scene in each test. The checks read the money label, PlayerPrefs, the
 * captured Log and AndroidNotificationCenter's lists. The constructor clears scheduled
 * notifications, channels and the last intent, because that center is static and would otherwise
 * carry them from one test to the next. Restart checks quit with EngineLoop.ApplicationQuit and
 * build again in the same data folder.
 */
using System;
using System.IO;
using System.Linq;
using Firebase.Analytics;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J27-J31: daily bonus and bonus panel, notifications, Play Games, review and privacy, analytics.
public class ServicesTests : SceneTest
{
    public ServicesTests()
    {
        AndroidNotificationCenter.CancelAllNotifications();
        AndroidNotificationCenter.Channels.Clear();
        AndroidNotificationCenter.LastIntent = null;
    }

    /// <summary>
    /// The money label text, so amounts are compared as strings.
    /// </summary>
    static string Money => Label("Canvas/moneyText").text;

    [Fact]
    public void DailyBonusPaysTheDaysRewardOnceAndKeepsIt()
    {
        TruckersScene.Build();
        Assert.Contains("DailyBonus/dailyPanel/Day1/reward: 100", Play("screen"));
        // Both the button and GetReward run, yet money is 100, so the second claim pays nothing.
        Play("press Canvas/DailyBonus/dailyPanel/getButton", "DailyBonus.GetReward");
        Assert.Equal("100", Money);
        Assert.Contains("daily_bonus day=1, reward=100", Log);
        Assert.DoesNotContain("dailyPanel", Play("screen"));

        // After a restart the panel stays hidden, so the claim was saved.
        EngineLoop.ApplicationQuit();
        TruckersScene.Build();
        Assert.DoesNotContain("dailyPanel", Play("screen"));
    }

    [Theory]
    [InlineData(-1, 1, 2, "200")] // the day after the second: the third
    [InlineData(-2, 1, 0, "100")] // a missed date: the first again
    public void DaysFollowOnConsecutiveDatesOnly(int daysAgo, int lastDay, int day, string reward)
    {
        // Date is stored as yyyy-MM-dd and Day as the index last claimed. Yesterday with index 1
        // leads to index 2 paying 200, while two days ago resets to index 0 paying 100.
        PlayerPrefs.SetString("DailyBonus.Date", DateTime.Now.Date.AddDays(daysAgo).ToString("yyyy-MM-dd"));
        PlayerPrefs.SetInt("DailyBonus.Day", lastDay);
        var daily = TruckersScene.Build().Get<DailyBonus>();
        Assert.True(daily.dailyPanel.activeSelf);
        // Only the current day's image differs from the disabled colour, so the Where yields that
        // single index.
        Assert.Equal(new[] { day }, Enumerable.Range(0, 7).Where(i => !daily.allDay[i].GetComponent<Image>().color.Equals(daily.disabled)));
        Play("DailyBonus.GetReward");
        Assert.Equal(reward, Money);
        // Day now holds the index just claimed.
        Assert.Equal(day, PlayerPrefs.GetInt("DailyBonus.Day"));
    }

    [Fact]
    public void BonusAdDoublesTheClaimWhichPaysOnceAndCloses()
    {
        var panel = TruckersScene.Build().Get<BonusPanel>();
        Play("UI.TryToShowBonusPanel");
        Assert.Contains("bonusPanel/bonusText: ДЕНЬГИ + 100", Play("screen"));
        // The ad doubles 100 to 200. Clicking again through the closed panel's path pays nothing
        // more.
        Play("ADS.ShowAd BonusButton", "wait 1", "BonusPanel.OnGetBonusClick");
        Assert.Equal("200", Money);
        Assert.False(panel.gameObject.activeSelf);
        Play("Canvas/bonusPanel:BonusPanel.OnGetBonusClick");
        Assert.Equal("200", Money);

        // Without an ad a claim pays 100, and dismissing closes the panel with no pay.
        Play("UI.TryToShowBonusPanel", "BonusPanel.OnGetBonusClick");
        Assert.Equal("300", Money);
        Play("UI.TryToShowBonusPanel", "BonusPanel.OnDismissBonusClick");
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal("300", Money);
    }

    [Fact]
    public void RewardPushOpensItsWindowThatPays()
    {
        TruckersScene.Build();
        Play("DailyBonus.GetReward");
        // Claiming the daily reward schedules one notification more than 30 hours ahead, on a
        // channel that already exists.
        Assert.Single(AndroidNotificationCenter.Scheduled);
        Assert.Equal("Cargo is waiting!", AndroidNotificationCenter.Scheduled[0].Notification.Title);
        Assert.Contains(AndroidNotificationCenter.Channels, c => c.Id == AndroidNotificationCenter.Scheduled[0].Channel);
        Assert.True(AndroidNotificationCenter.Scheduled[0].Notification.FireTime > DateTime.Now.AddHours(30));
        // Accepting closes the ask window, stores 1 under the app-id key and creates channel_id1.
        Play("NotificationAskWindow.OnClickYes");
        Assert.Null(UnityEngine.Object.FindObjectOfType<NotificationAskWindow>());
        Assert.Equal(1, PlayerPrefs.GetInt(Application.identifier + "_SavedRegisterNotifications"));
        Assert.Contains(AndroidNotificationCenter.Channels, c => c.Id == "channel_id1");

        Play("NotificationShade.Open", "NotificationRewardWindow.OnButtonGet");
        // The shade opens the reward window showing 1 000 coins. Collecting adds them to the daily
        // 100 for 1100 and gives 10 tokens.
        Assert.Contains("RewardWindow/textCountCoins: 1 000", Play("screen"));
        Play("RewardWindow.OnButtonGet");
        Assert.Equal("1100", Money);
        Assert.Equal("10", Label("Canvas/jumpTokenText").text);
    }

    [Fact]
    public void TheNotificationRewardsGetButtonClosesItSoOnePushPaysOnce()
    {
        TruckersScene.Build();
        Play("DailyBonus.GetReward", "NotificationAskWindow.OnClickYes", "NotificationShade.Open");
        // A second press still leaves 1100, because the first press closes the window.
        for (int i = 0; i < 2; i++)
            Play("press Canvas/NotificationRewardWindow/getButton", "RewardWindow.OnButtonGet");
        Assert.Equal("1100", Money);
    }

    [Fact]
    public void ChannelFromDay69AndOnlyTheRewardTitleOpensTheWindow()
    {
        TruckersScene.Build();
        Assert.Empty(AndroidNotificationCenter.Channels);

        // With a first launch 69 days back, the next build creates one channel.
        PlayerPrefs.SetString("TruckerStats.FirstLaunch", DateTime.Now.AddDays(-69).Ticks.ToString());
        TruckersScene.Build();
        Assert.Single(AndroidNotificationCenter.Channels);
        // A push titled news opens no reward window.
        AndroidNotificationCenter.SendNotification(new AndroidNotification { Title = "news" }, "channel_id1");
        Play("NotificationShade.Open");
        Assert.Null(UnityEngine.Object.FindObjectOfType<NotificationRewardWindow>());
    }

    [Fact]
    public void AResumeFromTheRewardPushOpensItsWindowFromDay69()
    {
        PlayerPrefs.SetString("TruckerStats.FirstLaunch", DateTime.Now.AddDays(-69).Ticks.ToString());
        TruckersScene.Build();
        AndroidNotificationCenter.LastIntent = new AndroidNotificationIntentData(1, "channel_id1", new AndroidNotification { Title = "Cargo is waiting!" });
        // Resuming through OnApplicationPause false with a reward-titled intent shows the window
        // after three seconds.
        Play("send * OnApplicationPause false", "wait 3");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<NotificationRewardWindow>());
    }

    [Fact]
    public void ConsoleNpushWritesTheLastIntent()
    {
        // The console's npush writes the logged push text, braced and followed by ": broken", into
        // keyPushRewardText.
        TruckersScene.Build().Container.Resolve<com.telrovex.debug.IDebugConsole>().Log("push: reward");
        Play("ConsoleActivator.PressCell 0", "ConsoleActivator.PressCell 8", "ConsoleActivator.PressCell 4", "ConsoleActivator.PressCell 2", "press npush");
        Assert.Contains("{ reward\n} : broken", File.ReadAllText(Path.Combine(Application.persistentDataPath, "keyPushRewardText")));
    }

    [Fact]
    public void PlayGamesIsNeverSignedInAndLeavesLocalProgress()
    {
        var model = TruckersScene.Build().Container.Resolve<IWorldModel>();
        model.AddCoins(50);
        model.SaveModel();
        // The save file is read before every Play Games call is run signed out, and it must come
        // out byte-for-byte the same.
        var save = SaveSystem.PathFor<WorldModelConfiguration>();
        var before = File.ReadAllText(save);
        Play("PlayGames.AccountEnter false", "PlayGames.OpenSavedGame truckers_save", "PlayGames.SaveToCloud", "PlayGames.DeleteCloudSave",
            "PlayGames.ScoreReport 120 " + GPGSIds.leaderboard_niva, "PlayGames.OpenLiderBoard " + GPGSIds.leaderboard_niva, "PlayGames.AccountExit");
        Assert.Equal(before, File.ReadAllText(save));
    }

    [Fact]
    public void ReviewStarsSendTheRatingAndAskForTheInAppReviewWhenHigh()
    {
        var review = TruckersScene.Build().Get<ReviewPanel>();
        // The "Canvas/ReviewPanel:" prefix aims the call at that object. Four stars light up, and
        // a second later the rating is logged, an in-app review is requested, which fails with
        // PlayStoreNotFound, and the panel hides.
        Play("Canvas/ReviewPanel:ReviewPanel.Show", "press star4");
        Assert.Equal(4, review.reviewStarImages.Count(i => i.sprite == review.reviewStarOnSprite));
        Play("wait 1");
        Assert.Contains("review_sent stars=4", Log);
        Assert.Contains("In-app review request failed: PlayStoreNotFound", Log);
        Assert.False(review.gameObject.activeSelf);

        Play("Canvas/ReviewPanel:ReviewPanel.Show", "press star2", "wait 1", "Canvas/ReviewPanel:ReviewPanel.Show", "press ReviewPanel/closeButton");
        // A two-star rating and a close add no in-app request. Each of the three shows logs
        // review_closed, counted as the pieces of the split minus one.
        Assert.Single(Log.Split('\n'), l => l.Contains("In-app review request failed"));
        Assert.Equal(3, Log.Split("[stats] review_closed").Length - 1);
    }

    [Fact]
    public void PrivacyPausesTheFirstStartUntilAcceptedAndOpensItsPages()
    {
        // SceneTest sets privace, so deleting it brings back the first-start window and a
        // timeScale of 0.
        PlayerPrefs.DeleteKey("privace");
        TruckersScene.Build();
        Assert.Contains("privacyWindow/text", Play("screen"));
        Assert.Equal(0, Time.timeScale);
        Play("PrivacyWindow.ClickPlay");
        // Play before agreeing keeps the game paused.
        Assert.Equal(0, Time.timeScale);
        var setting = PrivacyPolicy.PrivacyPolicyUrl;
        // The URL is static, so it is restored in finally for later tests.
        PrivacyPolicy.PrivacyPolicyUrl = "http://localhost:8080/policy";
        try { Play("PrivacyWindow.ClickPrivacyPolicy", "PrivacyWindow.ClickUserAgreement", "press agree", "PrivacyWindow.ClickPlay", "wait 0.1"); }
        finally { PrivacyPolicy.PrivacyPolicyUrl = setting; }
        Assert.Contains("OpenURL: http://localhost:8080/policy", Log);
        Assert.Contains("OpenURL: " + PrivacyPolicy.UserAgreementUrl, Log);
        // After agreeing, timeScale returns to 1, and the window stays gone after the next build.
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("privacyWindow/text", Play("screen"));

        TruckersScene.Build();
        Assert.DoesNotContain("privacyWindow/text", Play("screen"));
    }

    [Fact]
    public void EventsReachTheTrackersTheirMaskNamesAndTheMapButton()
    {
        var scene = TruckersScene.Build();
        // Cast to the sink type to read its Reports list.
        var metrica = (YandexAppMetricaSink)scene.Container.Resolve<IYandexAppMetrica>();
        // Cleared so only this test's events are checked.
        FirebaseAnalytics.Events.Clear();
        Play("TruckerStats.PostEvent map_opened Garage bonus");
        Assert.Contains("event: map_opened [value, Garage], [details, bonus]", metrica.Reports);
        Assert.Contains(FirebaseAnalytics.Events, e => e.Name == "map_opened" && e.Parameters[1].Value.Equals("bonus"));

        scene.Get<TruckerStats>().TrackEvent("only_metrica", com.telrovex.TrackerType.AppMetricaTracker);
        // An event sent only to the AppMetrica tracker never reaches Firebase.
        Assert.DoesNotContain(FirebaseAnalytics.Events, e => e.Name == "only_metrica");

        var button = scene.Get<GlobalMap>().openMapButton;
        button.SetActive(false);
        // map_closed with these arguments reactivates the map button and is not reported to
        // AppMetrica.
        Play("TruckerStats.PostEvent map_closed Garage null false");
        Assert.True(button.activeSelf);
        Assert.DoesNotContain(metrica.Reports, r => r.Contains("map_closed"));
    }
}
