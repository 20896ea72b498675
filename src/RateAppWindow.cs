using UnityEngine;
using Google.Play.Review;

public partial class RateAppWindow : MonoBehaviour
{
    // Initiates a review - Call this from a button press, or from a code path where it makes sense to ask for a review.
    public void ShowInAppReview()
    {
        // Runs over several frames, so this object must stay active.
        StartCoroutine(ShowInAppReviewRoutine());
    }
}
