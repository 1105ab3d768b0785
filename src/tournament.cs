/*
 * Runs one match against a computer opponent. Start spawns the chosen player prefab, rolls a
 * random target score and wicket count, and after a two-second intro enables the main component
 * that drives play. Update then reads main.instance every frame, declaring a win as soon as vscore
 * passes the target, or a result once the overs or wickets run out, and on the first frame after a
 * shown win advances the stored progress for the cup named in maenu.play and pays out coins. The
 * resfresh flag, set from outside, starts the _refresh coroutine that swaps in a new batsman and
 * wicket.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

public class tournament : MonoBehaviour {

	public Text player;
	public Text opponet;
	public Image opponet_flag;
	public Image player_flag;
	public GameObject _startpopup;
	public main main;
	public int opponent_score;
	public int player_score;
	public int opponent_plive;
	public int player_plive;
	public bool resfresh;
	/// <summary>
	/// Set in Start; _refresh reaches show_popup through it.
	/// </summary>
	public static tournament instance;
	public GameObject wicket;
	public GameObject p;
	public GameObject parent;
	public GameObject win;
	public Text popup;
	public Text earnedcoins;
	public GameObject[] playerarray;
	public Text show_popup;
	public bool win_bool;
	public GameObject retry;
	public Text heading;
	public string status;

	public IEnumerator Start()
	{

		// The saved player_team index picks the prefab, so it must lie within playerarray's
		// bounds.
		p = Instantiate(playerarray[PlayerPrefs.GetInt("player_team")]);
		instance = this;
		// Random.Range with ints excludes the upper bound, so the target is 40 to 199 and the
		// opponent's wicket figure 1 to 9.
		opponent_score = Random.Range (40,200);
		opponent_plive = Random.Range (1,10);
		opponet.text = maenu.opponent_team+" :"+opponent_score+" / "+opponent_plive;
		// main stays disabled until here, so Update's match checks are skipped during the intro
		// popup.
		yield return new WaitForSeconds (2);
		main.GetComponent<main>().enabled = true;
		_startpopup.SetActive (false);
	}
	void Update()
	{
		heading.text = maenu.play;

		// The loss popup also activates win, but only status "win" passes; win_bool then blocks
		// repeats, and nothing in this class clears it, so progress and coins are granted once per
		// scene load.
		if (win_bool == false && win.activeInHierarchy == true && status =="win") {
			
			if (maenu.play == "Super Eight Cup")
			{
				// Stage 0 counts league wins in team: values 0 to 5 step up by one, and the win
				// recorded at 6 sets allteam and moves semi to 1; later wins step semi to 2 and 3,
				// and a win at 3 sets 8cups.
				if (PlayerPrefs.GetInt ("semi") == 0)
				{
					if (PlayerPrefs.GetInt ("team")<7)
					{
						if (PlayerPrefs.GetInt ("team")<6)
						{
						   PlayerPrefs.SetInt ("team",PlayerPrefs.GetInt ("team")+1);
						}
						else
						{
							PlayerPrefs.SetInt ("allteam",1);
							PlayerPrefs.SetInt ("semi",1);
						}
					}
				}
				else if (PlayerPrefs.GetInt ("semi") == 1)
				{
					PlayerPrefs.SetInt ("semi",2);
				}
				else if (PlayerPrefs.GetInt ("semi") == 2)
				{
					PlayerPrefs.SetInt ("semi",3);
				}
				else if (PlayerPrefs.GetInt ("semi") == 3)
				{
					PlayerPrefs.SetInt ("8cups",1);
				}
			}
			else if(maenu.play=="Victorious Cup")
			{
				// Same scheme with a larger league: vteam steps 0 to 10, and the win at 10 sets
				// vallteam and vsemi 1, which the victorious class reads to draw semi-final
				// opponents; vsemi 3 is the final, and winning it sets vcups.
				if (PlayerPrefs.GetInt ("vsemi") == 0)
				{
					if (PlayerPrefs.GetInt ("vteam")<11)
					{
						if (PlayerPrefs.GetInt ("vteam")<10)
						{
							PlayerPrefs.SetInt ("vteam",PlayerPrefs.GetInt ("vteam")+1);
						}
						else
						{
							PlayerPrefs.SetInt ("vallteam",1);
							PlayerPrefs.SetInt ("vsemi",1);
						}
					}
				}
				else if (PlayerPrefs.GetInt ("vsemi") == 1)
				{
					PlayerPrefs.SetInt ("vsemi",2);
				}
				else if (PlayerPrefs.GetInt ("vsemi") == 2)
				{
					PlayerPrefs.SetInt ("vsemi",3);
				}
				else if (PlayerPrefs.GetInt ("vsemi") == 3)
				{
					PlayerPrefs.SetInt ("vcups",1);
				}
			}
			else if(maenu.play=="Dynamo Cup")
			{
				// Dynamo Cup follows the same pattern, with dteam climbing to 14 before dsemi
				// starts.
				if (PlayerPrefs.GetInt ("dsemi") == 0)
				{
					if (PlayerPrefs.GetInt ("dteam")<15)
					{
						if (PlayerPrefs.GetInt ("dteam")<14)
						{
							PlayerPrefs.SetInt ("dteam",PlayerPrefs.GetInt ("dteam")+1);
						}
						else
						{
							PlayerPrefs.SetInt ("dallteam",1);
							PlayerPrefs.SetInt ("dsemi",1);
						}
					}
				}
				else if (PlayerPrefs.GetInt ("dsemi") == 1)
				{
					PlayerPrefs.SetInt ("dsemi",2);
				}
				else if (PlayerPrefs.GetInt ("dsemi") == 2)
				{
					PlayerPrefs.SetInt ("dsemi",3);
				}
				else if (PlayerPrefs.GetInt ("dsemi") == 3)
				{
					PlayerPrefs.SetInt ("dcups",1);
				}
			}


			// The player's score for the match is added to the saved coin balance as the reward.
			PlayerPrefs.SetInt ("coins",main.instance.vscore+PlayerPrefs.GetInt ("coins"));
			earnedcoins.text= ""+main.instance.vscore;
			win_bool = true;
		}
		// Clearing the flag before starting the coroutine keeps one request from launching it
		// again on every frame.
		if (resfresh == true) {
			resfresh = false;
			StartCoroutine ("_refresh");
		}
		if (main.GetComponent<main>().enabled == true)
		{
			
			// With over at 20 or more and over_count above 0 (for example 20.1) the innings is
			// over, and the scores decide the result.
			if (main.instance.over >= 20 && main.instance.over_count>0)
			{
				if (main.instance.vscore > opponent_score)
				{
					// ball_throw is set on every result branch.
					main.instance.ball_throw = true;
					popup.text = "CONGRATULATIONS YOU WON THE MATCH!";
					status = "win";
					win.SetActive (true);
					retry.SetActive (false);
				}
				else
				{
					main.instance.ball_throw = true;
					popup.text = "OOPS! YOU LOOSE THE MATCH!";
					status = "Loose";
					win.SetActive (true);
					retry.SetActive (true);
				}
				
			}
			// A player_count above nine, that is ten wickets down, ends the innings the same way.
			if (main.instance.player_count > 9)
			{
				if (main.instance.vscore > opponent_score)
				{
					main.instance.ball_throw = true;
					popup.text = "CONGRATULATIONS YOU WON THE MATCH!";
					status = "win";
					win.SetActive (true);
					retry.SetActive (false);
				}
				else
				{
					main.instance.ball_throw = true;
					popup.text = "OOPS! YOU LOOSE THE MATCH!";
					status = "Loose";
					win.SetActive (true);
					retry.SetActive (true);
				}
			}
			// Passing the target wins at once, even mid-innings; since every check needs a
			// strictly higher score, a tie ends as a loss.
			if (main.instance.vscore > opponent_score)
			{
				main.instance.ball_throw = true;
				popup.text = "CONGRATULATIONS YOU WON THE MATCH!";
				status = "win";
				win.SetActive (true);
				retry.SetActive (false);
			}
			main.instance.player_score.text = PlayerPrefs.GetString ("player_teamname") +" : "+ main.instance.vscore+" / "+main.instance.player_count;
			main.instance.player_over.text = "OVER :"+main.instance.over+"."+main.instance.over_count;
		}
		// Flags are loaded from Resources by team name on every frame, so each team code needs a
		// sprite with the same name.
		opponet_flag.sprite = Resources.Load<Sprite>(maenu.opponent_team);
		player_flag.sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("player_teamname"));
	}

	/// <summary>
	/// Waits 0.4 s before hiding the batsman, shows the popup for 0.6 s, then clears it 0.2 s after
	/// the new wicket appears, about 1.2 s in all.
	/// </summary>
	public IEnumerator _refresh()
	{
		yield return new WaitForSeconds (0.4f);
		p.SetActive (false);
		Destroy (GameObject.FindGameObjectWithTag ("wicket"));
		instance.show_popup.text = "NEW BATSMAN!";
		yield return new WaitForSeconds (0.6f);

		p.SetActive (true);
		// worldPositionStays false keeps the prefab's local position, so the new wicket lands in
		// place inside parent.
		Instantiate (wicket).gameObject.transform.SetParent (parent.transform,false);
		yield return new WaitForSeconds (0.2f);
		instance.show_popup.text = "";
	}
	public void _replay()
	{
		// Reloading the game scene re-runs Start, so a new target is rolled.
		Application.LoadLevel ("game");
	}
}
