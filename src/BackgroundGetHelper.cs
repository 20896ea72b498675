/*
 * Shows or hides a background behind a help object through a static delegate other code can call.
 * Start replaces the do-nothing default with this instance's handler and gives
 * ButtonGetHelper.CloseHelp the close method, so calls made before Start do nothing.
 */
using UnityEngine;

public class BackgroundGetHelper : MonoBehaviour
{
    [SerializeField] private GameObject backgroundObject, getHelpObj;
    public static System.Action<bool, Vector3> ToggleBackground = (a, b) => { };

    // Start is called before the first frame update
    private void Start()
    {
        ToggleBackground = (a, b) => BackgroundAction(a, b);
        ButtonGetHelper.CloseHelp = BackgroundClose;
    }

    private void BackgroundAction(bool turnOn, Vector3 position = new Vector3())
    {
        if (turnOn)
        {
            backgroundObject.SetActive(true);

            // A zero vector means "no position", and the help object goes to its local origin.
            // Otherwise it moves to the given world position, so a request for the exact world
            // origin also lands at local zero.
            if (position == new Vector3())
            {
                getHelpObj.transform.localPosition = Vector3.zero;
            }
            else
            {
                getHelpObj.transform.position = position;
            }
        }
        else
        {
            backgroundObject.SetActive(false);
        }
    }

    public void BackgroundClose()
    {
        ToggleBackground(false, new Vector3());
    }
}
