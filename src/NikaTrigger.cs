using UnityEngine;

public class NikaTrigger : MonoBehaviour
{
    private void Start()
    {
        
    }

    /// <summary>
    /// Unity calls this only when one of the two colliders is a trigger and a Rigidbody2D is
    /// involved.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }

    public Nika Nika;

    public string LearnName;
}
