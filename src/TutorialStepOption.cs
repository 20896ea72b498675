/*
 * A selectable step option: its localization key, a command string and an interrupt flag.
 */
using System;

[Serializable]
public struct TutorialStepOption
{
  public string optionLocalizationKey;
  public string command;
  public bool interrupt;
}
