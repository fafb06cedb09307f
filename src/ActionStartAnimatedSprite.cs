/*
 * Performing this action starts the effect on the assigned animated sprite.
 */
using UnityEngine;

public class ActionStartAnimatedSprite : Action {
    public AnimatedSprite animatedSprite;

    public override void perform() {
        animatedSprite.OnFXStart();
    }
}
