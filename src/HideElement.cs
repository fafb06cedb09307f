using UnityEngine;

public class HideElement : MonoBehaviour {

    public float hideInterval;
    float hideTime;

    void Start() {
        hideTime = Time.time; // point in time where it started hiding
    }

    // Update is called once per frame
    void Update () {
	    if(hideTime <= Time.time - hideInterval) {
            Destroy(gameObject);
        }
	}
}
