/*
 * Plays whole matches through Run, whose Do sends Shell commands and returns the screen, and
 * checks the printed texts, saved values and ball velocities. Engine and PlayerPrefs state is
 * static and shared, and xUnit runs one class's tests one after another, so each test begins with
 * Run.Begin. CupMatch opens a Super Eight match, PlayUntilResult bowls until the result popup
 * shows, and Balls counts clones in play.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MatchTests
{
	/// <summary>A Super Eight match of AUS against IND, started from the menu.</summary>
	static string CupMatch()
	{
		Run.Begin("main");
		Run.Team("AUS", 1);
		return Run.Do("click Tournament", "click SuperEight", "click IND");
	}

	static int Balls()
	{
		// The prefab named ball is out of the scene, so only clones count.
		return Engine.sceneObjects.Count(o => o.name == "ball(Clone)");
	}

	/// <summary>Each ball in turn meets the named object, until the result popup shows.</summary>
	static string PlayUntilResult(string target)
	{
		// Twenty overs are 120 balls, so a cap of 130 lets a match that ends on overs finish; each
		// pass waits 4 seconds for the next ball, then sends it at the target.
		string screen = Run.Do("wait 2");
		for (int ball = 0; ball < 130 && !screen.Contains("Text result:"); ball++)
			screen = Run.Do("wait 4", "ball " + target);
		return screen;
	}

	[Fact]
	public void Cup_match_shows_the_target_then_bowls_and_scores_runs_and_wickets()
	{
		string start = CupMatch();
		// Captures the target's runs and wickets from the opponent text.
		Match target = Regex.Match(start, @"Text opponent: IND :(\d+) / (\d+)\n");
		Assert.InRange(int.Parse(target.Groups[1].Value), 40, 199);
		Assert.InRange(int.Parse(target.Groups[2].Value), 1, 9);
		Assert.Contains("Image opponent_flag: IND", start);
		Assert.Contains("Image player_flag: AUS", start);
		// The start popup shows at 1.9 seconds and is gone by 2.0.
		Assert.Contains("Image StartPopup", Run.Do("wait 1.9"));
		Assert.DoesNotContain("StartPopup", Run.Do("wait 0.1"));

		string first = Run.Do("wait 4");
		Assert.Contains("Text over: OVER :0.1", first);
		Assert.Contains("Text announce: FIRST OVER: MEDIUM PACE!", first);
		// Before Hit the ball does not meet the batter; after the swing it does.
		Assert.StartsWith("no collision", Run.Do("ball Player"));
		string swing = Run.Do("click Hit");
		Assert.Matches("Animator batterAUS\\(Clone\\): (hit|six|take)\n", swing);
		Assert.DoesNotContain("no collision", Run.Do("ball Player"));
		string four = Run.Do("ball 4");
		Assert.Contains("Animator batterAUS(Clone): idle", Run.Do("wait 1.86", "click Hit"));
		Assert.Contains("Animator batterAUS(Clone): wait", Run.Do("wait 0.1"));
		Assert.Contains("Text score: AUS : 4 / 0", four);
		Assert.Contains("Text show: FOUR!", four);
		Assert.Contains("log: sound shore", four);

		string bowled = Run.Do("wait 4", "ball stump");
		Assert.Contains("Text score: AUS : 4 / 1", bowled);
		Assert.Contains("Text announce: OUT BOWLED!", bowled);
		Assert.Contains("log: sound stump_sound", bowled);
		Assert.Contains("Text announce: NEW BATSMAN!", Run.Do("wait 0.5"));
		// The stump is gone after the bowled ball and back within another 0.6 seconds.
		Assert.Null(GameObject.FindGameObjectWithTag("stump"));
		Run.Do("wait 0.6");
		Assert.NotNull(GameObject.FindGameObjectWithTag("stump"));
		Assert.Contains("Text over: OVER :1.0", Run.Do("wait 16"));
		Run.NoException();
	}

	[Fact]
	public void Cup_match_won_advances_the_stage_once_and_pays_the_runs()
	{
		CupMatch();
		string won = PlayUntilResult("6");
		Assert.Contains("Text result: CONGRATULATIONS YOU WON THE MATCH!", won);
		Assert.DoesNotContain("Button Retry", won);
		// The controller's score is read so the paid coins can be checked against it.
		int runs = main.instance.vscore;
		Assert.Contains("Text earned: " + runs, Run.Do("wait 8"));
		Assert.Equal((1, runs), (PlayerPrefs.GetInt("team"), PlayerPrefs.GetInt("coins")));
		Assert.StartsWith("== main", Run.Do("click Home"));
		Run.NoException();
	}

	[Fact]
	public void Cup_match_is_lost_at_ten_wickets_and_Retry_plays_it_again()
	{
		CupMatch();
		string lost = PlayUntilResult("stump");
		Assert.Contains("Text score: AUS : 0 / 10", lost);
		Assert.Contains("Text result: OOPS! YOU LOOSE THE MATCH!", lost);
		Assert.Equal((0, 0), (PlayerPrefs.GetInt("team"), PlayerPrefs.GetInt("coins")));
		string again = Run.Do("click Retry", "wait 2.1");
		Assert.Contains("Text score: AUS : 0 / 0", again);
		Assert.DoesNotContain("Text result", again);
		Run.NoException();
	}

	[Fact]
	public void Cup_match_is_lost_after_twenty_overs_with_the_runs_not_above_the_target()
	{
		CupMatch();
		string lost = PlayUntilResult("Player");
		Assert.Contains("Text over: OVER :20.1", lost);
		Assert.Contains("Text result: OOPS! YOU LOOSE THE MATCH!", lost);
		Assert.Contains("Button Retry", lost);
		Run.NoException();
	}

	[Fact]
	public void Pause_stops_the_balls_and_Resume_brings_them_back()
	{
		CupMatch();
		Run.Do("wait 6.1");
		Assert.Equal(1, Balls());
		Assert.Contains("OVER :0.1", Run.Do("click Pause", "wait 10"));
		Assert.Equal(1, Balls());
		Assert.Contains("OVER :0.2", Run.Do("click Resume", "wait 4"));
		Run.NoException();
	}

	[Fact]
	public void Quick_play_ends_at_the_first_wicket_with_a_new_best_or_OOPS()
	{
		Run.Begin("main");
		// Batter1 is toggled on, one ball goes to the 3 target and the next to the stump, ending
		// the first innings with 3 runs.
		Run.Do("toggle Batter1", "click QuickPlay", "wait 4", "ball 3");
		string best = Run.Do("wait 4", "ball stump");
		Assert.Contains("Text final: 3 Runs", best);
		Assert.Contains("Image NewBest", best);
		Assert.Equal((3, 3), (PlayerPrefs.GetInt("bestscore"), PlayerPrefs.GetInt("coins")));
		Run.Do("wait 8");
		Assert.Equal(0, Balls());

		string again = Run.Do("click Again");
		Assert.Contains("Text score: RUN :0", again);
		Assert.Contains("Text best: Best :3", again);
		Assert.Contains("Animator batter1(Clone)", again);
		string oops = Run.Do("wait 4", "ball 2", "wait 4", "ball stump");
		Assert.Contains("Text final: OOPS!", oops);
		Assert.DoesNotContain("NewBest", oops);
		// Coins add up to 3 + 2 = 5, while the best stays 3 because 2 is lower.
		Assert.Equal((3, 5), (PlayerPrefs.GetInt("bestscore"), PlayerPrefs.GetInt("coins")));
		Run.NoException();
	}

	static double Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

	static double Length(Vector2 v) { return Math.Sqrt(Dot(v, v)); }

	[Fact]
	public void The_ball_starts_left_and_down_at_speed_7_and_bounces_at_9_after_the_bat()
	{
		Run.Begin("main");
		Run.Do("toggle Batter1", "click QuickPlay", "wait 4.1");
		GameObject ball = Run.Find("ball(Clone)");
		// Dividing by 7 puts the bounds on velocity / 7: x between -2.9 and -2.6 and y between
		// -0.9 and -0.1 mean left and down.
		Vector2 start = ball.GetComponent<Rigidbody2D>().velocity * (1 / 7f);
		Assert.InRange(start.x, -2.9f, -2.6f);
		Assert.InRange(start.y, -0.9f, -0.1f);

		Run.Do("click Hit");
		GameObject one = Run.Find("1");
		Vector2 normal = ((Vector2)(ball.transform.position - one.transform.position)).normalized;
		Engine.Collide(ball, one);
		Vector2 after = ball.GetComponent<Rigidbody2D>().velocity;
		Assert.Equal(7, Length(after), 3);
		// After bouncing off target 1, the speed stays 7 and the part along the normal is the
		// incoming part reversed, as a mirror bounce gives.
		Assert.Equal(-Dot(start.normalized, normal) * 7, Dot(after, normal), 3);

		Engine.Collide(ball, GameObject.FindGameObjectWithTag("Player"));
		// Meeting the batter after the bounce leaves the velocity as it was; the next target
		// raises the speed to 9.
		Assert.Equal(after, ball.GetComponent<Rigidbody2D>().velocity);
		Engine.Collide(ball, Run.Find("2"));
		Assert.Equal(9, Length(ball.GetComponent<Rigidbody2D>().velocity), 3);
		Run.NoException();
	}

	[Fact]
	public void Practice_bowls_every_four_seconds_and_a_swing_blocks_the_next_for_two()
	{
		string start = Run.Begin("main1");
		Assert.Contains("Text score: 0/0", start);
		Run.Do("wait 4");
		Assert.Equal(1, Balls());
		Run.Do("wait 4");
		Assert.Equal(2, Balls());
		// The first swing shows hit for 1.9 seconds; a second Hit inside those two seconds starts
		// no new swing, so by 2.0 the batter is idle.
		Assert.Contains("Animator batter: hit", Run.Do("click Hit", "wait 1.9"));
		Assert.Contains("Animator batter: idle", Run.Do("click Hit", "wait 0.1"));
		Run.Do("click Pause", "wait 10");
		Assert.Equal(2, Balls());
		Run.Do("click Resume", "wait 4");
		Assert.Equal(3, Balls());
		Run.NoException();
	}
}
