using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: builds testLevel on the stand-in for Unity's engine, then runs frames from typed
/// commands and prints the player and the objects that appear and leave.
/// </summary>
static class Program {
	static void Main() {
		testLevel.Open();
		Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) {
			if (line.StartsWith("type ")) {
				EventSystem.current.currentSelectedGameObject?.GetComponent<InputField>()?.text = line.Substring(5).Replace("\\n", "\n").Replace("\\t", "\t");
			} else if (line.StartsWith("click ")) {
				universalFunctions.universalObjectSearch(line.Substring(6))?.SendMessage("OnMouseDown");
			} else {
				string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				int frames = words.Length > 0 && int.TryParse(words[^1], out int count) ? count : 1;
				string[] keys = words.Where(word => !int.TryParse(word, out _)).ToArray();
				for (int i = 0; i < frames && !Host.quit; i++) {
					Host.Frame(keys);
				}
			}
			shown = Print(shown);
		}
	}

	/// <summary>
	/// The status line, then a line for each object that appeared or left since the last print; an
	/// input field is printed again when its text changes.
	/// </summary>
	static Dictionary<GameObject, string> Print(Dictionary<GameObject, string> shown) {
		GameObject player = universalFunctions.universalObjectSearch("player");
		playerControl control = player?.GetComponent<playerControl>();
		Console.WriteLine($"{Host.scene} frame {Host.frame} " + (control == null ? "no player" : $"player {player.transform.position} facing {control.facing} health {control.health} speed {control.speed} hasKey {control.hasKey} hacking {control.hacking}" + (player.GetComponent<LineRenderer>() is { enabled: true } line ? $" beam {line.GetPosition(0)} {line.GetPosition(1)}" : "")));
		Dictionary<GameObject, string> now = ((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))).ToDictionary(g => g, g => g.GetComponent<InputField>()?.text);
		foreach (var (g, text) in now.Where(entry => !shown.TryGetValue(entry.Key, out string was) || was != entry.Value)) {
			Console.WriteLine($"+ {g.name} {g.transform.position.x:0.00} {g.transform.position.y:0.00}" + (text == null ? "" : " " + text.Replace("\n", "\\n").Replace("\t", "\\t")));
		}
		foreach (GameObject g in shown.Keys.Where(g => !now.ContainsKey(g))) {
			Console.WriteLine("- " + g.name);
		}
		return now;
	}
}
