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
    static readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
    static readonly List<GameObject> toLoad = new List<GameObject>();

    /// <summary>A built object by name, active or not, else an active one such as a spawned prisoner.</summary>
    public static GameObject Get(string name) => built.TryGetValue(name, out var o) ? o : GameObject.Find(name);

    public static void Load() => Engine.Load(toLoad.ToArray());

    /// <summary>The free mode: prisoners run from 5 spawn points along 5 paths to the gate.</summary>
    public static freeModeScript Free()
    {
        Clear();
        var gate = Make("Gate", new Vector3(0, 0, 8));
        gate.AddComponent<destroyPrisoner>();
        gate.AddComponent<Collider>().isTrigger = true;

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

        var fail = Make("LevelFail", new Vector3(400, 300, 0), active: false);
        fail.AddComponent<fromdown>();
        fm.GameFailText = Make("GameFailText", parent: fail).AddComponent<Text>();
        fm.watchVideoEasyMode = Make("WatchVideoEasy", parent: fail);
        fm.watchVideoHardMode = Make("WatchVideoHard", parent: fail);
        fm.levelFailScript = free.AddComponent<FailScript>();
        fm.levelFailScript.failPanel = fail;
        return fm;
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
        for (int i = 0; i < points.Length; i++) Make(name + " Waypoint" + (i + 1), points[i], path);
        return path.AddComponent<PathManager>();
    }
}
