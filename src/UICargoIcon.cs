/*
 * UI component that groups a cargo image with a text showing the cargo count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICargoIcon : MonoBehaviour
{
  public Image CargoImage;
  public Text CargoCountText;
}
