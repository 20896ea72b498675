/*
 * Shows or hides a HUD element. It hides while the world is paused and shows otherwise. A "uimap"
 * console command toggles a cheat that keeps it shown. Subclasses hook in through AfterAwake and
 * can replace HidingAction to change how hiding is applied.
 */
using com.telrovex.debug;
using UnityEngine;
using Zenject;

public class UIFirstTravelHideElement : MonoBehaviour
{
	private const string MAP_TUTOR = "mapLearning";

	private const string DRIVE_TUTOR = "driveLearning";

	[Inject]
	private ITutorial _tutorial;

	[Inject]
	private ITruckerStats _stats;

	[Inject]
	private IWorldModel _worldModel;

	[Inject]
	private IDebugConsole _console;

	protected bool _forceShowByCheat;

	private void Awake()
	{
		this._console.OnCommand += this.OnConsoleCommand;
		this._worldModel.OnStateChanged += this.OnWorldStateChanged;
		this.AfterAwake();
	}

	protected virtual void AfterAwake()
	{
	}

	private void OnDestroy()
	{
		if (this._console != null)
		{
			this._console.OnCommand -= this.OnConsoleCommand;
		}
		if (this._worldModel != null)
		{
			this._worldModel.OnStateChanged -= this.OnWorldStateChanged;
		}
	}

	private void OnConsoleCommand(CommandModel cmd)
	{
		if (cmd == null)
		{
			return;
		}
		// The command name and its parameters are checked alike, so "uimap" works as the command
		// or as any argument. Each occurrence toggles the cheat once.
		foreach (string text in System.Linq.Enumerable.Prepend(cmd.Parameters, cmd.Name))
		{
			if (text == "uimap")
			{
				this._forceShowByCheat = !this._forceShowByCheat;
				this.HidingAction(this._forceShowByCheat || this._tutorial.IsSegmentCompleted("mapLearning"));
			}
		}
	}

	private void OnWorldStateChanged(GameState state)
	{
		this.HidingAction(GameState.Paused != state);
	}

	// Shows or hides the element; the cheat keeps it shown.
	protected virtual void HidingAction(bool show)
	{
		base.gameObject.SetActive(show || this._forceShowByCheat);
	}
}
