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
