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
		gameObject.SetActive(true);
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

	// Stars from which the store's in-app review is asked for.
	private const int HIGH_RATING = 4;
	
	// Each opening starts with no star chosen; the close button leaves with the analytics.
	private void OnEnable()
	{
		SetStars(0);
		closeButton.onClick.RemoveListener(CloseReviewWithAnalytics);
		closeButton.onClick.AddListener(CloseReviewWithAnalytics);
	}

	private void SetStars(int count)
	{
		for (int i = 0; i < reviewStarImages.Length; i++)
			reviewStarImages[i].sprite = i < count ? reviewStarOnSprite : reviewStarOffSprite;
	}

	/// <summary>
	/// Called from the star buttons with the chosen star count.
	/// </summary>
	public void OnButtonReviewStarClick(int count)
	{
		SetStars(count);
		StartCoroutine(SendReview(count));
	}

	/// <summary>
	/// Coroutine; it runs only when started through StartCoroutine on an active object. The rating is sent once the
	/// stars were seen; a high one asks the store for the in-app review.
	/// </summary>
	private IEnumerator SendReview(int count)
	{
		yield return new WaitForSecondsRealtime(0.5f);
		_stats.TrackEvent("review_sent", new Dictionary<string, object> { { "stars", count } });
		if (count >= HIGH_RATING)
			_nativeRateWindow.ShowInAppReview();
		CloseReviewWithAnalytics();
	}

	private void CloseReviewWithAnalytics()
	{
		_stats.TrackEvent("review_closed");
		gameObject.SetActive(false);
	}
}
