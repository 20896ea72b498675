using Firebase.Analytics;
using StansAssets.Foundation.Extensions;
using StansAssets.Foundation.Patterns;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class RewardWindow : WindowBase, IWindow
{
	[Inject]
	private IWorldModel _worldModel;

	[SerializeField]
	private Text textCountCoins;

	[SerializeField]
	private Text textCountJumpTokens;

	// The divider between the two counts (art); a caller may hide it by its name.
	[SerializeField]
	private GameObject split;

	private readonly int _countCoinsReward;

	private readonly int _countJumpTokensReward;

	private Reward _tempReward;

	protected override void Init()
	{
		base.Init();
		// Runs after base.Init so the window base is ready before the texts are filled.
		SetupWindow(GetReward());
	}

	public void OnButtonGet()
	{
		Close();
		// Grants the reward stored by SetupWindow; if Init never ran, _tempReward is still its
		// default.
		_worldModel.AddReward(_tempReward);
	}

	private Reward GetReward()
	{
		// Nothing until PassParameters gives the rewards.
		return new Reward(_countCoinsReward, _countJumpTokensReward);
	}

	/// <summary>
	/// What Game.ShowRewardWindow passes: the rewards that OnButtonGet pays, a handler for the close, and the
	/// reward's source (the caller styles the window by it).
	/// </summary>
	public void PassParameters(RewardsController rewards, System.Action onClose, RewardSource source)
	{
		SetupWindow(new Reward(rewards.Coins, rewards.JumpTokens));
		if (onClose != null)
			OnClose += onClose;
	}

	private void SetupWindow(Reward reward)
	{
		_tempReward = reward;
		// Counts are formatted with a space as the delimiter.
		textCountCoins.text = _tempReward.countCoin.StringValue(delimiter: " ");
		textCountJumpTokens.text = _tempReward.countJumpToken.StringValue(delimiter: " ");
	}

	public RewardWindow()
	{
	}
}
