/*
 * When the Player enters this child trigger, the parent enemy stops patrolling, plays its attack
 * animation and sound, then resumes; Enemy.Update reads the same "isMoving" and "Attacking" flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Attack : MonoBehaviour
{
    private float anim_Delay = 0.7f;
    private float attack_Delay = 1f;
    private Animator anim;
    private BoxCollider2D boxCollider;
    private AudioSource aud;

    private void Awake() {
        anim = GetComponentInParent<Animator>();
        boxCollider = GetComponent<BoxCollider2D>();
        aud = GetComponentInParent<AudioSource>();
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag("Player")) {
            StartCoroutine("Attack");
        }

    }

    private IEnumerator Attack() {
        anim.SetBool("isMoving", false);
        anim.SetBool("Attacking", true);
        aud.Play();
        // Disabling the trigger keeps the attack from restarting, and it stays off for 0.7 + 1 =
        // 1.7 seconds in all.
        boxCollider.enabled = false;
        yield return new WaitForSeconds(anim_Delay);
        anim.SetBool("Attacking", false);
        anim.SetBool("isMoving", true);
        yield return new WaitForSeconds(attack_Delay);
        boxCollider.enabled = true;
    }
}
