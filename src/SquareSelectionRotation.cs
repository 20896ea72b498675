/*
 * Unity component holding an inspector-set speed, a RawImage with a RectTransform, and a
 * horizontal flag, plus a running offset and a stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SquareSelectionRotation : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every instance.
	/// </summary>
	private static float TEXTURE_WIDTH;

	[SerializeField]
	private float _speed;

	[SerializeField]
	private RawImage _rawImage;

	[SerializeField]
	private RectTransform _rectTransform;

	[SerializeField]
	private bool _horizontal;

	private float _offset;

	private Action _updateAction;
}
