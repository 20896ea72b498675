/*
 * Serializable tutorial: an ordered array of steps and whether it may be shown repeatedly.
 */
using System;

[Serializable]
public struct TutorialModel
{
  public bool canShowMultipleTimes;
  public TutorialStep[] steps;
}
