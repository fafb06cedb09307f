/*
 * Part of a plain stand-in for the Unity engine (stubs/UnityEngine), written for this project; not
 * Unity's code. The engine's static services: Debug writes through Host.log; Application.OpenURL
 * prints the address; PlayerPrefs are kept in a plain file, so a second run sees the first one's
 * data; Resources serve what the host registers under a path; Random takes a settable seed;
 * Gizmos record what they were asked to draw; WWW does the real HTTP request.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Host.log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.log("Warning: " + message); }
		public static void LogError(object message) { Host.log("Error: " + message); }
	}

	public enum SystemLanguage { English, Spanish }

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static SystemLanguage systemLanguage = fromCulture(CultureInfo.CurrentUICulture);

		static SystemLanguage fromCulture(CultureInfo culture)
		{
			SystemLanguage language;
			return Enum.TryParse(culture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.English;
		}

		public static void OpenURL(string url)
		{
			Host.log("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class RenderSettings
	{
		public static Color fogColor = Color.gray;
	}

	public static class Random
	{
		static System.Random generator = new System.Random(0);
		static int seedValue;

		public static int seed
		{
			get { return seedValue; }
			set { seedValue = value; generator = new System.Random(value); }
		}

		/// <summary>Both ends can come out.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)(generator.Next(0, 1 << 24) / (double)((1 << 24) - 1));
		}

		/// <summary>The maximum is exclusive.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>The plain file that keeps the values: PLAYERPREFS in the environment, else PlayerPrefs.txt here.</summary>
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static bool loaded;

		internal static void reload()
		{
			loaded = false;
		}

		static Dictionary<string, string> all()
		{
			if (!loaded)
			{
				values = File.Exists(path)
					? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
					: new Dictionary<string, string>();
				loaded = true;
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			int i;
			return all().TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			all()[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void Save()
		{
			File.WriteAllLines(path, all().Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		internal static void reset()
		{
			assets.Clear();
		}

		/// <summary>The host's part: serves an asset under a path; a game object becomes a prefab, out of the scene.</summary>
		public static void register(string path, Object asset)
		{
			if (asset is GameObject) Host.makeAsset((GameObject)asset);
			if (asset.name == "") asset.name = path.Substring(path.LastIndexOf('/') + 1);
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		public static Object[] LoadAll(string path)
		{
			return assets.Where(p => p.Key.StartsWith(path.TrimEnd('/') + "/")).Select(p => p.Value).ToArray();
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		/// <summary>What the gizmos were asked to draw, for the host to print.</summary>
		public static readonly List<string> drawn = new List<string>();

		public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add("line " + from + " " + to + " " + color); }
		public static void DrawSphere(Vector3 center, float radius) { drawn.Add("sphere " + center + " " + radius.ToString(CultureInfo.InvariantCulture) + " " + color); }
		public static void DrawCube(Vector3 center, Vector3 size) { drawn.Add("cube " + center + " " + size + " " + color); }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(CultureInfo.InvariantCulture)); }
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<string> request;

		public WWW(string url, WWWForm form)
		{
			request = post(url, form);
		}

		static async Task<string> post(string url, WWWForm form)
		{
			HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
			response.EnsureSuccessStatusCode();
			return await response.Content.ReadAsStringAsync();
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string data { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }

		public static string EscapeURL(string s, Encoding e)
		{
			return System.Web.HttpUtility.UrlEncode(s, e);
		}
	}
}
