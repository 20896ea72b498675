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
		// Fixed grant: 300 coins and 5 jump tokens each time.
		return new Reward(300, 5);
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
