using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class NikaView : MonoBehaviour
{
	[SerializeField]
	private Image _nikaImage;

	[SerializeField]
	private Text _label;

	/// <summary>
	/// The Inspector sets the button count; the array may be empty.
	/// </summary>
	[SerializeField]
	private Button[] _buttons;

	[SerializeField]
	private RectTransform _cloudRectTransform;

	[SerializeField]
	private GameObject iconWrapperGameObject;

	[SerializeField]
	private Image iconImage;

	/// <summary>
	/// Zenject fills this field at injection, so it stays null until the container injects this
	/// component.
	/// </summary>
	[Inject]
	private ILocalizationProvider _localization;

	private Vector4 _defaultCloudVector;

	private readonly Color errorIconCloudColor;
}
