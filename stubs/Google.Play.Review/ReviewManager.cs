// Stand-in for the Play in-app review library (no Play Store here): operations complete at once with an error.
using System.Collections;
using Google.Play.Common;

namespace Google.Play.Common
{
    public class PlayAsyncOperation<TResult, TError> : IEnumerator
    {
        private readonly TResult _result;
        public TError Error { get; }
        /// <summary>
        /// The successful argument is ignored and no IsSuccessful is kept. MoveNext returns false,
        /// so a yield on the operation ends at once.
        /// </summary>
        public PlayAsyncOperation(TResult result, TError error, bool successful) { _result = result; Error = error; }
        public TResult GetResult() => _result;
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => false;
        void IEnumerator.Reset() { }
    }

    public class VoidResult { }
}

namespace Google.Play.Review
{
    public enum ReviewErrorCode { NoError = 0, PlayStoreNotFound = 1, ErrorLaunchingFlow = 3 }

    public class PlayReviewInfo { }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow() =>
            new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(null, ReviewErrorCode.PlayStoreNotFound, false);

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo info) =>
            new PlayAsyncOperation<VoidResult, ReviewErrorCode>(null, info == null ? ReviewErrorCode.ErrorLaunchingFlow : ReviewErrorCode.PlayStoreNotFound, false);
    }
}
