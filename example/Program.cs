// The start: plays Unity's part for the scripts in src/. Load() registers what the project's assets
// would hold (the prefabs and levels), Main plays frames read from standard input (see README.md).
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's prefabs and levels in code, then plays frames read from standard input. Load
/// keeps three prefab objects in Resources.prefabs without adding them to Engine.live, so they run
/// no scripts until they are cloned. It also registers two level builders and loads Title at once.
/// LoadLevel calls a builder only after emptying Engine.live, so each builder must Engine.Add what
/// it makes. Main steps the engine by 0.05 s for each requested frame and, after each step, prints
/// the clock and the root objects through Show.
/// </summary>
public static class Game {
	static GameObject Body(string name, string tag, float radius){
		GameObject g = new GameObject(name) { tag = tag };
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<CircleCollider2D>().radius = radius;
		return g;
	}
	public static void Load(){
		GameObject arm = Body("Enemy_Arm", "Enemy", .5f);
		EnemyScript enemy = arm.AddComponent<EnemyScript>();
		enemy.FireDelay = 2;
		enemy.Health = 3;
		arm.AddComponent<ChasePlayerRandomlyScript>().speed = 1;
		// The health label is a child, so clones carry their own copy and Show finds it through
		// GetComponentInChildren, while the printout leaves it out as a non-root object.
		new GameObject("Health").AddComponent<TextMesh>().transform.parent = arm.transform;
		Resources.prefabs["Enemy_Arm"] = arm;
		GameObject shot = Body("ProjectileMover", "Projectile", .1f);
		shot.AddComponent<ProjectileScript>().projectileSpeed = 10;
		shot.AddComponent<DestroyTemporaryObject>();
		Resources.prefabs["ProjectileMover"] = shot;
		GameObject crack = new GameObject("Crack");
		crack.AddComponent<Animation>().clip = "Crack";
		crack.AddComponent<SlowAnimationScript>();
		crack.AddComponent<DestroyTemporaryObject>();
		Resources.prefabs["Crack"] = crack;
		Application.levels["Title"] = () => {
			GameObject title = new GameObject("Title");
			title.AddComponent<GUIText>().material.color = new Color(.4f, .4f, .4f);
			title.AddComponent<TextGlowScript>();
			// A click counts within radius 2 of the title's position, which is the origin, so a
			// click at (0,0) reaches it.
			title.AddComponent<CircleCollider2D>().radius = 2;
			title.AddComponent<ClickToStart>();
			Engine.Add(title);
		};
		Application.levels["ProtoLevel1"] = () => {
			GameObject player = Body("Player", "Player", .2f);
			player.AddComponent<PlayerScript>().HitTorque = 30;
			GameObject level = new GameObject("Level");
			level.transform.position = new Vector3(0, 3, 0);
			LevelScript rules = level.AddComponent<LevelScript>();
			rules.spawnDelay = 2;
			rules.enemiesBeforeBoss = 3;
			GameObject wall = new GameObject("Wall") { tag = "Wall" };
			wall.transform.position = new Vector3(5, 0, 0);
			wall.AddComponent<CircleCollider2D>().radius = 1;
			wall.AddComponent<BounceLeft>();
			foreach (GameObject g in new[]{player, level, wall}) Engine.Add(g);
		};
		Application.LoadLevel("Title");
	}

	static void Main(){
		Load();
		for (string line; Application.isPlaying && (line = Console.ReadLine()) != null;){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames;
			// A leading number is a frame count: "3 W D" holds W and D for three frames, while
			// "click 1 2" or an empty line plays a single frame.
			if (words.Length > 0 && int.TryParse(words[0], out frames)) words = words[1..];
			else frames = 1;
			for (int i = 0; i < frames && Application.isPlaying; i++){
				// Keys are rebuilt every frame, so a line's keys stay held through all its frames
				// and are released when the next line is read; words that are not KeyCode names
				// are skipped.
				Input.held.Clear();
				if (words.FirstOrDefault() == "click") Engine.Click(new Vector2(float.Parse(words[1]), float.Parse(words[2])));
				else foreach (string word in words) if (Enum.TryParse(word, out KeyCode key)) Input.held.Add(key);
				Engine.Step(.05f);
				Console.WriteLine($"{Time.time:0.00}"+string.Concat(Engine.live.Where(g => g.transform.parent == null).Select(Show)));
			}
		}
	}
	static string Show(GameObject g){
		Vector3 p = g.transform.position;
		TextMesh health = g.GetComponentInChildren<TextMesh>();
		GUIText text = g.GetComponent<GUIText>();
		return $" | {g.name} ({p.x:0.00},{p.y:0.00}) {g.transform.rotation.angle:0}°"
			+(health != null ? " health "+health.text : text != null ? $" colour {text.material.color.r:0.00}" : "");
	}
}
