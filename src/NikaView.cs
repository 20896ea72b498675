/*
 * Presents a tutorial step: Show sets the label to localized text from the injected provider and
 * rebinds the button array, so each option gets one visible button that reports its index through
 * the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class NikaView : MonoBehaviour
{
	[SerializeField]
	private Image _nikaImage;

	[SerializeField]
	private Text _label;

	[SerializeField]
	private Button[] _buttons;

	[SerializeField]
	private RectTransform _cloudRectTransform;

	[SerializeField]
	private GameObject iconWrapperGameObject;

	[SerializeField]
	private Image iconImage;

	[Inject]
	private ILocalizationProvider _localization;

	private Vector4 _defaultCloudVector;

	/// <summary>
	/// Shows a step: its text, and one button per option (choose gets the option's index); the other buttons hide.
	/// </summary>
	public void Show(TutorialStep step, Action<int> choose)
	{
		_label.text = _localization.GetLocalization(step.textKey);
		// Null options count as none, hiding every button.
		var options = step.options ?? new TutorialStepOption[0];
		for (var i = 0; i < _buttons.Length; i++)
		{
			// Copied per iteration so each lambda captures its own index.
			var index = i;
			_buttons[i].gameObject.SetActive(i < options.Length);
			// Cleared before the range check so repeated calls don't stack handlers and hidden
			// buttons keep none; with three buttons and two options, button 2 just hides.
			_buttons[i].onClick.RemoveAllListeners();
			if (i >= options.Length)
				continue;
			_buttons[i].GetComponentInChildren<Text>().text = _localization.GetLocalization(options[i].optionLocalizationKey);
			_buttons[i].onClick.AddListener(() => choose(index));
		}
	}

	private readonly Color errorIconCloudColor;
}
