// The host: does the engine's part for the game's scripts. It loads the menu, then turns each
// typed command into what the player's device would give the engine, and runs frames.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	public TextWriter output = Console.Out;

	public Host(string prefsFile, string user, bool gyro, int seed, string leaderboardFile = null)
	{
		// The device's culture: money shows in dollars.
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Engine.Reset();
		Scenes.Register();
		PlayerPrefs.Load(prefsFile);
		Social.signInName = user;
		SystemInfo.supportsGyroscope = gyro;
		UnityEngine.Random.InitState(seed);
		WWW.services.Clear();
		WWW.services["www.scoreoid.com"] = new LeaderboardService(leaderboardFile).Handle;
		Engine.LoadLevel(0);
	}

	public void Frames(float seconds)
	{
		for (int i = 0, n = Math.Max(1, (int)Math.Round(seconds / Time.frame)); i < n && !Engine.quit; i++) Frame();
	}
	void Frame()
	{
		int level = Engine.loadedLevel;
		Engine.Frame();
		if (Engine.loadedLevel != level) output.WriteLine("== level " + Engine.loadedLevel + " loaded ==");
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

	/// <summary>The camera the player looks through: the menu's main camera, or the shooting camera.</summary>
	public static Camera View() => Camera.main ?? ((GyroCam)UnityEngine.Object.FindObjectOfType(typeof(GyroCam)))?.GetComponent<Camera>();

	/// <summary>Where the named object shows on screen: the first such object in front of the camera.</summary>
	public static Vector3? ScreenPoint(string name)
	{
		Camera cam = View();
		foreach (GameObject go in Engine.Scene().Where(g => g.name == name))
		{
			Collider c = go.GetComponent<Collider>();
			Vector3 p = cam.WorldToScreenPoint(c ? c.bounds.center : go.transform.position);
			if (p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height) return p;
		}
		return null;
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public bool Run(string line)
	{
		int hash = line.IndexOf('#');
		string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return !Engine.quit;
		switch (w[0])
		{
			case "wait": Frames(Number(w[1])); break;
			case "press": Input.Press(string.Join(" ", w.Skip(1)), Time.frame); Frame(); break;
			case "hold": Input.Press(string.Join(" ", w.Skip(1).Take(w.Length - 2)), Number(w[w.Length - 1])); Frames(Number(w[w.Length - 1])); break;
			case "axis": Input.SetAxis(w[1], Number(w[2])); Frame(); break;
			case "click":
				string name = string.Join(" ", w.Skip(1));
				// An active UI button runs the handlers that the scene links to its click.
				Button button = Engine.Scene().FirstOrDefault(g => g.name == name && g.GetComponent<Button>())?.GetComponent<Button>();
				if (button) { button.onClick.Invoke(); Frame(); break; }
				Vector3? at = w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
					? new Vector3(x, Number(w[2]), 0) : ScreenPoint(name);
				if (at == null) { output.WriteLine("nothing named " + name + " on screen"); break; }
				Input.Click(at.Value);
				Frame();
				break;
			case "touch":
				// One PHASE X Y group a finger.
				Input.touches = Enumerable.Range(0, (w.Length - 1) / 3).Select(i => new Touch
				{
					phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[1 + 3 * i], true),
					position = new Vector2(Number(w[2 + 3 * i]), Number(w[3 + 3 * i]))
				}).ToArray();
				Frame();
				break;
			case "app" when w.Length == 2 && (w[1] == "pause" || w[1] == "resume"):
				// The application goes to the background or back: the engine tells the active scripts.
				Tell("OnApplicationPause", w[1] == "pause");
				break;
			case "platform" when w.Length == 2 && w[1] == "GoProEnable":
				// The platform tells the lite edition's menu to offer the full edition.
				Tell(w[1], null);
				Frame();
				break;
			case "platform":
				// The store's results and the lock presets and resets are never sent: no purchase is paid here.
				output.WriteLine("the platform sends only GoProEnable here, not " + string.Join(" ", w.Skip(1)));
				break;
			case "gyro": Input.gyro.attitude = new Quaternion(Number(w[1]), Number(w[2]), Number(w[3]), Number(w[4])); Frame(); break;
			case "aim": Aim(); break;
			case "screen": PrintScreen(); break;
			case "prefs":
				foreach (var p in PlayerPrefs.All) output.WriteLine("pref " + p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				break;
			default: output.WriteLine("unknown command: " + w[0]); break;
		}
		return !Engine.quit;
	}

	/// <summary>Sends a message to every active object, as the engine and the platform do; none needs a receiver.</summary>
	static void Tell(string method, object value)
	{
		foreach (GameObject go in Engine.Scene().ToList()) go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The player turns the shooting camera to the nearest target or bomb in flight.</summary>
	void Aim()
	{
		Transform cam = View()?.transform;
		GameObject target = cam == null ? null : Engine.Scene().Where(g => (g.tag == "Target" || g.tag == "Bomb") && g.layer == 8 && g.GetComponent<Rigidbody>())
			.OrderBy(g => Vector3.Distance(g.transform.position, cam.position)).FirstOrDefault();
		if (target == null) { output.WriteLine("no target in flight"); return; }
		cam.rotation = Quaternion.LookRotation(target.transform.position - cam.position);
	}

	/// <summary>Prints what shows: active UI texts, 3D texts, GUI texts, and the GUI drawn in the last frame.</summary>
	void PrintScreen()
	{
		output.WriteLine("== screen: level " + Engine.loadedLevel + " ==");
		foreach (GameObject go in Engine.Scene())
		{
			Text ui = go.GetComponent<Text>();
			if (ui && ui.enabled && ui.text != "") output.WriteLine("ui " + Path(go.transform) + ": " + ui.text);
			TextMesh mesh = go.GetComponent<TextMesh>();
			Renderer r = go.GetComponent<Renderer>();
			if (mesh && (!r || r.enabled)) output.WriteLine("text " + Path(go.transform) + ": " + mesh.text);
			GUIText gt = go.GetComponent<GUIText>();
			if (gt && gt.color.a > 0 && gt.text != "") output.WriteLine("guitext " + Path(go.transform) + ": " + gt.text);
		}
		foreach (string d in GUI.drawn) output.WriteLine("gui " + d);
	}
}
