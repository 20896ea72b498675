using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pinch-zooms the map RectTransform between scale 1 and 3.5 and keeps its centre within half its
/// own size of the parent origin.
/// </summary>
public class MapZoom : MonoBehaviour, IMapZoom
{
	public bool IsZoomLocked { private get; set; }

	private void Awake()
	{
		this._rectTransform = base.transform.GetComponent<RectTransform>();
		DOTween.SetTweensCapacity(200, 50);
	}

	private void Update()
	{
		if (this.IsZoomLocked)
		{
			return;
		}
		if (Input.touchCount == 2)
		{
			Touch touch = Input.GetTouch(0);
			Touch touch2 = Input.GetTouch(1);
			// Scaling runs while either finger moves (a still finger's delta is zero).
			if (touch.phase == TouchPhase.Moved || touch2.phase == TouchPhase.Moved)
			{
				// Scrolling is turned off during the pinch so the ScrollRect does not also drag
				// the map; it is restored once all fingers lift.
				this.map.horizontal = false;
				this.map.vertical = false;
				Vector2 a = touch.position - touch.deltaPosition;
				Vector2 a2 = touch2.position - touch2.deltaPosition;
				// Current finger distance minus previous: fingers moving apart gives a positive
				// value and zooms in. Example: 100 before and 120 now gives 20.
				float num = (touch.position - touch2.position).magnitude - (a - a2).magnitude;
				float num2 = this._rectTransform.localScale.x + num * Time.deltaTime * this.zoomSpeed;
				this._rectTransform.localScale = new Vector2(Mathf.Clamp(num2, 1f, 3.5f), Mathf.Clamp(num2, 1f, 3.5f));
				Vector2 localPosition = this._rectTransform.localPosition;
				this._rectTransform.localPosition = new Vector2(Mathf.Clamp(localPosition.x, -(this._rectTransform.rect.width / 2f), this._rectTransform.rect.width / 2f), Mathf.Clamp(localPosition.y, -(this._rectTransform.rect.height / 2f), this._rectTransform.rect.height / 2f));
			}
		}
		if (Input.touchCount == 0)
		{
			this.map.horizontal = true;
			this.map.vertical = true;
		}
	}

	public ScrollRect map;

	public float zoomSpeed;

	private RectTransform _rectTransform;
}
