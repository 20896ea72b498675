using System;
using System.Collections.Generic;
using com.dalrenia.utils;
using com.telrovex.debug;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class Nika : MonoBehaviour
{
    public static Sprite NikaImage
    {
        get
        {            
            return null;
        }
    }

    private void Start()
    {
        _tutorial.StepChanged += ShowStep;
        _tutorial.StepChanged += SendTutorStepStats;
        _tutorial.OnCommand += SendCommand;
        _tutorial.OnDecision += SendCommand;
        _localization.OnLocaleChanged += OnLocaleChanged;
        nextButton.onClick.AddListener(() => Next(curName));
        ShowStep();
    }

    private void StartGame()
    {
    }

    // Shows the running step (its text, its options or the next button), or hides the guide when none runs.
    private void ShowStep()
    {
        var step = _tutorial.CurrentStep;
        end = step == null;
        nika.SetActive(!end);
        if (end)
            return;
        curName = _tutorial.LastShownSegment;
        nika.GetComponent<NikaView>().Show(step.Value, _tutorial.ChooseOption);
        nextButton.gameObject.SetActive(!step.Value.waitForAction && (step.Value.options ?? new TutorialStepOption[0]).Length == 0);
    }

    private void OnLocaleChanged()
    {
        ShowStep();
    }

    // The tutorial's commands and the player's decisions go to the game's messages (the map, the crane).
    private void SendCommand(CommandModel command)
    {
        _globalMessages.SendMessage(command.Name, command.Parameters);
    }

    private void SetNikaImage()
    {
    }

    private void LoadNikaResource(string path = "")
    {
    }

    /// <summary>
    /// The next button, and a lesson's start: moves the running lesson name on a step, else starts that lesson.
    /// </summary>
    public void Next(string name)
    {
        if (_tutorial.IsActive && name == curName)
            _tutorial.NextStep();
        else
            _tutorial.StartSegment(name);
    }

    // The step shown before is reported (its number in the lesson, the lesson, the seconds it stayed) when the next one
    // shows or the lesson ends.
    private void SendTutorStepStats()
    {
        if (_sendTutorStepStat)
            _stats.LearningTexts(_savedTutorStep, _savedTutorName, (float)(DateTime.Now - _lastTutorStepDate).TotalSeconds);
        var sameLesson = _sendTutorStepStat && _tutorial.IsActive && _savedTutorName == _tutorial.LastShownSegment;
        _savedTutorStep = sameLesson ? _savedTutorStep + 1 : 0;
        _savedTutorName = _tutorial.LastShownSegment;
        _sendTutorStepStat = _tutorial.IsActive;
        _lastTutorStepDate = DateTime.Now;
    }

    /// <summary>
    /// Static, so one sprite is shared by every Nika instance and by the static NikaImage property.
    /// </summary>
    private static Sprite _nikaImage;

    /// <summary>
    /// Zenject fills these injected fields after the object is created, so they are still null in
    /// field initializers and constructors.
    /// </summary>
    [Inject]
    private ITruckerStats _stats;

    [Inject]
    private ILocalizationProvider _localization;

    [Inject]
    private IGlobalMessages _globalMessages;

    /// <summary>
    /// Private but serialized, so it is assigned in the Inspector rather than from code.
    /// </summary>
    [SerializeField]
    private Tutorial _tutorial;

    public Image nikaImage;

    public GameObject nika;

    public Animator anim;

    public Text nikaText;

    public Button nextButton;

    private Dictionary<string, int> _phrases;

    private int curText;

    private bool end;

    private string curName;

    /// <summary>
    /// Pairs with the saved step and name below, which hold tutorial-step data for statistics.
    /// </summary>
    private DateTime _lastTutorStepDate;

    private int _savedTutorStep;

    private string _savedTutorName;

    private bool _sendTutorStepStat;
}
