using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Icon for a promotion that shows its label, a countdown and a discount.
/// </summary>
public class UIPromoIcon : MonoBehaviour
{
	public Button Button
	{
		get
		{
			return _button;
		}
	}

	/// <summary>
	/// The promo this icon stands for.
	/// </summary>
	public PromoActionConfig PromoAction { get => _promoAction; set => Setup(_promoAction = value); }

	private PromoActionConfig _promoAction;

	private DateTime _promoEnd;

	/// <summary>
	/// Hides the icon; the promo manager keeps it until the promo is done.
	/// </summary>
	public void HideIcon()
	{
		gameObject.SetActive(false);
	}

	private void Awake()
	{
		_worldModel.OnStateChanged += OnGameStateChanged;
	}

	// The countdown shows the promo's time left, refreshed as the game changes state.
	private void OnGameStateChanged(GameState state)
	{
		var left = _promoEnd - DateTime.Now;
		_timer.text = left > TimeSpan.Zero ? left.ToString(@"hh\:mm\:ss") : string.Empty;
	}

	/// <summary>
	/// Fills the icon from a promotion config.
	/// </summary>
	public void Setup(PromoActionConfig config)
	{
		_iconLabel.text = _localization.GetLocalization(config.productName);
		_discount.text = "-" + config.discountValue + "%";
		_carIcons.ShowIcon(config.car);
		_promoEnd = DateTime.Now.AddMilliseconds(config.promoTime);
		OnGameStateChanged(_worldModel.CurrentState);
	}

	[Inject]
	private ILocalizationProvider _localization;

	[Inject]
	private IWorldModel _worldModel;

	[SerializeField]
	private Text _iconLabel;

	[SerializeField]
	private Text _timer;

	[SerializeField]
	private Text _discount;

	[SerializeField]
	private Button _button;

	[SerializeField]
	private UIIconPack _carIcons;
}
