/*
 * Each frame stretches the cylinder between cube1 and cube2. It places the cylinder at their
 * midpoint, aims it at cube2 and tips it 90 degrees so its long axis runs along the line between
 * them.
 */
using UnityEngine;

public class UberController : MonoBehaviour {
	public GameObject cube1;
	public GameObject cube2;
	public GameObject cylinder;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 diff = cube2.transform.position - cube1.transform.position;
		
		float dist = diff.magnitude;
		Vector3 centerTarget = cube1.transform.position + (diff.normalized * dist * 0.5f);
		
		cylinder.transform.position = centerTarget;
		cylinder.transform.LookAt(cube2.transform);
		
		cylinder.transform.localEulerAngles += new Vector3(90, 0, 0);
		// Half the distance fills the gap when the mesh is two units tall, as Unity's built-in
		// cylinder is.
		cylinder.transform.localScale = new Vector3(1, dist * 0.5f, 1);
	}
}
