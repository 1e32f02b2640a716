// The start: builds a scene as Unity would load it, then plays it as the typed commands say.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// The second argument picks the weapon HUD passed to the scene builder; without it gun1 is used.
string hud = args.Length > 1 ? args[1] : "gun1";
// Only the exact word assault builds the assault scene; any other first argument, or none, builds
// the free mode.
if (args.Length > 0 && args[0] == "assault") Scenes.Assault(hud); else Scenes.Free(hud);
// Objects are built inactive, so nothing receives Awake or OnEnable until this call.
Scenes.Load();
for (string line; (line = Console.ReadLine()) != null;)
{
	var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0) continue;
	var o = w.Length > 1 ? Scenes.Get(w[1]) : null;
	// Parsed with the invariant culture, so run 1.5 means 1.5 seconds in any locale, which the
	// engine turns into Math.Round(1.5 / 0.02) = 75 frames.
	bool numeric = float.TryParse(w[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
	if (w[0] == "run" && w.Length == 2 && numeric) Engine.Run(number);
	else if (w[0] == "upgrade" && w.Length == 2 && numeric) freeModeScript.UpgradePrisonersSpeed(number);
	else if (w[0] == "pref" && w.Length == 3 && int.TryParse(w[2], out int value)) PlayerPrefs.SetInt(w[1], value);
	else if ((w[0] == "tap" && w.Length == 3 || w[0] == "show" && w.Length == 2) && o == null) Console.WriteLine("no object named " + w[1]);
	else if (w[0] == "tap" && w.Length == 3) o.SendMessage(w[2]);
	else if (w[0] == "show" && w.Length == 2) Console.WriteLine(Show(o));
	else Console.WriteLine("unknown command: " + line);
}

// What the screen shows of an object.
static string Show(GameObject o)
{
	string s = $"{o.name}: {(o.activeInHierarchy ? "active" : "inactive")}, position {o.transform.position}, rotation {o.transform.eulerAngles}";
	if (o.GetComponent<Text>() is Text t) s += $", text \"{t.text}\"";
	// The fill shows up to two decimals, with a dot in any locale.
	if (o.GetComponent<Image>() is Image i) s += FormattableString.Invariant($", fill {i.fillAmount:0.##}");
	foreach (var clip in new[] { "run", "Fire", "Idle" })
		if (o.GetComponent<Animation>() is Animation a && a.IsPlaying(clip)) s += ", playing " + clip;
	return s;
}
