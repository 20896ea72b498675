/*
 * Plain data class: a car name, its 2D position and an array of Trailer components.
 */
using UnityEngine;

public class StandartCarPos
{
  public string carName;
  public Vector2 carPos;
  public Trailer[] trailer;
}
