using System.Linq;
using UnityEngine;
using UnityEngine.UI;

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

    // Each help button shows where it stands, with its texts, when help is asked for.
    private void Start()
    {
        foreach (var helper in FindObjectsOfType<ButtonGetHelper>())
            helper.Setup(helper.GetComponentsInChildren<Text>().ToList(), helper.transform.position);
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }
}
