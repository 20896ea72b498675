/*
 * Editor-creatable asset that pairs a name string with a sprite for the tutorial.
 */
using UnityEngine;

[CreateAssetMenu]
public class TutorialSpriteData : ScriptableObject
{
  public string name;
  public Sprite sprite;
}
