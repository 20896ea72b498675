/*
 * Pauses or resumes the game by setting the global time scale.
 */
using UnityEngine.UI;
using UnityEngine;

public class GamePause : MonoBehaviour
{
    public void On()
    {
        Time.timeScale = 0;
    }

    public void Off()
    {
        Time.timeScale = 1;
    }
}
