using System;
using System.Collections.Generic;
using System.Linq;
using com.dalrenia.utils;
using com.telrovex.debug;
using UnityEngine;
using Zenject;

/// <summary>
/// Runs tutorial segments from its config (Data/tutorial), one at a time and step by step. A finished or skipped
/// segment is kept in PlayerPrefs and not shown again unless its model allows it.
/// </summary>
public class Tutorial : MonoBehaviour, ITutorial, ITutorialSelectableReceiver
{
    public const string CONFIG_PATH = "Data/tutorial";
    private const string COMPLETED_PREFIX = "tutorial.completed.";
    private const string LAST_SHOWN_KEY = "tutorial.lastShown";
    private const string CUSTOM_SEGMENT = "custom";

    [Serializable]
    private class Segment
    {
        public string name;
        public TutorialModel model;
    }

    [Serializable]
    private class Config
    {
        public Segment[] segments = new Segment[0];
        public TutorialRestriction restrictions;
        public FactoryExitRestrictions factoryExit;
    }

    [SerializeField] private TextAsset _config;

    [Inject] private ICargosInGameProvider _cargos;
    [Inject] private IWindowManager _windowManager;
    [Inject] private ILocalizationProvider _localization;

    public event Action<CommandModel> OnDecision;
    public event Action<CommandModel> OnCommand;
    public event Action<string> OnSegmentCompleted;
    // A step was entered, or the running segment ended; the guide shows CurrentStep.
    public event Action StepChanged;

    private readonly Dictionary<string, TutorialSelectableItem> _selectables = new Dictionary<string, TutorialSelectableItem>();
    private Config _loaded;
    private string _segment;
    private TutorialStep[] _steps;
    private int _stepIndex;
    // Counts step changes, so a handler that moved the tutorial on is not followed by a second move.
    private int _moves;
    private GlobalMap _map;
    private TutorialSelectableItem _selected;

    public bool IsActive => _segment != null;

    // The running segment (a custom step too), else the last one shown.
    public string LastShownSegment => _segment ?? PlayerPrefs.GetString(LAST_SHOWN_KEY, string.Empty);

    public TutorialStep? CurrentStep => IsActive ? _steps[_stepIndex] : (TutorialStep?)null;

    private Config Loaded
    {
        get
        {
            if (_loaded != null)
                return _loaded;
            var asset = _config != null ? _config : Resources.Load<TextAsset>(CONFIG_PATH);
            _loaded = (asset != null ? JsonUtility.FromJson<Config>(asset.text) : null) ?? new Config();
            _loaded.segments ??= new Segment[0];
            return _loaded;
        }
    }

    private Segment Find(string segmentName) => Loaded.segments.FirstOrDefault(s => s.name == segmentName);

    public bool StartSegment(string segmentName) => StartSegment(segmentName, string.Empty, null);

    /// <summary>
    /// Starts the segment unless another runs or it should not show at this place; step targets are also looked
    /// up on the given map.
    /// </summary>
    public bool StartSegment(string segmentName, string place, GlobalMap map)
    {
        if (IsActive || !ShouldShowSegment(segmentName, place))
            return false;
        _map = map;
        return Begin(segmentName, Find(segmentName).model.steps);
    }

    /// <summary>
    /// Shows one step outside the config, unless a segment runs.
    /// </summary>
    public bool CustomStep(TutorialStep step)
    {
        if (IsActive)
            return false;
        _map = null;
        return Begin(CUSTOM_SEGMENT, new[] { step });
    }

    private bool Begin(string segmentName, TutorialStep[] steps)
    {
        if (steps == null || steps.Length == 0)
            return false;
        _segment = segmentName;
        _steps = steps;
        if (segmentName != CUSTOM_SEGMENT)
            PlayerPrefs.SetString(LAST_SHOWN_KEY, segmentName);
        EnterStep(0);
        return true;
    }

    private void EnterStep(int index)
    {
        _moves++;
        while (index < _steps.Length && _steps[index].isOnlyForIOS && Application.platform != RuntimePlatform.IPhonePlayer)
            index++;
        if (index >= _steps.Length)
        {
            Complete(_segment);
            return;
        }
        _stepIndex = index;
        Select(_steps[index].target);
        StepChanged?.Invoke();
        if (!string.IsNullOrEmpty(_steps[index].enterAction))
            OnCommand?.Invoke(Parse(_steps[index].enterAction));
    }

    private void Advance()
    {
        if (_steps[_stepIndex].isEnd)
            Complete(_segment);
        else
            EnterStep(_stepIndex + 1);
    }

    /// <summary>
    /// The dialog's next button: moves past a step that waits neither for an action nor for a choice.
    /// </summary>
    public void NextStep()
    {
        if (!IsActive)
            return;
        var step = _steps[_stepIndex];
        if (step.waitForAction || (step.options != null && step.options.Length > 0))
            return;
        Advance();
    }

    /// <summary>
    /// The dialog's option buttons: the option's command goes to OnDecision, then an interrupting option ends the
    /// segment and any other moves on.
    /// </summary>
    public void ChooseOption(int index)
    {
        if (!IsActive)
            return;
        var options = _steps[_stepIndex].options;
        if (options == null || index < 0 || index >= options.Length)
            return;
        var option = options[index];
        var segment = _segment;
        var moves = _moves;
        if (!string.IsNullOrEmpty(option.command))
            OnDecision?.Invoke(Parse(option.command));
        if (moves != _moves || _segment != segment)
            return;
        if (option.interrupt)
            SkipSegment(segment);
        else
            Advance();
    }

