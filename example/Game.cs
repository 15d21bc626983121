// The start, doing Unity's part: builds the scenes from the scripts and plays a typed line a frame.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	public static GameObject player, end;
	public static GameObject[] enemies;

	public static void Load(string level)
	{
		Engine.Clear();
		Application.levelToLoad = null;
		player = level == "Test2" ? Make("Cow_boy") : null;
		if (player == null)
		{
			Make("Menu").AddComponent<Menu>();
			return;
		}
		Make("Global").AddComponent<Global>();
		player.AddComponent<CharacterController>();
		var move = player.AddComponent<MoveCharacter>();
		move.speed = 2;
		move.speedRun = 4;
		move.speedRotate = 90;
		move.gravity = 9.8f;
		move.anim = player.AddComponent<Animation>();
		Make("Perso1", 0, player);
		Make("Hand", 0.5f, player, 0.2f).AddComponent<Ennemi_damage>();
		// Cible sits at local (0, 2, -4), two up and four behind the player.
		Make("Cible", -4, player).transform.localPosition.y = 2;
		Make("Camera").AddComponent<CameraMovement>();
		// The skeletons wait on the player's line at z 5, 9 and 13, and the end zone's trigger at
		// z 20 has radius 1.
		enemies = new[] { Enemy(5), Enemy(9), Enemy(13) };
		end = Make("End", 20, null, 1);
		end.AddComponent<EndLevel>();
		end.AddComponent<Renderer>();
		end.AddComponent<test>();
		Make("Score").AddComponent<Text>().gameObject.AddComponent<Gui_Score>();
	}

	/// <summary>
	/// Only a positive trigger adds a Collider, made a trigger with that radius.
	/// </summary>
	static GameObject Make(string name, float z = 0, GameObject parent = null, float trigger = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new(0, 0, z);
		if (trigger > 0)
		{
			var c = g.AddComponent<Collider>();
			c.radius = trigger;
			c.isTrigger = true;
		}
		return g;
	}

	static GameObject Enemy(float z)
	{
		var e = Make("Skeleton", z);
		e.tag = "Ennemy";
		e.AddComponent<CharacterController>();
		e.AddComponent<AI>().speed = 1;
		Make("skeleton", 0, e).AddComponent<Animation>();
		Make("R_Hand", 0.4f, e, 0.2f);
		Make("origins", 0.8f, e);
		return e;
	}

	// plays a frame of 0.1 s holding the line's words, and says what the game shows
	public static string Frame(string line)
	{
		// Unknown words become null and OfType drops them. So "shift up" holds LeftShift and
		// UpArrow, and an empty line holds no key. A "click" must be followed by its x and y.
		var words = line.Split(' ');
		Input.keys = words.Select(w => w switch { "up" => KeyCode.UpArrow, "down" => KeyCode.DownArrow, "left" => KeyCode.LeftArrow,
			"right" => KeyCode.RightArrow, "shift" => KeyCode.LeftShift, "space" => KeyCode.Space, _ => (KeyCode?)null }).OfType<KeyCode>().ToHashSet();
		int i = Array.IndexOf(words, "click");
		GUI.click = i < 0 ? null : new Vector3(float.Parse(words[i + 1]), float.Parse(words[i + 2]), 0);
		Engine.Frame(0.1f);
		// An enemy removed from GameObject.all reads "gone", and one whose AI component is
		// disabled adds " dead".
		return player == null ? "menu " + GUI.drawn : $"{Gui_Score.newtext.text} | Cow_boy {player.transform.position} | Skeletons"
			+ string.Concat(enemies.Select(e => " " + (!GameObject.all.Contains(e) ? "gone" : e.transform.position + (e.transform.GetComponent<AI>().enabled ? "" : " dead"))))
			+ $" | objectives {Global.currentObjectives} | marker {(end.transform.GetComponent<Renderer>().enabled ? "shown" : "hidden")}";
	}

	static void Main()
	{
		Load("Menu");
		// A frame that requests "Test2" makes the next line load the play scene before it is
		// played. Any other requested level, or the end of input, ends the loop.
		for (string line; Application.levelToLoad is null or "Test2" && (line = Console.ReadLine()) != null;)
		{
			if (Application.levelToLoad == "Test2")
			{
				Load("Test2");
			}
			Console.WriteLine(Frame(line));
		}
	}
}
