// The ENDING scene: the ending text, the thanks and the window back to Home.
using Xunit;

public class EndingTests
{
	[Fact]
	public void ThanksFiveSecondsAfterTheScrollThenTheWindowThenHome()
	{
		// Nothing is shown before the 20 s mark, and nothing through 24.9 s. The thanks appear
		// after a total of 25.1 s, and the window follows 3.6 s later.
		string screen = Play.Run("ENDING", "wait 20\nwait 4.9\nwait 0.2\nwait 3.3\nwait 0.3\nclick HomeButton\n", lang: "en_US.UTF-8");
		// Entering ENDING hides the ad banner.
		Assert.StartsWith("scene ENDING\n> wait 20\nad banner hidden\nshow Ending\nEndText: \"At last", screen);
		Assert.EndsWith("> wait 4.9\n> wait 0.2\nshow GladText\nGladText: \"Thank you for playing!\"\n> wait 3.3\n> wait 0.3\nshow Window\n"
			+ "> click HomeButton\nscene Home\n", screen);
	}

	[Fact]
	public void ATouchShowsTheWindowOnlyOnceTheThanksShow()
	{
		// A touch before the thanks opens no window; the first touch after them does.
		string screen = Play.Run("ENDING", "down 320 480\nup\nwait 25.1\ndown 320 480\n");
		Assert.DoesNotContain("At last", screen);
		Assert.EndsWith("show GladText\nGladText: \"Thank you for playing!\"\n> down 320 480\nshow Window\n", screen);
	}
}
