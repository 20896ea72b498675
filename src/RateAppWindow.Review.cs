/*
 * Runs the store's in-app review as a coroutine; the launch step takes the request's result, so
 * the two steps must run in this order.
 */
using System.Collections;
using Google.Play.Review;
using UnityEngine;

public partial class RateAppWindow
{
    private ReviewManager _reviewManager;

    // Asks the store for a review flow, then launches it; either step's error ends the attempt.
    private IEnumerator ShowInAppReviewRoutine()
    {
        // Created on the first attempt and reused by later ones.
        _reviewManager ??= new ReviewManager();
        var requestFlowOperation = _reviewManager.RequestReviewFlow();
        yield return requestFlowOperation;
        // Failures are only logged and the routine simply ends; nothing retries.
        if (requestFlowOperation.Error != ReviewErrorCode.NoError)
        {
            Debug.LogWarning("In-app review request failed: " + requestFlowOperation.Error);
            yield break;
        }
        var launchFlowOperation = _reviewManager.LaunchReviewFlow(requestFlowOperation.GetResult());
        yield return launchFlowOperation;
        if (launchFlowOperation.Error != ReviewErrorCode.NoError)
        {
            Debug.LogWarning("In-app review launch failed: " + launchFlowOperation.Error);
        }
    }
}
