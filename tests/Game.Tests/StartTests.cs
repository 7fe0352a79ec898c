using Xunit;

/// <summary>
/// The start, from the host's scene build: MasterObject initializes, the anonymous login goes
/// through against the backend stand-in, and the touch leads to the main screen.
/// </summary>
[Collection("Engine")]
public class StartTests
{
	[Fact]
	public void TheStartLogsInAndTheTouchOpensTheMainScreen()
	{
		using (new GameRun(false))
		{
			GameRun.Wait(() => MasterObject.initialized);
			Assert.False(Host.Scenes.Touch());   // the button shows only after the splash screen
			GameRun.Wait(() => EVTALIALogin.loggedIn);
			GameRun.Wait(Host.Scenes.Touch);
			GameRun.Wait(() => GameRun.Shows(GUIMainScreen.instance) && !GameRun.Shows(GUILoadingScreen.instance));
			Assert.Null(Preloader.instance);
			Assert.True(GUIBackground.instance.gameObject.activeSelf);
		}
	}
}
