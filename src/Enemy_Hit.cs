/*
 * Deals one damage through Health_Respawn to any Player-tagged collider entering this trigger.
 */
using UnityEngine;

public class Enemy_Hit : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D collision) {

        if (collision.CompareTag("Player")) {
            collision.GetComponent<Health_Respawn>().TakeDamage(1);
        }
    }
}
