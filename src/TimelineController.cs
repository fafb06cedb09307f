/*
 * Plays pooled timeline objects by name, updates each active one every frame, and returns them to
 * the pool when they report done or on reset. play fetches the instance from the pool and
 * optionally parents it. It then registers the timeline before starting it. The timeline calls
 * back onTimelineDone to be removed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimelineController : GameElement {

	const string TIMELINE_RESOURCE_NAME = "Timelines";

	List<Timeline> activeTimelines = new List<Timeline>();

	public override void reset()
	{
		for(int i = 0; i < activeTimelines.Count; i++)
		{
			PoolController.Instance.pushElement(activeTimelines[i].gameObject);
		}
		
		activeTimelines.Clear();
	}

	public override void update()
	{

		for(int i = 0; i < activeTimelines.Count; i++)
		{
			Timeline t = activeTimelines[i];
			t.update();
			// A timeline that finishes during its own update removes itself from the list. The
			// index steps back so the next timeline is not skipped.
			if(!activeTimelines.Contains(t)) i--;
		}
	}

    public Timeline play(string timelineName, Transform parent = null)
	{
		GameObject timelineObject = PoolController.Instance.getInstanceByName(TIMELINE_RESOURCE_NAME, timelineName, null, new Vector3(0, 0, 0));
		
		if(parent != null && timelineObject != null)
		{
			timelineObject.transform.parent = parent;
			timelineObject.transform.localPosition = Vector3.zero;
			timelineObject.transform.localScale = Vector3.one;
		}

		if(timelineObject == null)
		{
			return null;
		}

		Timeline t = timelineObject.GetComponent<Timeline>();

		if(t == null)
		{
			return null;
		}

		activeTimelines.Add(t);
		t.attachToTimelineController(this);
		t.play();
		return t;
	}
	public void onTimelineDone(Timeline timeline)
	{
		if(activeTimelines.Contains(timeline))
		{
			activeTimelines.Remove(timeline);

			PoolController.Instance.pushElement(timeline.gameObject);
		}
	}

}
