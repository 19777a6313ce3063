// Stand-in for the Unity player: runs the game on the engine stand-in, one frame at a time, with
// the input of the commands tap, down, move, up, key, type and wait, and shows what is on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Player
{
	Dictionary<AudioSource, int> m_heard = new Dictionary<AudioSource, int>();
	int m_felt;

	public Player(Action<string> output, string prefsFile = null)
	{
		Engine.Reset();
		Engine.logger = output;
		Engine.levelBuilder = Levels.Build;
		Engine.placeholderMaker = Levels.Placeholder;
		PlayerPrefs.file = prefsFile;
		PlayerPrefs.Load();
		Levels.RegisterPrefabs();
		Engine.LoadLevel("intro");
	}

	public void Frame() { if (!Engine.quit) Engine.Frame(); }

	public void Tap(float x, float y) { Down(x, y); Up(x, y); }
	public void Down(float x, float y) { Input.SetPointer(new Vector3(x, y, 0), true); Frame(); }
	public void Move(float x, float y) { Input.SetPointer(new Vector3(x, y, 0), true); Frame(); }
	public void Up(float x, float y) { Input.SetPointer(new Vector3(x, y, 0), false); Frame(); }
	public void Key(KeyCode key) { Input.HoldKey(key); Frame(); }
	public void Type(string text) { Input.Type(text); Frame(); }
	public void Wait(float seconds)
	{
		for (float t = 0; t < seconds - 1e-4f && !Engine.quit; t += Engine.step) Frame();
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one typed command; show prints what is on the screen.</summary>
	public void Command(string line)
	{
		string[] w = line.Split(new[] { ' ' }, 2);
		string[] a = w.Length > 1 ? w[1].Split(' ') : new string[0];
		switch (w[0])
		{
			case "tap": Tap(Num(a[0]), Num(a[1])); break;
			case "down": Down(Num(a[0]), Num(a[1])); break;
			case "move": Move(Num(a[0]), Num(a[1])); break;
			case "up": Up(Num(a[0]), Num(a[1])); break;
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), a[0])); break;
			case "type": Type(w.Length > 1 ? w[1] : ""); break;
			case "wait": Wait(Num(a[0])); break;
			case "show": Engine.logger(Show()); break;
			default: throw new FormatException("unknown command: " + w[0]);
		}
	}

	/// <summary>The level's name and what is on the screen: GUI textures and texts, the colliders
	/// where a tap can hit (their rectangles on the screen), renderers' materials and GUI drawings;
	/// then the music playing, and the effect sounds and vibrations since the last show.</summary>
	public string Show()
	{
		StringBuilder sb = new StringBuilder();
		sb.AppendFormat("level {0}  screen {1}x{2}  time {3:F2}\n", Engine.loadedLevel, Screen.width, Screen.height, Time.time);
		Rect screen = new Rect(0, 0, Screen.width, Screen.height);
		StringBuilder sounds = new StringBuilder();
		foreach (GameObject go in Engine.objects)
		{
			if (!go.activeInHierarchy) continue;
			GUITexture gt = go.GetComponent<GUITexture>();
			if (gt != null && gt.enabled && gt.texture != null)
				sb.AppendFormat("gui  {0} {1} {2}\n", go.name, gt.texture.name, gt.screenRect);
			GUIText tx = go.GetComponent<GUIText>();
			if (tx != null && tx.enabled)
				sb.AppendFormat("text {0} \"{1}\" at {2}\n", go.name, tx.text, tx.pixelOffset);
			Collider c = go.GetComponent<Collider>();
			if (c != null && c.enabled && Camera.main != null)
			{
				Rect r = ScreenRect(c.bounds);
				if (r.x < screen.xMax && r.xMax > 0 && r.y < screen.yMax && r.yMax > 0)
					sb.AppendFormat("tap  {0} {1}\n", go.name, r);
			}
			Renderer rd = go.GetComponent<Renderer>();
			if (rd != null && rd.enabled && rd.material != null)
				sb.AppendFormat("mat  {0} {1}\n", go.name, rd.material.name);
			foreach (AudioSource a in go.GetComponents<AudioSource>())
			{
				if (a.loop && a.isPlaying) sounds.AppendFormat("music {0}\n", a.clip.name);
				int heard;
				m_heard.TryGetValue(a, out heard);
				for (int i = heard; i < a.played.Count && !a.loop; i++) sounds.AppendFormat("sound {0}\n", a.played[i].name);
				m_heard[a] = a.played.Count;
			}
		}
		foreach (GUI.Draw d in GUI.draws)
			sb.AppendFormat("draw {0} {1}\n", d.image != null ? d.image.name : "", d.position);
		if (GUI.lastTextField != null)
			sb.AppendFormat("field \"{0}\"\n", GUI.lastTextField);
		sb.Append(sounds);
		for (; m_felt < Handheld.vibrations; m_felt++) sb.Append("vibrate\n");
		return sb.ToString().TrimEnd('\n');
	}

	static Rect ScreenRect(Bounds b)
	{
		Vector3 lo = Camera.main.WorldToScreenPoint(b.min), hi = Camera.main.WorldToScreenPoint(b.max);
		return new Rect(lo.x, lo.y, hi.x - lo.x, hi.y - lo.y);
	}

	/// <summary>The rectangle that show gives for an object (its first line of the kind tap, gui or
	/// text), as a user would read it off the screen.</summary>
	public Rect Find(string name, string kind = "tap")
	{
		foreach (string line in Show().Split('\n'))
		{
			string[] p = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length < 3 || p[0] != kind || p[1] != name) continue;
			string rect = line.Substring(line.LastIndexOf('(') + 1).TrimEnd(')');
			string[] n = rect.Replace("x", ",").Split(',');
			return new Rect(Num(n[0]), Num(n[1]), Num(n[2]), Num(n[3]));
		}
		throw new InvalidOperationException(name + " is not on the screen:\n" + Show());
	}

	/// <summary>The centre of that rectangle: where to tap.</summary>
	public Vector2 Where(string name, string kind = "tap")
	{
		Rect r = Find(name, kind);
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}
}
