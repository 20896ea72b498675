/*
 * Component holding a trailer name plus trailerPos and secondTrailerPos 2D positions.
 */
using UnityEngine;

public class Trailer : MonoBehaviour
{
  public string trailerName;
  public Vector2 trailerPos;
  public Vector2 secondTrailerPos;
}