    /// <summary>
    /// Continues the running segment at the step tagged branchTag; a step waiting for the action named branchTag
    /// (its target) moves on.
    /// </summary>
    public void ContinueToBranch(string branchTag)
    {
        if (!IsActive || string.IsNullOrEmpty(branchTag))
            return;
        var index = Array.FindIndex(_steps, s => s.branchTag == branchTag);
        if (index >= 0)
            EnterStep(index);
        else if (_steps[_stepIndex].waitForAction && _steps[_stepIndex].target == branchTag)
            Advance();
    }

    /// <summary>
    /// A restriction entry keeps its restricted keys from showing at its place (any place when it names none)
    /// until its own segment is completed.
    /// </summary>
    public bool ShouldShowSegment(string segmentName, string currentPlace = "")
    {
        var segment = Find(segmentName);
        if (segment == null || (IsSegmentCompleted(segmentName) && !segment.model.canShowMultipleTimes))
            return false;
        return !(Loaded.restrictions.restrictions ?? new TutorialRestrictionEntry[0]).Any(r =>
            r.restrictedKeys != null && Array.IndexOf(r.restrictedKeys, segmentName) >= 0 &&
            (string.IsNullOrEmpty(r.place) || r.place == currentPlace) && !IsSegmentCompleted(r.segmentKey));
    }

    public void SkipSegment(string segmentName)
    {
        if (!string.IsNullOrEmpty(segmentName))
            Complete(segmentName);
    }

    private void Complete(string segmentName)
    {
        if (segmentName == _segment)
        {
            Select(null);
            _segment = null;
            _steps = null;
            _map = null;
            _moves++;
            StepChanged?.Invoke();
        }
        if (segmentName == CUSTOM_SEGMENT)
            return;
        PlayerPrefs.SetInt(COMPLETED_PREFIX + segmentName, 1);
        PlayerPrefs.Save();
        OnSegmentCompleted?.Invoke(segmentName);
    }

    public bool IsSegmentCompleted(string segmentName) => PlayerPrefs.GetInt(COMPLETED_PREFIX + segmentName, 0) == 1;

    /// <summary>
    /// The final quest is the config's last segment: null when there is none, else the check's answer when one
    /// is given, or whether it is completed.
    /// </summary>
    public bool? IsFinalQuest(Func<ITutorial, bool> check = null)
    {
        var segments = Loaded.segments;
        if (segments.Length == 0)
            return null;
        return check != null ? check(this) : IsSegmentCompleted(segments[segments.Length - 1].name);
    }

    /// <summary>
    /// True while a segment runs or some segment of the config is not completed yet.
    /// </summary>
    public bool IsTutorialNeed(IGlobalMessages messages) => IsActive || Loaded.segments.Any(s => !IsSegmentCompleted(s.name));

    /// <summary>
    /// While the tutorial is unfinished, a restriction for this factory whose restrictAfter segment is completed
    /// keeps the player in until the cargos in game (and, when asked, the build resources) are enough; its text is
    /// shown when asked.
    /// </summary>
    public bool CanExitFactory(string name, bool checkAssignedBuildingCargo = false, bool needShowRestrict = true)
    {
        if (IsFinalQuest() == true)
            return true;
        var available = CargoCounts();
        foreach (var r in Loaded.factoryExit.restrictions ?? new FactoryExitRestriction[0])
        {
            if (r.place != name || (!string.IsNullOrEmpty(r.restrictAfter) && !IsSegmentCompleted(r.restrictAfter)))
                continue;
            if (IsEnoughResources(available, r.cargosNames, r.cargosCounts) &&
                (!checkAssignedBuildingCargo || IsEnoughResources(available, r.buildResourcesNames, r.buildResourcesCounts)))
                continue;
            if (needShowRestrict && !string.IsNullOrEmpty(r.textKey))
                _windowManager.ShowPopUpAcceptOnly(_localization.GetLocalization(r.textKey));
            return false;
        }
        return true;
    }

    /// <summary>
    /// A key missing from available counts as zero; a missing needed value as one.
    /// </summary>
    public bool IsEnoughResources(Dictionary<string, int> available, string[] neededKeys, int[] neededValues)
    {
        if (neededKeys == null)
            return true;
        for (var i = 0; i < neededKeys.Length; i++)
        {
            var needed = neededValues != null && i < neededValues.Length ? neededValues[i] : 1;
            var count = available != null && available.TryGetValue(neededKeys[i], out var c) ? c : 0;
            if (count < needed)
                return false;
        }
        return true;
    }

    public void ReceiveSelectableItem(TutorialSelectableItem item)
    {
        _selectables[item.Key] = item;
        if (IsActive && _steps[_stepIndex].target == item.Key)
            Select(item.Key);
    }

    private Dictionary<string, int> CargoCounts()
    {
        var counts = new Dictionary<string, int>();
        foreach (var cargo in _cargos?.CargosInGame ?? new List<GameObject>())
        {
            if (cargo == null)
                continue;
            var cargoName = cargo.name.Replace("(Clone)", string.Empty).Trim();
            counts[cargoName] = counts.TryGetValue(cargoName, out var c) ? c + 1 : 1;
        }
        return counts;
    }

    private void Select(string target)
    {
        if (_selected != null)
            _selected.Select(false);
        _selected = null;
        if (string.IsNullOrEmpty(target))
            return;
        if (_selectables.TryGetValue(target, out var item) && item != null)
        {
            _selected = item;
            item.Select(true);
        }
        else if (_map != null && _map.roads != null)
        {
            var onMap = _map.roads.GetChildRecursive(target);
            if (onMap != null)
                onMap.gameObject.SetActive(true);
        }
    }

    // "NAME p1 p2" -> CommandModel(NAME, p1, p2).
    private static CommandModel Parse(string command)
    {
        var parts = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        return new CommandModel(parts.Length > 0 ? parts[0] : string.Empty, parts.Skip(1).ToArray());
    }
}
