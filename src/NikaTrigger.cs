using UnityEngine;

public class NikaTrigger : MonoBehaviour
{
    private void Start()
    {
        if (Nika == null)
            Nika = FindObjectOfType<Nika>();
    }

    /// <summary>
    /// Unity calls this only when one of the two colliders is a trigger and a Rigidbody2D is
    /// involved. The player's car starts the lesson LearnName with the guide.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponentInParent<CarControl>() != null)
            Nika.Next(LearnName);
    }

    public Nika Nika;

    public string LearnName;
}
