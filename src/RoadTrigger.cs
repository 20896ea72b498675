/*
 * Unity component that holds references to the global map and a home-building object.
 */
using UnityEngine;

public class RoadTrigger : MonoBehaviour
{
	public GlobalMap globalMap;

	public GameObject homeBuilding;

	private void OnTriggerEnter2D(Collider2D collision)
	{

	}
}
