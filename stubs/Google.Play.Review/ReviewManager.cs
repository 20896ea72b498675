// Stand-in for the Play in-app review library (no Play Store here): operations complete at once with an error.
using System;
using System.Collections;
using Google.Play.Common;

namespace Google.Play.Common
{
    public class PlayAsyncOperation<TResult, TError> : IEnumerator
    {
        private readonly TResult _result;
        private Action<PlayAsyncOperation<TResult, TError>> _completed;
        public bool IsDone => true;
        public bool IsSuccessful { get; }
        public TError Error { get; }
        public PlayAsyncOperation(TResult result, TError error, bool successful) { _result = result; Error = error; IsSuccessful = successful; }
        public TResult GetResult() => _result;
        // Already done, so a handler added runs at once.
        public event Action<PlayAsyncOperation<TResult, TError>> Completed { add => value?.Invoke(this); remove { } }
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => false;
        void IEnumerator.Reset() { }
    }

    public class VoidResult { }
}

namespace Google.Play.Review
{
    public enum ReviewErrorCode { NoError = 0, PlayStoreNotFound = 1, ErrorRequestingFlow = 2, ErrorLaunchingFlow = 3 }

    public class PlayReviewInfo { }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow() =>
            new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(null, ReviewErrorCode.PlayStoreNotFound, false);

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo info) =>
            new PlayAsyncOperation<VoidResult, ReviewErrorCode>(null, info == null ? ReviewErrorCode.ErrorLaunchingFlow : ReviewErrorCode.PlayStoreNotFound, false);
    }
}
