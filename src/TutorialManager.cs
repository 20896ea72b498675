using UnityEngine;

/// <summary>
/// Scene-wide tutorial settings for the help overlay; coordinatesOfHiddenObject is where help buttons rest when hidden.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager Instance { get; private set; }

    public Vector3 coordinatesOfHiddenObject;

    private void Awake()
    {
        if (Instance == null)
            Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }
}
