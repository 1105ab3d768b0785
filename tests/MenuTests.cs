/*
 * End-to-end checks of the main menu's team choice, the Super Eight, Victorious and Dynamo cups,
 * cup purchases, QuickPlay and the store link. Each test calls Run.Begin, which deletes the save
 * file and starts a scene, then sends click, toggle, wait and look commands through Run.Do. The
 * test reads the returned screen text and PlayerPrefs, and most tests end by asserting that no
 * exception was logged. Tests seed progress by writing PlayerPrefs keys directly between commands,
 * and they run one at a time because they share the save file.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Team_choice_is_saved_and_from_then_on_Tournament_opens_the_cups()
	{
		Run.Begin("main");
		// With no team confirmed yet, Tournament shows the team picker and its Confirm button
		// instead of the cups.
		Assert.Contains("Button Confirm", Run.Do("click Tournament"));
		string cups = Run.Do("click AUS", "click Confirm");
		Assert.Contains("Image team: AUS", cups);
		Assert.DoesNotContain("Button Confirm", cups);
		// Confirming stores the team code, the team index (1 for AUS) and a team_select flag of 1.
		Assert.Equal(("AUS", 1, 1), (PlayerPrefs.GetString("player_teamname"), PlayerPrefs.GetInt("player_team"), PlayerPrefs.GetInt("team_select")));
		// Because team_select is saved, a second Tournament press skips the picker and opens the
		// cups.
		string again = Run.Do("click Close", "click Tournament");
		Assert.Contains("Button SuperEight", again);
		Assert.DoesNotContain("Button Confirm", again);
		Run.NoException();
	}

	[Fact]
	public void Super_Eight_league_lets_only_the_next_opponent_be_pressed_and_Back_clears_it()
	{
		Run.Begin("main");
		Run.Team("AUS", 1);
		// With the Super Eight progress key at 2, IND and WI are disabled, NZ is open, ENG is not
		// yet interactable, and the player's own AUS has no button.
		PlayerPrefs.SetInt("team", 2);
		string page = Run.Do("click Tournament", "click SuperEight");
		Assert.DoesNotContain("Button AUS", page);
		Assert.Contains("Button IND (not enabled)", page);
		Assert.Contains("Button WI (not enabled)", page);
		Assert.Contains("Button NZ\n", page);
		Assert.Contains("Button ENG (not interactable)", page);
		Assert.Equal("WI is not enabled\n", Run.Do("click WI"));

		Assert.Contains("Text heading: Super Eight Cup", Run.Do("click NZ"));
		Assert.Equal("NZ", maenu.opponent_team);
		Run.Do("click Home", "click Tournament", "click SuperEight", "click Back");
		// PlayCup's handler is called directly, and one wait later the scene is main again because
		// Back cleared the opponent.
		Run.Find("PlayCup").GetComponent<Button>().onClick();
		Run.Do("wait 0.1");
		Assert.Equal("main", Engine.scene);
		Run.NoException();
	}

	[Fact]
	public void Super_Eight_semis_are_drawn_once_and_kept_and_the_final_is_one_of_them()
	{
		Run.Begin("main");
		Run.Team("AUS", 1);
		// A finished league (team 6) with semi state 1 draws only the first semi opponent from the
		// six other teams.
		PlayerPrefs.SetInt("team", 6);
		PlayerPrefs.SetInt("allteam", 1);
		PlayerPrefs.SetInt("semi", 1);
		Assert.Contains("Button PlayCup", Run.Do("click Tournament", "click SuperEight"));
		string first = PlayerPrefs.GetString("semiteam1");
		Assert.Contains(first, new[] { "IND", "WI", "NZ", "ENG", "SL", "PAK" });
		Assert.Equal("", PlayerPrefs.GetString("semiteam2"));

		// At semi state 3 the kept first semi stays the same, a second semi is drawn, and the
		// final opponent is picked from the two.
		PlayerPrefs.SetInt("semi", 3);
		Run.Do("click Back", "click Tournament", "click SuperEight");
		Assert.Equal(first, PlayerPrefs.GetString("semiteam1"));
		string final = PlayerPrefs.GetString("ofinal");
		Assert.Contains(final, new[] { first, PlayerPrefs.GetString("semiteam2") });
		Assert.Contains("Image final_opponent: " + final, Run.Do("look"));
		Assert.Contains("Text opponent: " + final + " :", Run.Do("click PlayCup"));

		// Once 8cups is set, the Super Eight page no longer offers PlayCup.
		PlayerPrefs.SetInt("8cups", 1);
		Assert.DoesNotContain("Button PlayCup", Run.Do("click Home", "click Tournament", "click SuperEight"));
		Run.NoException();
	}

	[Fact]
	public void In_each_cup_the_second_semi_final_is_never_against_the_first_semi_final_opponent()
	{
		Run.Begin("main");
		Run.Team("AUS", 1);
		// The key prefixes "", v and d put the same semi setup into the Super Eight, Victorious
		// and Dynamo cups.
		foreach (string key in new[] { "", "v", "d" })
		{
			PlayerPrefs.SetInt(key + "team", 6);
			PlayerPrefs.SetInt(key + "allteam", 1);
			PlayerPrefs.SetInt(key + "semi", 2);
		}
		PlayerPrefs.SetInt("victorious", 1);
		PlayerPrefs.SetInt("dynamo", 1);
		// The draw is repeated 40 times per cup, clearing semiteam2 and restarting main without
		// deleting the save, so each pass draws a new second semi.
		for (int draw = 0; draw < 40; draw++)
			foreach (var (key, cup) in new[] { ("", "SuperEight"), ("v", "Victorious"), ("d", "Dynamo") })
			{
				PlayerPrefs.SetString(key + "semiteam2", "");
				Shell.Start("main");
				Run.Do("click Tournament", "click " + cup);
				Assert.NotEqual(PlayerPrefs.GetString(key + "semiteam1"), PlayerPrefs.GetString(key + "semiteam2"));
			}
		Run.NoException();
	}

	[Fact]
	public void Buying_a_cup_takes_15000_coins_and_unlocks_it_and_fewer_coins_change_nothing()
	{
		Run.Begin("main");
		Run.Team("AUS", 1);
		// One coin short of the 15000 price leaves the balance and the locked cup button
		// unchanged.
		PlayerPrefs.SetInt("coins", 14999);
		string poor = Run.Do("click Tournament", "click BuyVictorious");
		Assert.Contains("Text coins: 14999", poor);
		Assert.Contains("Button Victorious (not interactable)", poor);

		// 30000 covers both cups: 30000 - 15000 = 15000 after Victorious, then 0 after Dynamo.
		PlayerPrefs.SetInt("coins", 30000);
		string bought = Run.Do("click BuyVictorious");
		Assert.Contains("Text coins: 15000", bought);
		Assert.Contains("Button Victorious\n", bought);
		Assert.DoesNotContain("BuyVictorious", bought);
		Assert.Contains("Text coins: 0", Run.Do("click BuyDynamo"));
		Assert.True(Run.Find("Dynamocode").GetComponent<dynamo>().enabled);
		Run.NoException();
	}

	[Fact]
	public void Victorious_and_Dynamo_cups_run_their_own_brackets()
	{
		Run.Begin("main");
		Run.Team("WI", 2);
		PlayerPrefs.SetInt("victorious", 1);
		PlayerPrefs.SetInt("dynamo", 1);
		// At vteam 10 the page lists 11 buttons: ten disabled opponents and SC open, with WI left
		// out.
		PlayerPrefs.SetInt("vteam", 10);
		string victorious = Run.Do("click Tournament", "click Victorious");
		Assert.Equal(11, victorious.Split('\n').Count(line => line.EndsWith("(not enabled)") || line == "Button SC"));
		Assert.DoesNotContain("Button WI", victorious);
		Assert.Contains("Text heading: Victorious Cup", Run.Do("click SC", "wait 0.1"));
		Assert.Equal("SC", maenu.opponent_team);

		PlayerPrefs.SetInt("dallteam", 1);
		PlayerPrefs.SetInt("dsemi", 2);
		string dynamoPage = Run.Do("click Home", "click Tournament", "click Dynamo");
		Assert.Contains("Button PlayCup", dynamoPage);
		// Dynamo semis use d-prefixed keys, so the Super Eight semiteam1 stays empty.
		Assert.Equal("", PlayerPrefs.GetString("semiteam1"));
		Assert.NotEqual("", PlayerPrefs.GetString("dsemiteam2"));
		Assert.Contains("Text heading: Dynamo Cup", Run.Do("click PlayCup", "wait 0.1"));
		Assert.Equal(PlayerPrefs.GetString("dsemiteam2"), maenu.opponent_team);
		Run.NoException();
	}

	[Fact]
	public void QuickPlay_needs_a_batter_and_brings_the_chosen_one()
	{
		Run.Begin("main");
		// With no batter toggled, QuickPlay leaves the player on main.
		Assert.StartsWith("== main", Run.Do("click QuickPlay"));
		string quick = Run.Do("toggle Batter2", "click QuickPlay");
		Assert.StartsWith("== quick", quick);
		Assert.Contains("Animator batter2(Clone)", quick);
		Run.NoException();
	}

	[Fact]
	public void AlsoPlay_opens_the_store_search()
	{
		Run.Begin("main");
		// The click is checked through the engine log line for the opened store search.
		Assert.Contains("log: opened https://play.google.com/store/search?q=", Run.Do("click AlsoPlay"));
	}
}
