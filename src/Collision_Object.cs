using UnityEngine;

/// <summary>
/// A trigger that calls Action when the player enters it.
/// </summary>
public abstract class Collision_Object : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Player")) {
            Action();
        }
    }

    public abstract void Action();
}
