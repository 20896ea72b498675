/*
 * Component holding a trailer's price, its maximum mass and the vehicle class it fits.
 */
using UnityEngine;

public class TrailerState : MonoBehaviour
{
  public int price;
  public int maxMass;
  public TrailerState.enumForCar forCar;

  public enum enumForCar
  {
    passengerСar,
    truck,
    hauler,
  }
}
