/*
 * Starts at 854 by 480 and checks that Splash drops quality to level 0 and loads Home within 3.5
 * s.
 */
using UnityEngine;
using Xunit;

public class SplashTests : Game
{
	[Fact]
	public void SplashHandsOverToHomeAndLowersQualityOnANarrowScreen()
	{
		Start(854, 480);
		Run("wait 2");
		Assert.Equal("Splash", Application.loadedLevelName);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Run("wait 1.5");
		Assert.Contains("level 1 Home", output);
	}
}
