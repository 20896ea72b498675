/*
 * Holds the player's coins and jump tokens and the current game state. Balance changes go through
 * AddCoins or AddJumpTokens, which clamp at zero and raise OnModelChanged. The withdraw methods
 * check the balance before calling them. Switching to a state listed in SaveGameStates writes the
 * model out through the save system.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

public partial class WorldModel : IWorldModel
{
	public bool IsFirstSession { get; set; }

	public event Action<GameState> OnStateChanged;

	public event Action<ModelChangeType> OnModelChanged;

	public int Coins
	{
		get
		{
			return this.coins;
		}
	}

	public int JumpTokens
	{
		get
		{
			return this.jumpTokens;
		}
	}

	public GameState PreviousState { get; private set; }

	public GameState CurrentState { get; private set; }

	public void SwitchState(GameState state)
	{
		// PreviousState is already updated when listeners receive the event.
		this.PreviousState = this.CurrentState;
		this.CurrentState = state;
		Action<GameState> onStateChanged = this.OnStateChanged;
		if (onStateChanged != null)
		{
			onStateChanged(this.CurrentState);
		}
		if (WorldModel.SaveGameStates.Contains(this.CurrentState))
		{
			this.SaveModel();
		}
	}

	public void AddCoins(int count)
	{
		this.coins += count;
		if (this.coins < 0)
		{
			this.coins = 0;
		}
		// The requested count, not the clamped change, reaches statistics; a withdrawal passes a
		// negative amount here.
		this._statistics.AddMoney(count);
		this._characteristics.AddToCharacteristic(CharacteristicType.Money, (float)count);
		Statics.CheckEvents(TaskEvents.HasEarned);
		Action<ModelChangeType> onModelChanged = this.OnModelChanged;
		if (onModelChanged != null)
		{
			onModelChanged(ModelChangeType.Coins);
		}
	}

	public bool TryToWithdrawCoins(int count)
	{
		// With 50 coins, withdrawing 80 returns false and changes nothing; withdrawing 50 leaves
		// 0.
		bool result = this.coins - count >= 0;
		if (result)
		{
			this.AddCoins(-count);
		}
		return result;
	}

	public void AddJumpTokens(int count)
	{
		this.jumpTokens += count;
		if (this.jumpTokens < 0)
		{
			this.jumpTokens = 0;
		}
		Action<ModelChangeType> onModelChanged = this.OnModelChanged;
		if (onModelChanged != null)
		{
			onModelChanged(ModelChangeType.JumpTokens);
		}
	}

	public bool TryToWithdrawJumpTokens(int count)
	{
		bool result = this.jumpTokens - count >= 0;
		if (result)
		{
			this.AddJumpTokens(-count);
		}
		return result;
	}

	public void SaveModel()
	{
		UnityEngine.Debug.Log("Save Map");
		INeedSave.Save();
		// The model is copied into a configuration object for saving, and the tutorial check runs
		// in the callback passed with the save.
		this._saveSystem.SaveJsonToSystem<WorldModelConfiguration>(new WorldModelConfiguration(this), (Task r) => this.CheckTutorialComplete(), true);
	}

	[NonSerialized]
	public static string COINS_KEY = "COINS";

	[NonSerialized]
	public static string JUMP_TOKENS_KEY = "JUMP_TOKENS";

	[SerializeField]
	private int coins;

	[SerializeField]
	private int jumpTokens;
}
