// The Services part of the scene: daily bonus, bonus panel, notifications (with the device's shade), Play Games,
// the review panel, the privacy window (pausing through the settings' GamePause), and the map button.
using System.Collections.Generic;
using System.Linq;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class TruckersScene
{
    partial void BuildServices(List<GameObject> roots)
    {
        Place(roots, "Services/NotificationShade", typeof(NotificationShade));
        Place(roots, "Services/PlayGames", typeof(PlayGames));
        var notifications = Place(roots, "Services/NotificationsManager", typeof(NotificationsManager)).GetComponent<NotificationsManager>();
        SetField(notifications, "notificationAskWindow", WindowPrefab<NotificationAskWindow>());
        var reward = WindowPrefab<NotificationRewardWindow>();
        // Its Get button also closes it.
        Field<Button>(reward.GetComponent<NotificationRewardWindow>(), "getButton").onClick.AddListener(() => WindowManager.Instance.Close(reward.name));
        SetField(notifications, "notificationRewardWindow", reward);
        // The windows that the code loads from Resources by their paths, kept inactive until the window manager has set them up.
        var filling = WindowPrefab<WarehouseFillingWindow>();
        foreach (var window in new[] { WindowPrefab<BaseInfoWindow>(), WindowPrefab<RewardWindow>(), WindowPrefab<PromocodeWindow>(), WindowPrefab<PromocodeRewardWindow>(),
            WindowPrefab<SubsNoInternetAttentionWindow>(), WindowPrefab<SellCargoInstantlyWindow>(), filling })
        {
            window.SetActive(false);
            Resources.AddPrefab("Windows/" + window.name, window);
        }
        Resources.AddPrefab("Guide 1", EngineLoop.MakePrefab(new GameObject("Guide 1")));
        var promoButton = WindowPrefab<FlyingButton>();
        promoButton.name = "PromoButton";
        Resources.AddPrefab(LocalFactory.PROMO_BUTTON, promoButton);
        // The filling window's cargo icon: an image with its label.
        var icon = Field<GameObject>(filling.GetComponent<WarehouseFillingWindow>(), "_cargoIconPrefab");
        icon.AddComponent<Image>();
        Child(icon.transform, "label").gameObject.AddComponent<Text>();
        Place(roots, "Canvas/DailyBonus", typeof(DailyBonus));
        Place(roots, "Canvas/bonusPanel", typeof(BonusPanel));
        Place(roots, "Canvas/RateAppWindow", typeof(RateAppWindow));
        Place(roots, "Canvas/ReviewPanel", typeof(ReviewPanel));
        Place(roots, "Canvas/PrivacyWindow", typeof(PrivacyWindow));
    }

    // A window's prefab as the Inspector holds it, with blank placeholders for its art.
    GameObject WindowPrefab<T>() where T : MonoBehaviour
    {
        var prefab = EngineLoop.MakePrefab(new GameObject(typeof(T).Name));
        Wire(prefab.AddComponent<T>(), 0);
        return prefab;
    }

    partial void FinishServices()
    {
        // The week's day slots, each with its reward; the panel opens when a day is due.
        var daily = Get<DailyBonus>();
        daily.disabled = Color.gray;
        daily.allDay = new Transform[7];
        int[] days = { 100, 150, 200, 300, 400, 500, 1000 };
        for (int i = 0; i < days.Length; i++)
        {
            daily.allDay[i] = Child(daily.dailyPanel.transform, "Day" + (i + 1));
            daily.allDay[i].gameObject.AddComponent<Image>();
            Child(daily.allDay[i], "reward").gameObject.AddComponent<Text>().text = days[i].ToString();
        }
        Child(daily.dailyPanel.transform, "getButton").gameObject.AddComponent<Button>().onClick.AddListener(daily.GetReward);
        daily.dailyPanel.SetActive(false);

        // The bonus panel's bonuses, hidden until the map's bonus dot shows it.
        var bonus = Get<BonusPanel>();
        bonus.bonusButton = new[] { "bonus1", "bonus2", "bonus3" }.Select(n => Child(bonus, n).gameObject.AddComponent<Button>()).ToArray();
        SetField(bonus, "_bonusRewards", new[] { 100, 150, 200 });
        bonus.gameObject.SetActive(false);

        // Five stars, each button passing its count.
        var review = Get<ReviewPanel>();
        review.reviewStarImages = new Image[5];
        review.reviewStarButtons = new Button[5];
        for (int i = 0; i < 5; i++)
        {
            var star = Child(review, "star" + (i + 1)).gameObject;
            review.reviewStarImages[i] = star.AddComponent<Image>();
            review.reviewStarButtons[i] = star.AddComponent<Button>();
            int count = i + 1;
            review.reviewStarButtons[i].onClick.AddListener(() => review.OnButtonReviewStarClick(count));
        }
        review.gameObject.SetActive(false);

        // The agreement's check box: the toggle shows its tick, unticked at first.
        var privacy = Get<PrivacyWindow>();
        var panel = Field<GameObject>(privacy, "_privacyWindow");
        var tick = Field<GameObject>(privacy, "_tick");
        tick.transform.SetParent(panel.transform, false);
        tick.SetActive(false);
        Child(panel.transform, "agree").gameObject.AddComponent<Toggle>().onValueChanged.AddListener(tick.SetActive);
        Child(panel.transform, "text").gameObject.AddComponent<Text>();
    }
}
