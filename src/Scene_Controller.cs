/*
 * Runs animated scene transitions: each public method starts a coroutine that fires the Animator's
 * "End" trigger, waits transition_Duration, loads a scene and fires "Start". Callers reach it
 * through the static instance, as Next_Level does, or through a serialized reference, as
 * Health_Respawn does.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Controller : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so static callers reach whichever controller awoke most recently.
    /// </summary>
    public static Scene_Controller instance;

    [SerializeField] private float transition_Duration = 2f;
    [SerializeField] private Animator anim;

    //Gets called before the Start function, and before a prefab is instantiated
    private void Awake() {
        instance = this;
    }

    public void NextLevel() {
        // Coroutines are started by name, so each string must match its method name exactly.
        StartCoroutine("NextLevelTransition");
    }

    public void MainMenu() {
        StartCoroutine("MainMenuTransition");
    }

    public void RestartLevel() {
        StartCoroutine("RestartTransition");
    }
    public void Victory() {
        StartCoroutine("VictoryTransition");
    }
    public void Defeat() {
        StartCoroutine("DefeatTransition");
    }

    private IEnumerator NextLevelTransition() {
        anim.SetTrigger("End");
        yield return new WaitForSeconds(transition_Duration);
        // Loads the next scene in build order; for example, build index 2 leads to index 3.
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);
        // Only this transition waits a second transition_Duration before firing "Start".
        yield return new WaitForSeconds(transition_Duration);
        anim.SetTrigger("Start");
    }

    private IEnumerator MainMenuTransition() {
        anim.SetTrigger("End");
        yield return new WaitForSeconds(transition_Duration);
        SceneManager.LoadSceneAsync("Main_Menu");
        anim.SetTrigger("Start");
    }

    private IEnumerator RestartTransition() {
        anim.SetTrigger("End");
        yield return new WaitForSeconds(transition_Duration);
        // Unlike the other transitions, the restart reloads the current build index with the
        // synchronous loader.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        anim.SetTrigger("Start");
    }
    //This is the transition which leads to the victory screen
    private IEnumerator VictoryTransition() {
        anim.SetTrigger("End");
        yield return new WaitForSeconds(transition_Duration);
        SceneManager.LoadSceneAsync("Victory");
        anim.SetTrigger("Start");
    }
    //This is the transition which leads to the defeaet transition
    private IEnumerator DefeatTransition() {
        anim.SetTrigger("End");
        yield return new WaitForSeconds(transition_Duration);
        SceneManager.LoadSceneAsync("Defeat");
        anim.SetTrigger("Start");
    }
}
