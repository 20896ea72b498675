/*
 * On enable, hides the first gasTankLevel plus one gas buttons and shows the rest.
 */
using UnityEngine;

public class GasStation : MonoBehaviour
{
    public GameObject[] gasButtons;

    private void OnEnable()
    {
        GasSet(VarInfo.varinfo.gasTankLevel);
    }

    public void GasSet(int gasCount)
    {
        // Level 2 hides buttons 0 to 2 and shows from 3 on.
        gasCount += 1;

        for (int i = 0; i < gasButtons.Length; i++)
        {
            if(i < gasCount)
    gasButtons[i].SetActive(false);
else
    gasButtons[i].SetActive(true);
}
}
}
