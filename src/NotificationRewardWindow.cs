/*
 * Shows a fixed reward of 1000 coins and 10 jump tokens, and passes it to the game's reward window
 * when the get button is pressed. OnEnable builds the reward, writes both counts into the texts
 * and hooks the button. OnDisable removes that listener, so each enable adds it only once. Every
 * claim also raises a counter kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Zenject;

public class NotificationRewardWindow : MonoBehaviour
{
    [Inject] private ITruckerStats _stats;
    [SerializeField] private Game _game;
    [SerializeField] private Text textCountCoins;
    [SerializeField] private Text textCountJumpTokens;
    [SerializeField] private UnityEngine.UI.Button getButton;

    private readonly int countCoinsReward = 1000;
    private readonly int countJumpTokensReward = 10;
    private Reward tempReward;
    private readonly string _keyPushRewardCount = "CountRewardFromNotification";

    public void OnButtonGet()
    {
        // Both amounts are added to a fresh controller, which then becomes the content of the
        // shared reward window tagged with RewardSource.Notification.
        var rewardsController = new RewardsController();

        rewardsController.GetReward(ResourceType.Coin, tempReward.countCoin);
        rewardsController.GetReward(ResourceType.JumpToken, tempReward.countJumpToken);
        
        var window = _game.ShowRewardWindow(rewardsController, null, RewardSource.Notification);
        // Find returns null if the window has no child named "split", and then SetActive throws
        // before the claim is counted.
        window.transform.Find("split").gameObject.SetActive(false);

        // The counter is raised only after the reward window has been shown. The returned count is
        // not used here.
        GetAndIncreaseRewardCounter();
    }
    
    private void OnEnable()
    {
        // The reward is rebuilt on every enable and kept in tempReward, so OnButtonGet grants the
        // same numbers the texts display.
        tempReward = GetReward();
        SetupWindow(tempReward);
        
        getButton.onClick.AddListener(OnButtonGet);
    }
    
    private void OnDisable()
    {
        getButton.onClick.RemoveListener(OnButtonGet);
    }

    private Reward GetReward()
    {
        return new Reward(countCoinsReward, countJumpTokensReward);
    }

    private void SetupWindow(Reward reward)
    {
        textCountCoins.text = reward.countCoin.ToString();
        textCountJumpTokens.text = reward.countJumpToken.ToString();
    }
    
    private int GetAndIncreaseRewardCounter()
    {
        // The count starts at 0 when the key is absent. A stored 2 becomes 3, and that 3 is both
        // saved and returned.
        int count = PlayerPrefs.GetInt(_keyPushRewardCount, 0);
        PlayerPrefs.SetInt(_keyPushRewardCount, ++count);
        return count;
    }
}

public class Reward
{
    public int countCoin { get; }
    public int countJumpToken { get; }

    public Reward(int countCoin, int countJumpToken)
    {
        this.countCoin = countCoin;
        this.countJumpToken = countJumpToken;
    }
}
