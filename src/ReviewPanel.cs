using System.Collections;
using System.Collections.Generic;
using StansAssets.Foundation.Patterns;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using Zenject;

public class ReviewPanel : MonoBehaviour
{
	[Inject]
	private ITruckerStats _stats;

	public void Show()
	{
	}

	[SerializeField]
	private Image _nikaImage;

	[SerializeField]
	public Button[] reviewStarButtons;

	[SerializeField]
	public Image[] reviewStarImages;

	/// <summary>
	/// Swapped into reviewStarImages to show selected and unselected stars.
	/// </summary>
	[SerializeField]
	public Sprite reviewStarOnSprite;

	[SerializeField]
	public Sprite reviewStarOffSprite;

	[SerializeField]
	public Button closeButton;

	[SerializeField]
	private RateAppWindow _nativeRateWindow;
	
	private void OnEnable()
	{
	}

	/// <summary>
	/// Called from the star buttons with the chosen star count.
	/// </summary>
	public void OnButtonReviewStarClick(int count)
	{

	}

	/// <summary>
	/// Coroutine; it runs only when started through StartCoroutine on an active object.
	/// </summary>
	private IEnumerator SendReview(int count)
	{
		yield break;
	}

	private void CloseReviewWithAnalytics()
	{
	}
}
