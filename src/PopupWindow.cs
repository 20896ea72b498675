/*
 * Gives a popup Show with a duration, Hide and a hiding coroutine; as written, none of them
 * changes anything.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI; 

public class PopupWindow : MonoBehaviour
{
    public void Show(float duration)
    {
    }

    public void Hide()
    {
    }

    private IEnumerator HideRoutine(float duration)
    {
        yield break;
    }
}
