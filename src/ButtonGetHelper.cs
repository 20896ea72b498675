/*
 * Highlights a help button for a few seconds. A click moves it to the coordinates given in Setup,
 * shows the help background there and tints the button and its texts red. After _timerSeconds it
 * moves the button to the tutorial's hidden position, restores the default colour and fires
 * CloseHelp. Setup must run before the first click, because the texts list is only set there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonGetHelper : MonoBehaviour
{
    public static readonly Color redColor = new Color(0.6509804f, 0.04705882f, 0.3098039f);
    public static readonly Color defaultColor = new Color(0.9137255f, 0.9137255f, 0.9137255f);
    
    public static Action CloseHelp = () => { };
    
    private List<Text> _textObjects;
    private IEnumerator _buttonGetHelpCoroutine;
    [SerializeField] private int _timerSeconds = 3;
    private Vector2 _buttonCoordinates;

    public void OnHelpClick()
    {
        // A click stops the running timer before starting a new one, so an earlier timer cannot
        // roll the button back early.
        if (_buttonGetHelpCoroutine != null)
            StopCoroutine(_buttonGetHelpCoroutine);
        _buttonGetHelpCoroutine = KeepWindowAndRollingBack();
        StartCoroutine(_buttonGetHelpCoroutine);
    }

    private IEnumerator KeepWindowAndRollingBack()
    {
        ApplyChanges();
        // Uses scaled time: the default 3 waits three seconds, and longer when timeScale is below
        // 1.
        yield return new WaitForSeconds(_timerSeconds);
        RollingBackChanges();
    }

    private void ApplyChanges()
    {
        gameObject.transform.position = _buttonCoordinates;
        BackgroundGetHelper.ToggleBackground(true, _buttonCoordinates);

        gameObject.GetComponent<Button>()
            .GetComponent<Image>()
            .color = redColor;

        foreach (var text in _textObjects)
            text.color = redColor;
    }

    private void RollingBackChanges()
    {
        gameObject.transform.position = TutorialManager.Instance.coordinatesOfHiddenObject;

        gameObject.GetComponent<Button>()
            .GetComponent<Image>()
            .color = defaultColor;

        foreach (var text in _textObjects)
            text.color = defaultColor;

        // Listeners of CloseHelp run after the button is restored.
        CloseHelp();
    }

    public void Setup(List<Text> textObjects, Vector2 buttonCoordinates)
    {
        _textObjects = textObjects;
        _buttonCoordinates = buttonCoordinates;
    }
}
