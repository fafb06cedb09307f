/*
 * Shows or hides one of three tutorial prompt objects (slide, tilt, touch), chosen by Type, along
 * with all their children. The parameterless activate only turns on the panel.
 */
using UnityEngine;

public class TutorialGUIController : GUIController {
	public GameObject slide;
	public GameObject tilt;
	public GameObject touch;

	public enum Type {
		SLIDE,
		TILT,
		TOUCH
	}

	public override void activate() {
		panel.gameObject.active = true;
	}

	/// <summary>
	/// Turns on only the chosen prompt; the others keep their state until disable turns them off.
	/// </summary>
	public void activate(Type type) {
		switch (type) {
		case Type.SLIDE:
			slide.SetActiveRecursively(true);
			break;
		case Type.TILT:
			tilt.SetActiveRecursively(true);
			break;
		case Type.TOUCH:
			touch.SetActiveRecursively(true);
			break;
		}
	}

	public void disable(Type type) {
		switch (type) {
		case Type.SLIDE:
			slide.SetActiveRecursively(false);
			break;
		case Type.TILT:
			tilt.SetActiveRecursively(false);
			break;
		case Type.TOUCH:
			touch.SetActiveRecursively(false);
			break;
		}
	}
}
