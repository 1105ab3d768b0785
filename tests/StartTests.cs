/*
 * Checks that the splash scene switches to the main menu at two seconds, showing zero coins on a
 * fresh save.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void Splash_loads_the_menu_after_two_seconds_and_not_before()
	{
		Assert.StartsWith("== splash", Run.Begin("splash"));
		Assert.StartsWith("== splash", Run.Do("wait 1.96"));
		string menu = Run.Do("wait 0.02");
		Assert.StartsWith("== main", menu);
		Assert.Contains("Text coins: 0", menu);
		Assert.Contains("Button Tournament", menu);
		Run.NoException();
	}
}
