/*
 * Serializable wrapper that holds an array of tutorial restriction entries.
 */
using System;

[Serializable]
public struct TutorialRestriction
{
  public TutorialRestrictionEntry[] restrictions;
}
