/*
 * Pauses and resumes play by showing the pause menu, hiding the pause button and freezing scaled
 * time through Time.timeScale, triggered by Escape or by UI calls. Restart, main menu and quit
 * each play a sound and set timeScale back to 1 so play does not stay frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause_Menu : MonoBehaviour
{
    [SerializeField] GameObject pause_Menu;
    [SerializeField] GameObject pause_Button;
    [SerializeField] Scene_Controller scene_Control;
    public bool _isPaused;
    [SerializeField] AudioSource openUI;
    [SerializeField] AudioSource selectUI;

    private KeyCode esc = KeyCode.Escape;

    void Start() => _isPaused = false;
    void Update() {
        // Escape acts as a toggle: _isPaused picks whether this press pauses or resumes.
        if (Input.GetKeyDown(esc) == true && !_isPaused) {
            Pause();
        }
        else if (Input.GetKeyDown(esc) == true && _isPaused) {
            Continue();
        }
    }
    public void Pause() {
        openUI.Play();
        _isPaused = true;
        pause_Menu.SetActive(true);
        pause_Button.SetActive(false);
        // Update still runs at timeScale 0, so Escape keeps working while paused.
        Time.timeScale = 0;
    }
    public void Continue() {
        selectUI.Play();
        _isPaused = false;
        pause_Menu.SetActive(false);
        pause_Button.SetActive(true);
        Time.timeScale = 1;
    }
    public void Restart(){
        selectUI.Play();
        scene_Control.RestartLevel();
        Time.timeScale = 1;
    }
    public void Main_Menu() {
        selectUI.Play();
        scene_Control.MainMenu();
        Time.timeScale = 1;
    }
    public void Quit() {
        selectUI.Play();
        // Invoke with a delay runs on scaled time, so timeScale is set back to 1 here, or Quit
        // reached while paused would never call LeaveGame.
        Time.timeScale = 1;
        Invoke("LeaveGame", 1f);
    }
    private void LeaveGame() {
        Application.Quit();
    }
}
