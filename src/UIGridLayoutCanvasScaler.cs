/*
 * Reports the on-screen size of a grid cell. Awake captures the layout's cell size and vertical
 * spacing. The width and height getters add 32 units to the captured size and multiply by the
 * parent canvas's scale factor.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class UIGridLayoutCanvasScaler : MonoBehaviour
{
	private float _baseWidth;

	private float _baseHeight;

	private float _baseGapY;

	private GridLayoutGroup _layout;

	private CanvasScaler _scaler;

	private Canvas _canvas;

	public float BaseWidth
	{
		get
		{
			return this._baseWidth;
		}
	}

	public float BaseHeight
	{
		get
		{
			return this._baseHeight;
		}
	}

	private void Awake()
	{
		this._layout = base.GetComponent<GridLayoutGroup>();
		// The size is captured once, so later changes to the layout's cell size are not reflected.
		this._baseWidth = this._layout.cellSize.x;
		this._baseHeight = this._layout.cellSize.y;
		this._baseGapY = this._layout.spacing.y;
		this._canvas = base.GetComponentInParent<Canvas>();
		this._scaler = base.GetComponentInParent<CanvasScaler>();
	}

	public float Width
	{
		get
		{
			// A base width of 200 with a scale factor of 1.5 gives (200 + 32) × 1.5 = 348.
			return (this._baseWidth + 32f) * this._canvas.scaleFactor * (this._scaler.referenceResolution.x / this._scaler.referenceResolution.x);
		}
	}

	public float Height
	{
		get
		{
			return (this._baseHeight + 32f) * this._canvas.scaleFactor * (this._scaler.referenceResolution.y / this._scaler.referenceResolution.y);
		}
	}
}
