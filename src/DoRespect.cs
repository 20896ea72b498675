using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Praise for the player: counts standard cargos put into factories and Do shows the praise with
/// that count.
/// </summary>
public class DoRespect : MonoBehaviour
{
    public int standartPutIn;

    public GameObject respectPopup;

    public Text countText;

    public void Do()
    {
        if (respectPopup != null)
        {
            respectPopup.SetActive(true);
        }

        if (countText != null)
        {
            countText.text = standartPutIn.ToString();
        }
    }
}
