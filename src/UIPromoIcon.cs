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
			return null;
		}
	}

	/// <summary>
	/// The promo this icon stands for.
	/// </summary>
	public PromoActionConfig PromoAction { get; set; }

	/// <summary>
	/// Hides the icon; the promo manager keeps it until the promo is done.
	/// </summary>
	public void HideIcon()
	{
		gameObject.SetActive(false);
	}

	private void Awake()
	{
	}

	private void OnGameStateChanged(GameState state)
	{
	}

	/// <summary>
	/// Fills the icon from a promotion config.
	/// </summary>
	public void Setup(PromoActionConfig config)
	{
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
