using UnityEngine;
using Zenject;

/// <summary>
/// Garage side of the tutorial: when the player jumps elsewhere, the dialog segment that is showing is skipped.
/// </summary>
public class TutorialGarageHelper : MonoBehaviour
{
    [Inject] private ITutorial _tutorial;

    public void SkipDialogsIfNeed()
    {
        if (_tutorial == null || !_tutorial.IsActive)
            return;
        _tutorial.SkipSegment(_tutorial.LastShownSegment);
    }
}
