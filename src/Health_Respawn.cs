/*
 * Tracks the player's health and, on each hit, either returns the player to the last checkpoint or
 * ends the run. Both paths play the Die trigger and freeze movement and physics for a delay, then
 * either restore control at checkpoint_Pos or call Scene_Controller.Defeat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Health_Respawn : MonoBehaviour
{
    public float max_Health;
    [SerializeField] private Scene_Controller scene_Control;

    private Vector2 checkpoint_Pos;
    private Animator anim;

    public float current_Health {
        get; //auto-Property
        private set;
    }

    private void Awake() {
        anim = GetComponent<Animator>();
        // Health starts at max_Health, so that field needs its Inspector value before Awake runs.
        current_Health = max_Health;
    }
    private void Start() {
        // Until UpdateCheckpoint is called, respawning returns the player to where it stood at
        // Start.
        checkpoint_Pos = transform.position;
    }

    public void TakeDamage(int damage) { //Scales health relative to max health
        current_Health = Mathf.Clamp(current_Health - damage, 0, max_Health);

        // With max_Health 3, the first two hits of 1 leave 2 and then 1 and respawn; the third
        // leaves 0 and calls Death.
        if (current_Health > 0) {
            Respawn();
            return;
        }
        Death();
    }

    public void Heal(int heal) {
        current_Health = Mathf.Clamp(current_Health + heal, 0, max_Health);
    }

    private void Respawn() {
        StartCoroutine(RespawnDelay(1.2f));
    }

    public void UpdateCheckpoint(Vector2 pos) {
        checkpoint_Pos = pos;
    }

    private void Death() {
        StartCoroutine(DefeatDelay(0.6f));
    }
    private IEnumerator RespawnDelay(float duration) {
        anim.SetTrigger("Die");
        GetComponent<PlayerMovement>().enabled = false;
        GetComponent<Rigidbody2D>().simulated = false;
        // Zeroing velocity keeps old momentum from carrying over once simulation resumes.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        yield return new WaitForSeconds(duration);
        GetComponent<Rigidbody2D>().simulated = true;
        GetComponent<PlayerMovement>().enabled = true;
        transform.position = checkpoint_Pos;
    }

    private IEnumerator DefeatDelay(float duration) {
        anim.SetTrigger("Die");
        GetComponent<PlayerMovement>().enabled = false;
        GetComponent<Rigidbody2D>().simulated = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero; //This is the same action as above in this context
        yield return new WaitForSeconds(duration);
        scene_Control.Defeat();
    }
}
