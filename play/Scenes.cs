/*
 * Builds every scene in code when Engine asks for it by name: Register maps each name to a
 * builder, and each builder makes GameObjects with Make, Add and Button, sets the scripts' fields
 * to them and points Button.onClick at script calls. Menu wires maenu and the two cup scripts, and
 * CupPage lays out each cup page through dynamic field access. Match and Field are shared by Game
 * and Quick, and Match runs first so Field's buttons have a controller. Objects passed to
 * Engine.Prefab leave the scene and are kept only as templates.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as the engine's editor would have laid it out: only the objects that
/// the scripts' fields and finds need, wired to them, and the buttons joined to the scripts' calls.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Team codes in one order used three ways: the TeamPage buttons, the Super Eight cup page and
	/// Game's batter prefabs, so index 1 gives batterAUS.
	/// </summary>
	public static readonly string[] superEight = { "IND", "AUS", "WI", "NZ", "ENG", "SL", "PAK", "SA" };
	public static readonly string[] victoriousTeams = { "IND", "WI", "NZ", "SL", "PAK", "AUS", "ENG", "SA", "CD", "BAN", "NEL", "SC" };
	public static readonly string[] dynamoTeams = { "IND", "WI", "NZ", "SL", "PAK", "AUS", "ENG", "SA", "CD", "BAN", "NEL", "SC", "AFG", "IRE", "KNY", "ZIM" };

	public static void Register()
	{
		Engine.Register("splash", () => Make("splash").AddComponent<splash>());
		Engine.Register("main", Menu);
		Engine.Register("quick", Quick);
		Engine.Register("game", Game);
		Engine.Register("main1", Practice);
	}

	/// <summary>
	/// A null parent leaves the object at the root, and passing false keeps its local position,
	/// still zero here. Since activeInHierarchy checks every parent, a page made inactive also
	/// hides all its buttons from Shell.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var made = new GameObject(name);
		made.transform.SetParent(parent?.transform, false);
		made.SetActive(active);
		return made;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static Button Button(string name, Action onClick, GameObject parent = null)
	{
		Button button = Add<Button>(name, parent);
		button.onClick = onClick;
		return button;
	}

	static void Show(GameObject hide, GameObject show)
	{
		hide.SetActive(false);
		show.SetActive(true);
	}

	static void Menu()
	{
		maenu menu = Add<maenu>("menu");
		victorious vic = Add<victorious>("viccode");
		dynamo dyn = Add<dynamo>("Dynamocode");
		// The engine gives a disabled script no Start or Update, so these two only hold their page
		// fields until enabled is set; maenu reaches them through viccode and Dynamocode.
		vic.enabled = dyn.enabled = false;
		menu.viccode = vic.gameObject;
		menu.Dynamocode = dyn.gameObject;
		menu.coins = Add<Text>("coins");
		menu.toggle = new[] { Add<Toggle>("Batter1"), Add<Toggle>("Batter2"), Add<Toggle>("Batter3") };
		Button("QuickPlay", menu._play);
		Button("Tournament", menu.tournament);
		Button("AlsoPlay", menu._alsoplay);

		GameObject teamPage = menu.player_team_page = Make("TeamPage", null, false);
		GameObject cups = menu.player_tournament_page = Make("TournamentPage", null, false);
		foreach (string code in superEight)
		{
			// Each loop pass declares its own team, so every lambda captures its own button, not
			// the last one.
			Button team = Button(code, null, teamPage);
			team.onClick = () => menu._playerselection(team);
		}
		Button("Confirm", () => { menu.team_select(); Show(teamPage, cups); }, teamPage);

		menu.team = Add<Image>("team", cups);
		GameObject eightPage = Make("SuperEightPage", null, false);
		GameObject vicPage = Make("VictoriousPage", null, false);
		GameObject dynPage = Make("DynamoPage", null, false);
		Button("SuperEight", () => Show(cups, eightPage), cups);
		menu.victorious = Button("Victorious", () => Show(cups, vicPage), cups);
		menu.Dynamo = Button("Dynamo", () => Show(cups, dynPage), cups);
		menu.victorious.interactable = menu.Dynamo.interactable = false;
		menu.cup2 = Button("BuyVictorious", menu._cup2, cups).gameObject;
		menu.cup3 = Button("BuyDynamo", menu._cup3, cups).gameObject;
		Button("Close", () => cups.SetActive(false), cups);

		// maenu serves the Super Eight page itself; its team image was already made on the
		// tournament page above, which is why CupPage adds none for it.
		CupPage(menu, eightPage, superEight, menu, cups);
		CupPage(vic, vicPage, victoriousTeams, menu, cups);
		CupPage(dyn, dynPage, dynamoTeams, menu, cups);
	}

	/// <summary>One cup's page, wired to its script (maenu, victorious or dynamo, whose fields and calls share their names).</summary>
	static void CupPage(dynamic cup, GameObject page, string[] teams, maenu menu, GameObject cups)
	{
		// cup is dynamic, so each field and call is looked up by name at run time; a script
		// lacking one throws while the scene is built.
		cup.opponent_page = page;
		if (!(cup is maenu))
			cup.team = Add<Image>("team", page);
		GameObject parent = cup.parent = Make("teams", page);
		foreach (string code in teams)
		{
			Button team = Button(code, null, parent);
			team.gameObject.tag = "opponent";
			// A team click selects that opponent and then starts the cup at once, through the same
			// _team_play that the hidden PlayCup button calls.
			team.onClick = () => { cup._opponentselection(team); cup._team_play(); };
		}
		cup.semiplayer1 = Add<Image>("semi1_player", page).gameObject;
		cup.semiopponent1 = Add<Image>("semi1_opponent", page).gameObject;
		cup.semiplayer2 = Add<Image>("semi2_player", page).gameObject;
		cup.semiopponent2 = Add<Image>("semi2_opponent", page).gameObject;
		cup.pfinal = Add<Image>("final_player", page).gameObject;
		cup.ofinal = Add<Image>("final_opponent", page).gameObject;
		GameObject play = cup.play_btn = Button("PlayCup", () => cup._team_play(), page).gameObject;
		play.SetActive(false);
		Button("Back", () => { menu._btn(); Show(page, cups); }, page);
	}

	/// <summary>The match controller with its texts, wickets, sounds and ball prefab, made first in game and quick.</summary>
	static main Match(bool enabled)
	{
		main match = Add<main>("main");
		match.enabled = enabled;
		match.player_score = Add<Text>("score");
		match.player_over = Add<Text>("over");
		match.coins = Add<Text>("coins");
		match.show = Add<Text>("show");
		match.wicket = new[] { Make("wicket0"), Make("wicket1"), Make("wicket2") };
		match.shore = Add<AudioSource>("shore");
		match.stump_sound = Add<AudioSource>("stump_sound");
		// The ball gets all its components before Engine.Prefab, which takes it and its game
		// script out of the scene lists; a component added afterwards would still run as a scene
		// script. Clones start at (6, 1).
		GameObject ball = Make("ball");
		ball.transform.position = new Vector3(6, 1, 0);
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<PolygonCollider2D>();
		ball.AddComponent<game>();
		match.ball_prefabs = Engine.Prefab(ball);
		return match;
	}

	/// <summary>
	/// Only the child stump has a collider and the stump tag; the wicket sits at (-7, -1), which is
	/// also the stump's place, as its local offset is zero.
	/// </summary>
	static GameObject Wicket(GameObject parent)
	{
		GameObject wicket = Make("wicket", parent);
		wicket.tag = "wicket";
		wicket.transform.position = new Vector3(-7, -1, 0);
		GameObject stump = Make("stump", wicket);
		stump.tag = "stump";
		stump.AddComponent<PolygonCollider2D>();
		return wicket;
	}

	static GameObject Batter(string name, Vector3 at)
	{
		GameObject batter = Make(name);
		batter.tag = "Player";
		batter.transform.position = at;
		batter.AddComponent<Animator>();
		return Engine.Prefab(batter);
	}

	/// <summary>The run targets and the buttons of a match.</summary>
	static void Field(main match)
	{
		string[] runs = { "1", "2", "3", "4", "6" };
		for (int i = 0; i < runs.Length; i++)
		{
			// Targets are named by their runs so the ball command can find them; i from 0 to 4
			// gives x = -4, -1, 2, 5, 8, with y 4 and 5 in turn.
			GameObject target = Make(runs[i]);
			target.transform.position = new Vector3(-4 + 3 * i, 4 + i % 2, 0);
			target.AddComponent<PolygonCollider2D>();
		}
		Button("Hit", match.hit);
		Button("Pause", match._pause);
		Button("Resume", match._play);
		Button("Home", match._back);
	}

	static void Game()
	{
		main match = Match(false);
		tournament cup = Add<tournament>("tournament");
		cup.main = match;
		cup.opponet = Add<Text>("opponent");
		cup.opponet_flag = Add<Image>("opponent_flag");
		cup.player_flag = Add<Image>("player_flag");
		cup._startpopup = Add<Image>("StartPopup").gameObject;
		cup.parent = Make("pitch");
		Wicket(cup.parent);
		cup.wicket = Engine.Prefab(Wicket(null));
		cup.playerarray = Array.ConvertAll(superEight, code => Batter("batter" + code, new Vector3(-6, 0, 0)));
		cup.win = Make("ResultPopup", null, false);
		cup.popup = Add<Text>("result", cup.win);
		cup.earnedcoins = Add<Text>("earned", cup.win);
		cup.retry = Button("Retry", cup._replay, cup.win).gameObject;
		cup.show_popup = Add<Text>("announce");
		cup.heading = Add<Text>("heading");
		Field(match);
	}

	static void Quick()
	{
		main match = Match(true);
		quick_player quick = Add<quick_player>("quick");
		quick.player = new[] { Batter("batter1", new Vector3(-6, 0, 0)), Batter("batter2", new Vector3(-6, 0, 0)), Batter("batter3", new Vector3(-6, 0, 0)) };
		quick.bestScore = Add<Text>("best");
		quick.coins = Add<Text>("runs");
		quick.overpopup = Make("OverPopup", null, false);
		quick.show = Add<Text>("final", quick.overpopup);
		quick.THAT = Add<Image>("NewBest", quick.overpopup).gameObject;
		Button("Again", quick._back, quick.overpopup);
		Wicket(null);
		Field(match);
	}

	static void Practice()
	{
		// This ball prefab has a body but no collider, so the ball command reports no collision
		// here; the batter stays in the scene, named batter.
		main1 practice = Add<main1>("practice");
		GameObject ball = Make("ball");
		ball.AddComponent<Rigidbody2D>();
		practice.ball_prefabs = Engine.Prefab(ball);
		practice.player_score = Add<Text>("score");
		practice.show = Add<Text>("show");
		GameObject batter = Make("batter");
		batter.tag = "Player";
		batter.AddComponent<Animator>();
		Button("Hit", practice.hit);
		Button("Pause", practice._pause);
		Button("Resume", practice._play);
	}
}
