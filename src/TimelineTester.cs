/*
 * Test driver that finds the scene object named TimelineController, plays the timeline named in
 * timlineTesting on target, and hides testObject. Each frame it steps the controller itself and
 * replays the timeline when the 7 key is pressed.
 */
using UnityEngine;


public class TimelineTester : MonoBehaviour {
    public TimelineController timelineController;
    public string timlineTesting;

    public Transform target;

    public GameObject testObject;

    // Use this for initialization
    void Start () {
     
        timelineController = GameObject.Find("TimelineController").GetComponent<TimelineController>();
        timelineController.play(timlineTesting, target);

        testObject.SetActiveRecursively(false);
    }
    
    // Update is called once per frame
    void Update () {
        timelineController.update();

        if (Input.GetKeyDown(KeyCode.Alpha7)) {
            timelineController.play(timlineTesting, target); 
        }



    }
}
