/*
 * Flashes the character's material color as a damage effect, stepped once per frame by elapsed
 * time: fade from c0 to c1, sweep between c1 and c2 every switchTime, then fade from c1 to c0 and
 * remove this component. The state checks are separate ifs, so a stage that ends hands over to the
 * next in the same frame with the timer at zero.
 */
using UnityEngine;

public class CharDamage : MonoBehaviour {

    public enum State { FADE_IN, EXECUTE, FADE_OUT };

    public float currentTime = 0;
    public int currentSwitch = 0;
    public Color c0 = new Color(0.25f, 0.25f, 0.25f);
    public Color c1 = new Color(1f, 1f, 1f);
    public Color c2 = new Color(1f, 0f, 0f);
    public float fadeTime = 0.10f;
    public float switchTime = 0.10f;
    public int numSwitches = 1;
    public bool switchIn = true;

    public State state; 



    void Update() {
        currentTime += Time.deltaTime;

        if (state == State.FADE_IN) {
            if (currentTime >= fadeTime) {
                state = State.EXECUTE;
                currentTime = 0;
            }
            
            Color color = Color.Lerp(c0, c1, currentTime / fadeTime);
            GameController.Instance.charController.mat.color = color;
        }

        if (state == State.EXECUTE) {
            if (currentTime > switchTime) {
                // let's end it 
                if (currentSwitch > numSwitches) {
                    state = State.FADE_OUT;
                    currentTime = 0;
                }

                currentTime = 0;
                switchIn = !switchIn;
                currentSwitch++;
            }

            Color color;
            if (switchIn) {
                color = Color.Lerp(c1, c2, currentTime / switchTime);
            }
            else {
                color = Color.Lerp(c2, c1, currentTime / switchTime);
            }

            GameController.Instance.charController.mat.color = color;


        }

        if (state == State.FADE_OUT) {
            if (currentTime >= fadeTime) {
                Destroy(this);
            }

            Color color = Color.Lerp(c1, c0, currentTime / fadeTime);
            GameController.Instance.charController.mat.color = color;
        }

       
    } // update
}
