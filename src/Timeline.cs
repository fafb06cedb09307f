/*
 * Runs a list of child events in time order once played, firing each event when the time since
 * play reaches its deltaTime. init gathers and sorts the events, play calls reset to refill the
 * queue and zero the clock, and each update call advances the clock and fires every due event.
 * When the queue empties, it notifies an attached controller and returns to waiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Timeline : GameElement {
    public enum State { WAITING, RUNNING };

    public State state;
    public List<TimelineEvent> events;

    // persistent
    private Queue<TimelineEvent> eventQueue;
    private float currentTime = 0;
    private TimelineController timelineController = null;

    TimelineEvent currentEvent {
        get {
            return eventQueue.Peek();
        }
    }
    
    public bool isRunning {
        get {
            return state == State.RUNNING;
        }
    }

    bool isAttachedToTimelineController {
        get {
            return timelineController != null;
        }
    }


    void Awake() {
        init();
    }

    // Use this for initialization
    public override void init() {
        events = new List<TimelineEvent>(GetComponentsInChildren<TimelineEvent>());
        events.Sort(new TimelineEventComparer());
    }

    public override void reset() {
        state = State.WAITING;
        currentTime = 0;
        // eventQueue exists only after this runs, and play calls it before switching to RUNNING.
        eventQueue = new Queue<TimelineEvent>(events);
    }

    // Update is called once per frame
    public override void update() {
        switch (state) {
            case State.WAITING:
                waitingBehavior();
                break;
            case State.RUNNING:
                runningBehavior();
                break;
        }
        
    }


    public void waitingBehavior() { }


    public void runningBehavior() {
        currentTime += Time.deltaTime;

        // Times are cumulative, not gaps: with events at 0, 0.5, 0.5 and 2 and a first frame of
        // 0.6 seconds, the first three fire in that frame.
        while(eventQueue.Count > 0 && currentEvent.deltaTime <= currentTime) {
            currentEvent.performActions();
            eventQueue.Dequeue();
        }

        // timeline is done
        if(eventQueue.Count == 0) {

            if (isAttachedToTimelineController) {
                timelineController.onTimelineDone(this);
            }

            stop();
        }
    }

    public void play() {
        reset(); 
        state = State.RUNNING;
    }


    public void stop() {
        state = State.WAITING;
    }

    public void attachToTimelineController(TimelineController timelineController) {
        this.timelineController = timelineController;
    }


        

} // Timeline   
