/*
 * Hides the background, turns off slider input and stops mask raycasts, instead of deactivating
 * the slider object, which stays active. Moving the slider off zero hides these parts. Returning
 * it to zero, within float tolerance, shows them again.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class UIGearSliderFirstTravelHiding : UIFirstTravelHideElement
{
	[SerializeField]
	private Transform bg;

	[SerializeField]
	private Transform bgMask;

	private Slider _slider;

	private bool _showed;

	protected override void AfterAwake()
	{
		this._slider = base.GetComponent<Slider>();
		this._slider.onValueChanged.AddListener(new UnityAction<float>(this.OnValueChanged));
	}

	private void OnValueChanged(float value)
	{
		this.HidingAction(Mathf.Approximately(0f, value));
	}

	protected override void HidingAction(bool show)
	{
		// _showed starts false, so a first request to hide is skipped as already applied.
		if (show == this._showed)
		{
			return;
		}
		this._showed = show;
		if (!this._forceShowByCheat && !show)
		{
			this.bg.gameObject.SetActive(false);
			this._slider.interactable = false;
			this.bgMask.GetComponent<Image>().raycastTarget = false;
			return;
		}
		this.bg.gameObject.SetActive(true);
		this._slider.interactable = true;
		this.bgMask.GetComponent<Image>().raycastTarget = true;
	}
}
