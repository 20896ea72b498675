/*
 * Unity component storing an inspector-set speed and a private Transform reference.
 */
using UnityEngine;

public class SelectionRotation : MonoBehaviour
{
	[SerializeField]
	private float _speed;

	private Transform _transform;
}
