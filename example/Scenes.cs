/*
 * Free and Assault each begin with Clear, which resets the engine, its preferences and both
 * registries. They then create every object through Make, which records it by name in built and,
 * unless it is made inactive on purpose, queues it in toLoad for Load. Path builds a route as
 * waypoint children under a PathManager. Hud attaches one weapon script and fills its fields by
 * reflection. Each builder returns its main script, so a caller can change fields before Load, as
 * the tests do.
 */
using System.Collections.Generic;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene files would hold, built in code: each object is made inactive and its fields
/// are set, then Load activates them together, as Unity loads a scene.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Maps a name to the object Make created under it since the last Clear; a repeated name keeps
	/// the later object, so in the assault scene ReduceHealth gives the second of the two paths of
	/// that name.
	/// </summary>
	static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
	static readonly List<GameObject> toLoad = new List<GameObject>();

	/// <summary>A built object by name, active or not, else an active one such as a spawned prisoner.</summary>
	public static GameObject Get(string name) => built.TryGetValue(name, out var o) ? o : GameObject.Find(name);

	public static void Load() => Engine.Load(toLoad.ToArray());

	/// <summary>The free mode: prisoners run from 5 spawn points along 5 paths to the gate.</summary>
	public static freeModeScript Free(string hud = "gun1")
	{
		// Clear destroys the previous scene and also empties PlayerPrefs, so preferences have to
		// be set after the scene is built.
		Clear();
		var gate = Make("Gate", new Vector3(0, 0, 8));
		gate.AddComponent<destroyPrisoner>();
		// A trigger with the default radius 0.5; with a prisoner's radius of 0.25 they touch
		// within 0.75 units, so OnTriggerEnter reaches destroyPrisoner as a prisoner nears its
		// last waypoint, which lies on the gate.
		gate.AddComponent<Collider>().isTrigger = true;

		// The prefab is inactive and never queued, so it runs nothing itself; Instantiate
		// activates its copies.
		var prisoner = Make("Prisoner", active: false);
		prisoner.AddComponent<splineMove>();
		prisoner.AddComponent<Animation>().AddClip("run");
		prisoner.AddComponent<DamageManager>();
		prisoner.AddComponent<Collider>().radius = 0.25f;

		var free = Make("FreeMode");
		var fm = free.AddComponent<freeModeScript>();
		fm.prefebs = new[] { prisoner };
		fm.spawnPopints = new GameObject[5];
		fm.paths = new PathManager[5];
		for (int i = 0; i < 5; i++)
		{
			fm.spawnPopints[i] = Make("Spawn" + (i + 1), new Vector3(i, 0, 0));
			// Each path runs straight ahead from its spawn point, then sideways to the gate: Path3
			// goes (2,0,0), (2,0,8), (0,0,8).
			fm.paths[i] = Path("Path" + (i + 1), new Vector3(i, 0, 0), new Vector3(i, 0, 8), gate.transform.position);
		}
		fm.chnaces = new[] { Make("Chance1"), Make("Chance2"), Make("Chance3") };
		fm.killedUi = Make("KilledUI");
		fm.escapedUI = Make("EscapedUI");
		fm.EscapedCount = Make("EscapedCount");
		fm.countText = Make("CountText").AddComponent<Text>();
		fm.KilledCount = Make("KilledCount").AddComponent<Text>();
		fm.ObjectiveAchievd = Make("ObjectiveAchieved");
		fm.Player = Make("Player");
		fm.PrisonDestroySound = Make("PrisonDestroySound");
		fm.PrisonDestroySound.AddComponent<AudioSource>();

		// Made inactive at the centre of the 800 by 600 stub screen; its children below are
		// queued, but Engine.Load wakes only objects whose parents are active, so they stay asleep
		// until FailClick activates the panel.
		var fail = Make("LevelFail", new Vector3(400, 300, 0), active: false);
		fail.AddComponent<fromdown>();
		fm.GameFailText = Make("GameFailText", parent: fail).AddComponent<Text>();
		fm.watchVideoEasyMode = Make("WatchVideoEasy", parent: fail);
		fm.watchVideoHardMode = Make("WatchVideoHard", parent: fail);
		fm.levelFailScript = free.AddComponent<FailScript>();
		fm.levelFailScript.failPanel = fail;
		Make("Objective", new Vector3(400, 300, 0)).AddComponent<fromright>();
		Hud(hud, false);
		return fm;
	}

	/// <summary>The assault mode: an enemy fires pooled bullets along paths at the player; a walker walks its path.</summary>
	public static followtest Assault(string hud = "gun1")
	{
		Clear();
		var player = Make("Player", new Vector3(0, 1, 0));
		var enemy = Make("Enemy", new Vector3(0, 1, 20));
		enemy.AddComponent<Animation>().AddClip("Fire");
		var gun = Make("EnemyGun", new Vector3(0, 1, 19)).AddComponent<followtest>();
		gun.parentObject = enemy;
		gun.playerobj = player;
		gun.target = player.transform;
		gun.origin = Make("Muzzle", new Vector3(0, 1, 19)).transform;
		gun.bullets = new GameObject[3];
		gun.lines = new TrailRenderer[3];
		for (int i = 0; i < 3; i++)
		{
			var bullet = gun.bullets[i] = Make("Bullet" + (i + 1));
			// At speed 60 and 0.02 s frames a bullet covers 1.2 units a frame, so the 19 units
			// from the muzzle to the player take 16 frames.
			bullet.AddComponent<splineMove>().speed = 60;
			var body = Make("Bullet" + (i + 1) + "Body", parent: bullet);
			gun.lines[i] = Make("Bullet" + (i + 1) + "Trail", parent: body).AddComponent<TrailRenderer>();
		}
		var muzzle = gun.origin.position;
		gun.paths = new[] { Path("ReduceHealth", muzzle, player.transform.position), Path("ReduceHealth", muzzle, new Vector3(0, 1.5f, 0)), Path("Miss", muzzle, new Vector3(3, 1, 0)) };
		gun.healthbar = Make("Health").AddComponent<Image>();

		var fail = Make("LevelFail", new Vector3(400, 300, 0), active: false);
		fail.AddComponent<fromup>();
		var allKilled = Make("AllKilledScript").AddComponent<AllKilledScript>();
		allKilled.levelFailScript = allKilled.gameObject.AddComponent<FailScript>();
		allKilled.levelFailScript.failPanel = fail;
		Make("Mission", new Vector3(400, 300, 0)).AddComponent<fromleft>();

		var walker = Make("Walker");
		walker.AddComponent<Animation>().AddClip("Idle");
		var walk = walker.AddComponent<splineMove>();
		walk.speed = 1;
		var look = walker.AddComponent<lookAtScriptSplineMove>();
		look.lookAt = true;
		look.player = player.transform;
		look.dummyTarget = Make("DummyTarget").transform;
		var points = new[] { new Vector3(10, 1, 10), new Vector3(10, 1, 14), new Vector3(14, 1, 14) };
		// One marker per waypoint, one unit further along z, created under DummyTarget in waypoint
		// order, so a marker's child index matches the walker's waypoint index.
		for (int i = 0; i < points.Length; i++) Make("BesideWaypoint" + (i + 1), points[i] + new Vector3(0, 0, 1), look.dummyTarget.gameObject);
		// SetPath puts the walker on the first waypoint at once, since moveToPath is false, but
		// the walker moves only after Load, once its Update is live.
		walk.SetPath(Path("WalkerPath", points));
		Hud(hud, true);
		return gun;
	}

	/// <summary>A weapon HUD, gun1, gun3, gun3bullets or gun2button, with an object for each that the script names.</summary>
	static void Hud(string word, bool gun2)
	{
		var hud = Make("HUD");
		Component script = word == "gun3" ? hud.AddComponent<gun3>() : word == "gun3bullets" ? hud.AddComponent<gun3bullets>()
			: word == "gun2button" ? hud.AddComponent<gun2button>() : (Component)hud.AddComponent<gun1>();
		var rounds = new GameObject[word == "gun3" ? 10 : word == "gun3bullets" ? 3 : 5];
		for (int i = 0; i < rounds.Length; i++) rounds[i] = Make("Round" + (i + 1), active: false);
		// Every public GameObject field gets a fresh object named after the field, and every
		// GameObject[] field gets this same rounds array; fields of other types stay unset.
		foreach (var field in script.GetType().GetFields())
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, Make(field.Name));
			else if (field.FieldType == typeof(GameObject[])) field.SetValue(script, rounds);
		if (script is gun2button select)
		{
			select.Gun2 = gun2;
			select.totalbullets = gun2 ? 3 : 5;
		}
	}

	static void Clear()
	{
		Engine.Reset();
		built.Clear();
		toLoad.Clear();
	}

	static GameObject Make(string name, Vector3 position = default, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		// A new GameObject starts active; switching it off before components are added holds back
		// their Awake and OnEnable until Load.
		o.SetActive(false);
		o.transform.position = position;
		o.transform.SetParent(parent?.transform);
		built[name] = o;
		if (active) toLoad.Add(o);
		return o;
	}

	/// <summary>A path whose children are its waypoints.</summary>
	static PathManager Path(string name, params Vector3[] points)
	{
		var path = Make(name);
		for (int i = 0; i < points.Length; i++) Make(name + "Waypoint" + (i + 1), points[i], path);
		return path.AddComponent<PathManager>();
	}
}
