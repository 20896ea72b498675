/*
 * Fills the image bar over five seconds of scaled time, so it stalls while time scale is zero,
 * then hides the load screen object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameLoad : MonoBehaviour
{
    public Image image;
    public GameObject loadImage;

    public void GameStart()
    {
        StartCoroutine(LoadTime());
    }

    /// <summary>
    /// Starts the bar over from empty with the load screen shown.
    /// </summary>
    public void Reset()
    {
        // Stopping first keeps two fills from running on the same bar at once.
        StopAllCoroutines();
        image.fillAmount = 0f;
        loadImage.SetActive(true);
        StartCoroutine(LoadTime());
    }

    private IEnumerator LoadTime()
    {
        float timer = 0.0f;
        while (timer < 5.0f)
        {
            timer += Time.deltaTime;
            // At timer 2.5 the fill is 0.5.
            image.fillAmount = timer / 5.0f;
            yield return null;
        }
        loadImage.SetActive(false);
    }
}
