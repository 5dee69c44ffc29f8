/*
 * Overrides Action to start the shared Scene_Controller's next-level transition.
 */
using UnityEngine;

public class Next_Level : Collision_Object
{
    public override void Action() {
        Scene_Controller.instance.NextLevel();
    }
}
