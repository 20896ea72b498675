/*
 * Implementers get one call carrying a VideoCaptureOverlayState each time a state change is
 * reported.
 */
namespace GooglePlayGames.BasicApi.Video
{
	public interface CaptureOverlayStateListener
	{
		void OnCaptureOverlayStateChanged(VideoCaptureOverlayState overlayState);
	}
}
