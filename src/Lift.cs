using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Standing in the trigger and holding up fills the bar. When it is full, triggerEvent fires if a
/// level was chosen, otherwise failEvent.
/// </summary>
public class Lift : MonoBehaviour
{
    [SerializeField] private float indicator_Max = 2;
    public bool _inRange;
    private bool _isComplete;
    [SerializeField] private GameObject interaction_Indicator; //The key indicator
    [SerializeField] private Pause_Menu pause_Menu; //This provides us a reference for disallowing the interaction
    [SerializeField] private Level_Select level_Select; 
    [SerializeField] private Image progress_Indicator;
    [SerializeField] private GameObject please_Select;
    [SerializeField] private Scene_Controller scene_Control;
    [SerializeField] private float indicator_Timer;
    [SerializeField] private UnityEvent triggerEvent;
    [SerializeField] private UnityEvent failEvent;
    private bool _shouldUpdate;

    void Update()
    {
        var vt = Input.GetAxisRaw("Vertical"); //Control input

        // With no level chosen, only the prompt is shown and the hold interaction is skipped for
        // this frame.
        if (_inRange && !pause_Menu._isPaused && !level_Select._canStartGame) { //If the player is in the area
            please_Select.SetActive(true);
            return; //Return kicks us out of this function
        }
        if (_inRange && !pause_Menu._isPaused && level_Select._canStartGame) { //If the player is in the area
            interaction_Indicator.SetActive(true);
            Interact(vt);
        }
        else if (!_inRange || pause_Menu._isPaused) { //Else if the player is not in the in the area, or the pause menu is on
            interaction_Indicator.SetActive(false);
            please_Select.SetActive(false);
        }
    }

    private void Interact(float vt) { 
        // Only positive input counts. With keys, GetAxisRaw gives -1, 0 or 1.
        if (vt > 0 && !_isComplete) { //If the up key is being held, and the bar has not yet filled...
            // Cleared while holding so the reset branch waits for the key to be released.
            _shouldUpdate = false;
            indicator_Timer += Time.deltaTime; //Increment the timer
            progress_Indicator.enabled = true; //Turn on the indicator
            // The bar fills over two seconds of holding. For example, 1 s held gives 0.5.
            progress_Indicator.fillAmount = indicator_Timer / 2; //Update the indicator progress bar

            if (indicator_Timer >= indicator_Max) { //Once the timer reaches the max value...
                indicator_Max = indicator_Timer; //Sets current fill to a full bar
                // Image clamps fillAmount to 0–1, so any value of 1 or more draws a full bar.
                progress_Indicator.fillAmount = indicator_Max; //Ensures the indicator is displayed preoperly
                progress_Indicator.enabled = false; //Turn off the indicator
                _isComplete = true;
                if (level_Select._canStartGame) {
                    triggerEvent.Invoke();
                } else {
                    failEvent.Invoke();
                    _isComplete = false;
                }
            }
        } else if (_shouldUpdate) { //Otherwise, if the key is not being held
            indicator_Timer = 0.0f; //Reset the timer
            progress_Indicator.fillAmount = indicator_Timer; //Resets the indicator to empty
            progress_Indicator.enabled = false; //Turn off the indicator
            _isComplete = false;
            _shouldUpdate = false;
        }

        if(vt <= 0.0f) { //Resolves a bug where the indicator would not sucessfully turn off upon the level being complete
            _shouldUpdate = true;
        }
    }

    //----------------------------------------------------------------

    //If the player is in the area, we set this to true
    private void OnTriggerEnter2D(Collider2D collision) {

        if (collision.CompareTag("Player")) {
            _inRange = true;
        }
    }

    //----------------------------------------------------------------

    //If the player is not in the area, we set this to false
    private void OnTriggerExit2D(Collider2D collision) {
        if (collision.CompareTag("Player")) {
            _inRange = false;
        }
    }

    //----------------------------------------------------------------

    public void Level1() { //Function to be called for lift parameter (). This controls the behaviour of the lift
        // Fades out and loads the scene that follows the active one in build order.
        scene_Control.NextLevel();
    }

    public void PleaseSelectLevel() {
        please_Select.SetActive(true);
        _isComplete = true;
    }
}
