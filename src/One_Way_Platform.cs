using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GetComponentInParent checks this object first, then its parents, for the player capsule.
/// </summary>
public class One_Way_Platform : MonoBehaviour
{
    private GameObject current_One_Way_Platform;
    private CapsuleCollider2D player_Collider;

    void Start()
    {
        player_Collider = GetComponentInParent<CapsuleCollider2D>();
    }

    void Update()
    {
        if (Input.GetAxisRaw("Vertical") < 0) { //If the player is pressing down...
            // Holding down starts a new coroutine every frame, and each restores collision 0.5 s
            // after its own start.
            if (current_One_Way_Platform != null) { //If we are in contact with one of these platform...
                StartCoroutine("DisableCollision"); //Drop down through the platform
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("OneWayPlatform")) {
            current_One_Way_Platform = collision.gameObject; //Set who we are in contact with
        }
        
    }
    private IEnumerator DisableCollision() {
        // The remembered platform must have a BoxCollider2D.
        BoxCollider2D platform_Collider = current_One_Way_Platform.GetComponent<BoxCollider2D>();

        // Ignores contacts only between this capsule and this platform, so other colliders are
        // unaffected.
        Physics2D.IgnoreCollision(player_Collider, platform_Collider, true);
        yield return new WaitForSeconds(0.5f); //Pause 1/2 second for the dropdown to occur before resetting collision
        Physics2D.IgnoreCollision(player_Collider, platform_Collider, false);
    }
}
