using UnityEngine;

public class Level_Select : MonoBehaviour
{
    public bool _canStartGame;

    public void SelectLevel() { //Called by the level's button, so the lift may start the game
        _canStartGame = true;
    }
}
