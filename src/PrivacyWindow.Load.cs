using System.Collections;

public partial class PrivacyWindow
{
    // Once the policy is accepted the game runs on: unpaused, with the load screen shown from empty.
    private IEnumerator LoadGame()
    {
        yield return null;
        _pause.Off();
        _ads.StartGame();
    }
}
