using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One delivery statistic: how many standard cargos were put into factories, shown on label.
/// </summary>
public class Stat : MonoBehaviour
{
    public int standartPutInStat;

    public Text label;

    public void Refresh()
    {
        if (label != null)
        {
            label.text = standartPutInStat.ToString();
        }
    }
}
