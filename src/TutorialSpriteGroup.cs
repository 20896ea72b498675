/*
 * Editor-creatable asset that holds a list of named tutorial sprite assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class TutorialSpriteGroup : ScriptableObject
{
  public List<TutorialSpriteData> spriteGroup;
}
