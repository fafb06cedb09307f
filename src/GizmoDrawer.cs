using UnityEngine;

public class GizmoDrawer
{
	// Draws a circle in the horizontal (x-z) plane around center as segments straight lines.
	public static void drawCircle(Vector3 center, float radius, int segments)
	{
		float step = 2f * Mathf.PI / segments;
		Vector3 previous = center + Vector3.right * radius;
		for (int i = 1; i <= segments; i++)
		{
			float angle = step * (i % segments);	// the last line ends exactly where the first began
			Vector3 next = center + Vector3.right * (Mathf.Cos(angle) * radius) + Vector3.forward * (Mathf.Sin(angle) * radius);
			Gizmos.DrawLine(previous, next);
			previous = next;
		}
	}
}
