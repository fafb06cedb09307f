/*
 * Performing this action plays a named visual effect at this object's rotation and at its position
 * with z forced to 0.
 */
using UnityEngine;

public class ActionTesterPlayVisualFX : Action {
    public VisualFXController visualFXController;

    public string visualFXName = "<VisualFXName>";
          

    public override void perform() {
        Vector3 position = transform.position;
        position.z = 0;
        visualFXController.play(visualFXName, position, transform.rotation);
    }



}
