/*
 * An action trigger stamped with a firing time, plus a comparer that orders events by that time,
 * earliest first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimelineEvent : ActionTrigger {
    public float deltaTime;


} // TimelineEvent       

public class TimelineEventComparer : IComparer<TimelineEvent> {
    public int Compare(TimelineEvent a, TimelineEvent b) {
        
        if (a.deltaTime > b.deltaTime) return 1;
        if (a.deltaTime < b.deltaTime) return -1;
        return 0;
    }
}
