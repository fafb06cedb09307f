/*
 * The example: the host's part, which Unity plays for the game. It builds the game scene (or, with
 * the argument "editor", the level editor's scene), lets the engine stand-in's frame loop run it,
 * and reads the player's input from standard input, one command a line:
 *   frames N                      run N frames
 *   touch began|moved|ended X Y   the first finger, then one frame
 *   tilt X                        the accelerometer's x from now on
 *   key NAME                      a key pressed (a KeyCode name), then one frame
 *   click OBJECT METHOD [VALUE]   an NGUI button: SendMessage to the named object
 *   show                          the screen: each visible label, the runner's state
 *   gizmos                        what OnDrawGizmos of every active behaviour draws
 * What the game logs is printed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "editor") EditorScene.build();
		else
		{
			// The ranking service the session end posts to: RANKING_URL, else the replacement started here.
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("RANKING_URL")))
				Environment.SetEnvironmentVariable("RANKING_URL", new RankingServer(0, Console.WriteLine).url);
			GameScene.build();
		}
		string line;
		while ((line = Console.ReadLine()) != null) Commands.run(line);
		return 0;
	}
}

public static class Commands
{
	static float number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static void run(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		try
		{
			switch (w[0])
			{
				case "frames":
					Host.frames(int.Parse(w[1]));
					Host.log("frame " + Time.frameCount + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
					break;
				case "touch":
					Input.touch((TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true), number(w[2]), number(w[3]));
					Host.frame();
					break;
				case "tilt":
					Input.acceleration = new Vector3(number(w[1]), 0, 0);
					break;
				case "key":
					Input.pressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					Host.frame();
					break;
				case "click":
					click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
					break;
				case "show":
					show();
					break;
				case "gizmos":
					gizmos();
					break;
				default:
					Host.log("unknown command: " + line);
					break;
			}
		}
		catch (Exception e)
		{
			Host.log("bad command: " + line + " (" + e.Message + ")");
		}
	}

	static void click(string objectName, string method, string value)
	{
		GameObject target = GameObject.Find(objectName);
		if (target == null)
		{
			Host.log("no active object named " + objectName);
			return;
		}
		if (value == null)
		{
			target.SendMessage(method);
			return;
		}
		foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = Host.findMethod(b.GetType(), method, 1);
			if (m == null || m.GetParameters().Length != 1) continue;
			Type type = m.GetParameters()[0].ParameterType;
			object converted = type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			target.SendMessage(method, converted);
			return;
		}
		Host.log("no method " + method + " with one parameter on " + objectName);
	}

	static void show()
	{
		foreach (UILabel label in Host.all<UILabel>())
			if (label.alpha > 0) Host.log(label.name + ": " + label.text);
		if (GameController.Instance == null) return;
		CharController runner = GameController.Instance.charController;
		PlayerController player = GameController.Instance.playerController;
		Host.log("runner " + runner.transform.position + " " + runner.state + ", coins " + player.coins + ", meters " + player.meters);
	}

	static void gizmos()
	{
		Gizmos.drawn.Clear();
		Host.broadcast("OnDrawGizmos");
		foreach (string drawn in Gizmos.drawn) Host.log(drawn);
	}
}
