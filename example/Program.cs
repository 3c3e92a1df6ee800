/*
 * Runs the Lagoon level from the command line. It sets the host's prefs path and screen size,
 * reports whether a save was found, registers and loads the Lagoon scene, then advances the game
 * in slices of at most ten seconds. A state line is printed after every slice but the last, and
 * once more after quitting. The run length is the first argument in invariant-culture seconds, or
 * 60 without one.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// the start: does the engine's part for the Lagoon level and lets the game's own classes run it
static class Program
{
	static void Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 60;
		Host.prefsFile = Path.Combine(AppContext.BaseDirectory, "prefs.txt");
		Host.screenWidth = 480;
		Host.screenHeight = 320;
		Console.WriteLine(Level.current.param == Level.Param.Resume
			? "Save found in " + Host.prefsFile + ": resuming " + Level.current.resumeLevel
			: "No save in " + Host.prefsFile + ": a new game, start " + Level.current.param);

		Scenes.Register();
		Host.LoadScene(Scenes.LagoonScene);
		Console.WriteLine("Level " + Level.current.type + " loaded");
		for(float t = 0; t < seconds; t += 10)
		{
			// Math.Min trims the last slice: a run of 25 seconds goes as 10, 10 and 5, and the
			// check below prints after the first two only.
			Host.Run(Math.Min(10, seconds - t));
			if(t + 10 < seconds) Console.WriteLine(State());
		}
		Application.Quit();
		Console.WriteLine(State());
	}

	// the diver, the fish, the task and the catch as the game holds them now
	static string State()
	{
		Player diver = Player.current;
		Fish[] fish = Population.current.fishes.Where(f => f != null).ToArray();
		// Max(1, ...) keeps the average from dividing by zero when no fish are alive, so the
		// centre then reads as the origin.
		Vector3 c = fish.Aggregate(Vector3.zero, (s, f) => s + f.position) / Math.Max(1, fish.Length);
		// The cast relies on a Task being in the scene; Lagoon puts one on its Scenario object.
		Task task = (Task)UnityEngine.Object.FindObjectOfType(typeof(Task));
		string purpose = !task.hasTask ? "none" : string.Join(", ", task.purpose.Keys.Select(k =>
			Localization.current.Translate(k.ToString()) + " " + task.progress[k] + "/" + task.purpose[k]))
			+ ", " + task.timeLimit + " s" + (task.pauseTask ? " (paused)" : "");
		return string.Format(CultureInfo.InvariantCulture,
			"[{0:0} s] diver at ({1:0},{2:0},{3:0}) air {4:0.0}, health {5:0}, lives {6}; fish alive {7} around ({8:0},{9:0},{10:0}); task {11}: {12}; catch {13} fish, {14} kg",
			Time.time, diver.position.x, diver.position.y, diver.position.z, diver.airValue, diver.healthValue, diver.livesValue, fish.Length, c.x, c.y, c.z,
			task.taskIndexValue, purpose, Statistic.current.count, Statistic.current.weight);
	}
}
