/*
 * Deals one point of damage to any Enemy-tagged collider entering this trigger, then plays the
 * attached hit sound.
 */
using UnityEngine;

public class Attack_Hit : MonoBehaviour
{
    private AudioSource aud;

    private void Awake() {
        aud = GetComponent<AudioSource>();
    }
    private void OnTriggerEnter2D(Collider2D collision) {

        if (collision.CompareTag("Enemy")) {
            collision.GetComponent<Enemy>().EnemyDamage(1);
            aud.Play();
        }
    }
}
