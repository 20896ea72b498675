using System;
using System.Collections.Generic;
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
        
    }

    private void StartGame()
    {
    }

    private void OnLocaleChanged()
    {
    }

    private void SetNikaImage()
    {
    }

    private void LoadNikaResource(string path = "")
    {
    }

    public void Next(string name)
    {
    }

    private void SendTutorStepStats()
    {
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
