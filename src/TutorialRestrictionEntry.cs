/*
 * One restriction rule: a segment key, the keys it restricts, and a place.
 */
using System;

[Serializable]
public struct TutorialRestrictionEntry
{
  public string segmentKey;
  public string[] restrictedKeys;
  public string place;
}
