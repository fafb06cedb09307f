/*
 * Moves the camera each frame to follow the character: z stays at a fixed offset behind it, x
 * eases toward it, and y eases toward a height taken from the tile found under the character by a
 * downward raycast. The tile's type picks a flat height or, for ramps, a height that climbs with
 * the character's distance along the tile. If the ray hits but no tile is found, the last tile
 * seen is used. Field of view blends separately between normalFOV and wideFOV whenever hasWideFOV
 * flips, which Speed toggles. Nothing moves while the game reports the intro is playing.
 */
using UnityEngine;

public class CameraController : GameElement {
	public Vector3 offset;
	public Vector3 position;
	public CharController charController;
	public Vector3 initPos;
	public Vector3 newPos;

	public float xBlendFactor;
	public float yBlendFactor;
	public float increasedYBlend;

	public Camera cam;
	private bool lastFOV;
	public bool hasWideFOV;
	public float wideFOV = 100;
	public float normalFOV = 80;
	public float fovLerpDuration = 0.9f;
	private float currentTime;
	private Tile tile;
	private Tile lastTile;

	private void Awake() {
		// The default offset is 8.5 units above and 9 behind the character. It is copied to
		// initPos so reset can put the camera back there.
		offset = new Vector3(0, 8.5f, -9);
		initPos = offset;
		newPos = new Vector3();
	}

	public override void update() {
		if(!GameController.Instance.isIntro) {
			updateFOV();

			newPos.z = charController.transform.position.z + offset.z;
			// The blend factor is scaled by frame time, so each frame closes
			// xBlendFactor*deltaTime of the remaining gap. For example, factor 5 at 0.02 s closes
			// 10% per frame.
			float newX = Mathf.Lerp(camera.transform.position.x, charController.transform.position.x + offset.x, xBlendFactor * Time.deltaTime);
			// By default the camera keeps its current height. It changes only when a tile rule or
			// a downward drop below applies.
			float newY = camera.transform.position.y;
			if(checkTile()) {
				if(tile != null) {
					if(tile.type == Tile.Type.FLOOR) {
						newY = tile.transform.position.y + offset.y;
					} else if(tile.type == Tile.Type.RAMP1) {
						// A ramp's height rises 0.6 per unit of z. For example, a character 2
						// units behind the tile's origin gives 0.6*(-2+5)=1.8 above floor height.
						newY = tile.transform.position.y + offset.y + 0.6f * (charController.transform.position.z - tile.transform.position.z + 5);
					} else if(tile.type == Tile.Type.RAMP2) {
						// Same slope as RAMP1, raised 6 units more for the second ramp section.
						newY = tile.transform.position.y + offset.y + 0.6f * (charController.transform.position.z - tile.transform.position.z + 5) + 6f;
					}
					lastTile = tile;
				} else if(lastTile != null) {
					newY = lastTile.transform.position.y + offset.y;
				}
			} else if((charController.transform.position.y + offset.y - camera.transform.position.y) < 0) {
				newY = charController.transform.position.y + offset.y;
			}
			newY = Mathf.Lerp(camera.transform.position.y, newY, yBlendFactor * Time.deltaTime);

			newPos.x = newX;
			newPos.y = newY;
			transform.position = newPos;
		}
	}

	private void updateFOV() {
		// Restarts the blend clock whenever hasWideFOV changes.
		if(lastFOV != hasWideFOV) {
			currentTime = 0;
			lastFOV = hasWideFOV;
		}
		// The clock runs for one second. With fovLerpDuration 0.9, the Lerp reaches its end at 0.9
		// s and clamps there.
		if(currentTime < 1) {
			currentTime += Time.deltaTime;
			if(hasWideFOV) {
				if(cam.fov < wideFOV) {
					cam.fov = Mathf.Lerp(normalFOV, wideFOV, currentTime / fovLerpDuration);	
				}
			} else {
				if(cam.fov > normalFOV) {
					cam.fov = Mathf.Lerp(wideFOV, normalFOV, currentTime / fovLerpDuration);
				}
			}
		}

	}

	private bool checkTile() {
		// Bit mask that selects only the Default layer.
		int layer = (1 << LayerMask.NameToLayer("Default"));
		// The ray starts 1 unit above the character and reaches 5 down, so ground up to 4 units
		// below the character's origin counts.
		Vector3 position = charController.transform.position + (Vector3.up * 1);
		Vector3 direction = Vector3.down;
		Ray ray = new Ray(position, direction);
		RaycastHit hitInfo;
		if(Physics.Raycast(ray, out hitInfo, 5, layer)) {
			// The Tile component sits on the collider's grandparent. If the hierarchy is
			// shallower, tile keeps its previous value, but the hit still returns true.
			if(hitInfo.collider.gameObject.transform.parent != null && hitInfo.collider.gameObject.transform.parent.parent != null) {
				tile = hitInfo.collider.gameObject.transform.parent.parent.GetComponent<Tile>();
			}
			return true;
		}
		return false;
	}

	public override void reset() {
		// Returns the camera to the start offset and normal FOV at once, with no blend.
		transform.localPosition = initPos;
		newPos = Vector3.zero;
		hasWideFOV = false;
		cam.fov = normalFOV;
	}

	public void shake() {
	}

	public void performIntro() {
		// Enables the camera controller's animation and plays its Intro clip.
		GameController.Instance.cameraController.animation.enabled = true;
		GameController.Instance.cameraController.animation.Play("Intro");
	}
}
