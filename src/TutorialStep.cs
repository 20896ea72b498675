/*
 * Serializable tutorial step. It holds a text key, a target and highlight, and flags for the
 * shadow, arrow, square selection and cloud icon. It also carries branching and end markers and a
 * set of choice options.
 */
using System;
using UnityEngine;

[Serializable]
public struct TutorialStep
{
  public string nikaPosition;
  public string textKey;
  public string target;
  public string highlight;
  public bool waitForAction;
  public bool useShadow;
  public bool useArrow;
  public bool useSquareSelection;
  public int arrowRotation;
  /// <summary>
  /// Shadow opacity and selection colour are stored as strings, not as numeric or Color values.
  /// </summary>
  public string shadowOpacity;
  public string selectionColor;
  public float shadowDelay;
  public string branchTag;
  public bool isEnd;
  public string enterAction;
  public bool useCloudIcon;
  public string iconCloudName;
  public Vector4 cloudPosition;
  public TutorialStepOption[] options;
  public bool isOnlyForIOS;
}
