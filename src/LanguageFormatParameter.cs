/*
 * Serializable format argument: a text or key, plus upper-case and plain-text flags.
 */
using System;

[Serializable]
public struct LanguageFormatParameter
{
  public string textOrKey;
  public bool useUpperCase;
  public bool usePlainText;
}
