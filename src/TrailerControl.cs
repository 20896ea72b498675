/*
 * Unity component exposing a trailer GameObject array, an active-trailer object and two
 * Rigidbody2D fields.
 */
using UnityEngine;

public class TrailerControl : MonoBehaviour
{
	public GameObject[] trailers;
	public GameObject activeTrailer;
	public Rigidbody2D bodyLeft;
	public Rigidbody2D bodyRight;
}
