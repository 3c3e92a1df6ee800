/*
 * Runs the logo scene with a four-state label and a two-second sceneTime. It checks that the label
 * shows its last state, that a LeaderboardPublisher exists, and that the main menu loads only
 * after the two seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LogoShowsTheAppTypeThenLoadsTheMainMenu()
	{
		Stage.Reset();
		bool menuBuilt = false;
		Host.RegisterScene((int)Level.Type.MainMenu, () => menuBuilt = true);
		SF2LogoController logo = null;
		Stage.Build(() => {
			Scenes.Constants();
			UIManager ui = Stage.Ui();
			UIIndicator label = Stage.Add<UIIndicator>("Label", ui);
			label.states = new List<Rect> { new Rect(0, 0, 1, 1), new Rect(0, 1, 1, 1), new Rect(0, 2, 1, 1), new Rect(0, 3, 1, 1) };
			logo = Stage.Add<SF2LogoController>();
			logo.uiiLable = label;
			logo.sceneTime = 2;
		});

		Assert.Equal(new Rect(0, 3, 1, 1), logo.uiiLable.uv);
		Assert.NotNull(Object.FindObjectOfType(typeof(LeaderboardPublisher)));
		Host.Run(1);
		Assert.False(menuBuilt);
		// This brings the total to 2.5 s, past sceneTime, while the 1 s before it was not enough.
		Host.Run(1.5f);
		Assert.True(menuBuilt);
		Assert.Equal((int)Level.Type.MainMenu, Application.loadedLevel);
	}
}
