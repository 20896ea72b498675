/*
 * Applies one colour to every sprite renderer in spriteColor when SwitchColor is called.
 */
using UnityEngine;

public class CarColor : MonoBehaviour
{
    public SpriteRenderer[] spriteColor;

    public void SwitchColor(Color color)
    {
        for (int i = 0; i < this.spriteColor.Length; i++)
        {
            this.spriteColor[i].color = color;
        }
    }
}
