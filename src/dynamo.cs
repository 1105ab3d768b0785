/*
 * Drives the cup bracket screen from values kept in PlayerPrefs. Each frame it shows the player's
 * team sprite and hides that team from the opponent list. While oppo is false and the opponent
 * page is visible, it sets up the opponent buttons and the semi-final and final slots in one pass.
 * Opponent draws are written back to PlayerPrefs only when the stored string is empty, so a draw
 * persists across frames and sessions. _opponentselection and _team_play pass the chosen opponent
 * to the static fields on maenu, and _team_play then loads the game scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class dynamo : MonoBehaviour
{
    public GameObject parent;
    public Image team;
    public GameObject opponent_page;
    /// <summary>
    /// Guard for the one-pass setup in Update. While it is false, the next frame with the opponent
    /// page visible runs the setup, and the setup then sets it to true.
    /// </summary>
    public bool oppo;
    /// <summary>
    /// Filled at runtime from every object tagged opponent. The indexes used below follow the order
    /// FindGameObjectsWithTag returns.
    /// </summary>
    public GameObject [] opponent_btn;
    public GameObject semiplayer1;
    public GameObject semiopponent1;
    public GameObject semiplayer2;
    public GameObject semiopponent2;
    public GameObject pfinal;
    public GameObject ofinal;
    public GameObject play_btn;
    void Start () 
	{
	}

	void  Update () 
	{
		// The stored team name doubles as the sprite path, loaded from a Resources folder every
		// frame.
		team.sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("player_teamname"));
		// Hides the child of parent whose name equals the player's team, so the player's own team
		// is not offered as an opponent.
		for (int i = 0; i < parent.transform.childCount; i++) 
		{
			if (parent.transform.GetChild(i).name == PlayerPrefs.GetString("player_teamname")) 
			{
				parent.transform.GetChild(i).gameObject.SetActive (false);
			}
		}

		if (opponent_page.activeInHierarchy == true && oppo == false) 
		{
			opponent_btn = GameObject.FindGameObjectsWithTag ("opponent");

			// dallteam 0 means league mode: buttons up to and including index dteam are unlocked,
			// and those before it lose their click. For example, dteam 2 makes buttons 0, 1 and 2
			// interactable, but only button 2 keeps an enabled Button.
			if (PlayerPrefs.GetInt ("dallteam") == 0) 
			{
				// All buttons are locked first, so the next loop unlocks only the reached range.
				for (int i = 0; i < opponent_btn.Length; i++) 
				{
					opponent_btn[i].GetComponent <Button>().interactable = false;
				}

				for (int i = 0; i <= PlayerPrefs.GetInt("dteam"); i++) 
				{
					opponent_btn[i].GetComponent <Button>().interactable = true;
				}

				for (int i = 0; i < PlayerPrefs.GetInt("dteam"); i++) 
				{
					opponent_btn [i].GetComponent<Button>().enabled = false;
				}
			}
			else 
			{
				// Any nonzero dallteam switches to bracket mode. The play button shows, and
				// buttons 0 through dteam are shown as unlocked but cannot be clicked.
				play_btn.SetActive (true);
				for (int i = 0; i <= PlayerPrefs.GetInt("dteam"); i++) 
				{
					opponent_btn[i].GetComponent <Button>().interactable = true;
					opponent_btn [i].GetComponent<Button>().enabled = false;
				}

				// The first semi-final opponent is drawn once and then kept. The loop stores the
				// button name at index rand; if rand is at or past the array length, nothing is
				// stored.
				if (PlayerPrefs.GetString ("dsemiteam1") == string.Empty) 
				{
					int rand = UnityEngine.Random.Range(0,6);
					for (int i = 0; i < opponent_btn.Length; i++) 
					{
						if (i == rand) 
						{
							PlayerPrefs.SetString ("dsemiteam1", opponent_btn[i].name);
						}
					}

				
				}

				semiplayer1.GetComponent<Image>().color = Color.white;
				semiopponent1.GetComponent<Image>().color = Color.white;
				semiplayer1.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("player_teamname"));
				semiopponent1.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("dsemiteam1"));

				// dsemi tracks stage progress: 2 or more reveals the second semi-final slot, and
				// exactly 3 also reveals the final.
				if (PlayerPrefs.GetInt ("dsemi") >= 2) 
				{
					if (PlayerPrefs.GetString ("dsemiteam2") == string.Empty) 
					{
						int rand = UnityEngine.Random.Range(0,6);
						// Draws again while the first semi-final opponent comes up, so the two semis differ.
						while (rand < opponent_btn.Length && opponent_btn[rand].name == PlayerPrefs.GetString ("dsemiteam1")) 
						{
							rand = UnityEngine.Random.Range(0,6);
						}
						for (int i = 0; i < opponent_btn.Length; i++) 
						{
							if (i == rand) 
							{
								PlayerPrefs.SetString ("dsemiteam2", opponent_btn[i].name);
							}
						}


					}
					semiplayer2.GetComponent<Image>().color = Color.white;
					semiopponent2.GetComponent<Image>().color = Color.white;
					semiplayer2.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("player_teamname"));
					semiopponent2.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("dsemiteam2"));

				}

				if (PlayerPrefs.GetInt ("dsemi") == 3) 
				{
					if (PlayerPrefs.GetString ("dofinal") == string.Empty) 
					{
						// The final opponent is a coin flip between the two stored semi-final
						// opponents, chosen once and then kept.
						int rand = UnityEngine.Random.Range(0,2);
						if (rand == 0) 
						{
							PlayerPrefs.SetString ("dofinal", PlayerPrefs.GetString ("dsemiteam1"));
						} 
						else 
						{
							PlayerPrefs.SetString ("dofinal", PlayerPrefs.GetString ("dsemiteam2"));
						}
					}

					pfinal.GetComponent<Image>().color = Color.white;
					ofinal.GetComponent<Image>().color = Color.white;
					pfinal.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("player_teamname"));
					ofinal.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("dofinal"));
				}
				// dcups 1 hides the play button. This runs after the button was shown above, so it
				// overrides that.
				if (PlayerPrefs.GetInt ("dcups") == 1) 
				{
					play_btn.SetActive (false);
				}
			}
			oppo = true;
		}
	}
	/// <summary>
	/// Copies the clicked button's name into the shared maenu.opponent_team. Names not listed leave
	/// the previous value unchanged.
	/// </summary>
	public void _opponentselection (Button btn)
	{
		switch (btn.name) 
		{
		case "IND":
		
			maenu.opponent_team = "IND";
			break;
		case "WI":
		
			maenu.opponent_team = "WI";
			break;
		case "NZ":
		
			maenu.opponent_team = "NZ";
			break;
		case "SL":
			
			maenu.opponent_team = "SL";
			break;
		case "PAK":
			
			maenu.opponent_team = "PAK";
			break;
		case "AUS":
			
			maenu.opponent_team = "AUS";
			break;
		case "ENG":
			
			maenu.opponent_team = "ENG";
			break;
		case "SA":
			
			maenu.opponent_team = "SA";
			break;
		case "CD":
			
			maenu.opponent_team = "CD";
			break;
		case "BAN":
			
			maenu.opponent_team = "BAN";
			break;
		case "NEL":
			
			maenu.opponent_team = "NEL";
			break;
		case "SC":
			
			maenu.opponent_team = "SC";
			break;
		case "AFG":
			
			maenu.opponent_team = "AFG";
			break;
		case "IRE":
			
			maenu.opponent_team = "IRE";
			break;
		case "KNY":
			
			maenu.opponent_team = "KNY";
			break;
		case "ZIM":
			
			maenu.opponent_team = "ZIM";
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// dsemi selects which stored opponent to play: 1 gives the first semi, 2 the second semi and 3
	/// the final. For any other value, opponent_team keeps what was set before. The game scene
	/// loads only when opponent_team is not empty.
	/// </summary>
	public void _team_play ()
	{
		// quick_play false tells main and game to use tournament.instance for the player and
		// popups.
		maenu.play = "Dynamo Cup";
		maenu.quick_play = false;
		if (PlayerPrefs.GetInt ("dsemi") == 1) 
		{
			maenu.opponent_team = PlayerPrefs.GetString ("dsemiteam1");
		}
		if (PlayerPrefs.GetInt ("dsemi") == 2) 
		{
			maenu.opponent_team = PlayerPrefs.GetString ("dsemiteam2");
		}
		if (PlayerPrefs.GetInt ("dsemi") == 3) 
		{
			maenu.opponent_team = PlayerPrefs.GetString ("dofinal");
		}

		if (maenu.opponent_team != string.Empty) 
		{
			Application.LoadLevel ("game");
		}
	}

}
