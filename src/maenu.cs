/*
 * Runs the main menu. Each frame it unlocks cups bought with coins, builds the team pick and
 * tournament bracket from PlayerPrefs, shows the coin total and records which quick-play toggle is
 * on. Static fields carry these choices into later scenes, where main, game, quick_player and
 * dynamo read or write them. The bracket setup mirrors dynamo's but uses the unprefixed keys
 * allteam, team, semi, semiteam1, semiteam2, ofinal and 8cups. Button handlers pick teams, spend
 * coins on cups and load the game or quick scenes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class maenu : MonoBehaviour 
{
    public Toggle[] toggle;
    /// <summary>
    /// Index of the highest toggle found on in Update. quick_player uses it to pick which player
    /// prefab to spawn.
    /// </summary>
    public static int quick_player;
    public bool quick;
    public static string player_team;
    public static string opponent_team;
    /// <summary>
    /// False for cup matches and true when a match starts through _play. main and game check it
    /// before using tournament.instance.
    /// </summary>
    public static bool quick_play;
    public GameObject player_team_page;
    public GameObject player_tournament_page;
    public Image team;
    public Text coins;

    public GameObject parent;
    public GameObject[] opponent_btn;
    public GameObject opponent_page;

    public GameObject semiplayer1;
    public GameObject semiopponent1;
    public GameObject semiplayer2;
    public GameObject semiopponent2;
    public GameObject pfinal;
    public GameObject ofinal;

    public GameObject play_btn;

    /// <summary>
    /// Guard for the one-pass bracket setup in Update. tournament() resets it, so reopening the
    /// page rebuilds the bracket.
    /// </summary>
    public bool oppo;

    public Button victorious;
    public Button Dynamo;
    public GameObject cup2;
    public GameObject cup3;

    /// <summary>
    /// Cup name for the next match, set by _team_play here and in dynamo.
    /// </summary>
    public static string play;

    public GameObject viccode;
    public GameObject Dynamocode;

    void Start () 
	{
	}

	void  Update () 
	{
        // Flags written by _cup3 and _cup2 are checked every frame. A set flag hides the locked
        // overlay, makes the cup button usable and enables that cup's script.
        if (PlayerPrefs.GetInt("dynamo") == 1)
        {
            cup3.SetActive(false);
            Dynamo.interactable = true;
            Dynamocode.GetComponent<dynamo>().enabled = true;
        }
        if (PlayerPrefs.GetInt("victorious") == 1)
        {
            cup2.SetActive(false);
            victorious.interactable = true;
            viccode.GetComponent<victorious>().enabled = true;
        }
        // The bracket UI is built only after team_select has recorded a chosen team.
        if (PlayerPrefs.GetInt ("team_select") == 1) 
		{
			team.sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("player_teamname"));
			for (int i = 0; i < parent.transform.childCount; i++) 
			{
				if (parent.transform.GetChild(i).name == PlayerPrefs.GetString ("player_teamname")) 
				{
					parent.transform.GetChild(i).gameObject.SetActive (false);
				}
			}

			if (opponent_page.activeInHierarchy == true && oppo == false) 
			{
				opponent_btn = GameObject.FindGameObjectsWithTag ("opponent");

				// Same league and bracket logic as dynamo: allteam picks the mode, and team is the
				// highest unlocked index. For example, team 3 with allteam 0 leaves buttons 0 to 3
				// interactable, and only button 3 stays clickable.
				if (PlayerPrefs.GetInt ("allteam") == 0) 
				{
					for (int i = 0; i < opponent_btn.Length; i++) 
					{
						opponent_btn[i].GetComponent <Button>().interactable = false;
					}

					for (int i = 0; i <= PlayerPrefs.GetInt("team"); i++) 
					{
						opponent_btn[i].GetComponent <Button>().interactable = true;
					}
					for (int i = 0; i < PlayerPrefs.GetInt("team"); i++) 
					{
						opponent_btn [i].GetComponent<Button>().enabled = false;
					}
				}
				else 
				{
					play_btn.SetActive (true);
					for (int i = 0; i <= PlayerPrefs.GetInt("team"); i++) 
					{
						opponent_btn[i].GetComponent <Button>().interactable = true;
						opponent_btn [i].GetComponent<Button>().enabled = false;
					}

					// The first semi opponent is drawn from index 0 to 5 and saved, so leaving and
					// returning shows the same draw.
					if (PlayerPrefs.GetString ("semiteam1") == string.Empty) 
					{
						int rand = UnityEngine.Random.Range(0,6);
						for (int i = 0; i < opponent_btn.Length; i++) 
						{
							if (i == rand) 
							{
								PlayerPrefs.SetString ("semiteam1", opponent_btn[i].name);
							}
						}

						
					}
					semiplayer1.GetComponent<Image>().color = Color.white;
					semiopponent1.GetComponent<Image>().color = Color.white;
					semiplayer1.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("player_teamname"));
					semiopponent1.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("semiteam1"));

					// A semi value of 2 or more shows the second semi pairing, drawing its
					// opponent once if none is stored.
					if (PlayerPrefs.GetInt ("semi") >= 2) 
					{
						if (PlayerPrefs.GetString ("semiteam2") == string.Empty) 
						{
							int rand = UnityEngine.Random.Range(0,6);
							// Draws again while the first semi-final opponent comes up, so the two semis differ.
							while (rand < opponent_btn.Length && opponent_btn[rand].name == PlayerPrefs.GetString ("semiteam1")) 
							{
								rand = UnityEngine.Random.Range(0,6);
							}
							for (int i = 0; i < opponent_btn.Length; i++) 
							{
								if (i == rand) 
								{
									PlayerPrefs.SetString ("semiteam2", opponent_btn[i].name);
								}
							}


						}
						semiplayer2.GetComponent<Image>().color = Color.white;
						semiopponent2.GetComponent<Image>().color = Color.white;
						semiplayer2.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("player_teamname"));
						semiopponent2.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("semiteam2"));

					}

					if (PlayerPrefs.GetInt ("semi") == 3) 
					{
						// The final opponent is a coin flip between the two semi opponents and is
						// kept while the key holds a value.
						if (PlayerPrefs.GetString ("ofinal") == string.Empty) 
						{
							int rand = UnityEngine.Random.Range(0,2);
							if (rand == 0) 
							{
								PlayerPrefs.SetString ("ofinal", PlayerPrefs.GetString ("semiteam1"));
							} 
							else 
							{
								PlayerPrefs.SetString ("ofinal", PlayerPrefs.GetString ("semiteam2"));
							}
						}

						pfinal.GetComponent<Image>().color = Color.white;
						ofinal.GetComponent<Image>().color = Color.white;
						pfinal.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("player_teamname"));
						ofinal.GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString ("ofinal"));
					}
					// 8cups 1 hides the play button that was shown earlier in this block.
					if (PlayerPrefs.GetInt ("8cups") == 1) 
					{
						play_btn.SetActive (false);
					}
				}
				oppo = true;
			}
		}
	
		// Coins are read every frame, so purchases and match rewards show at once.
		coins.text = string.Empty + PlayerPrefs.GetInt ("coins");

		// Each toggle that is on overwrites quick_player, so when several are on the highest index
		// wins. quick stays true once any toggle has been seen on.
		for (int i = 0; i < toggle.Length; i++) 
		{
			if (toggle [i].isOn == true) 
			{
				quick_player = i;
				quick = true;
			}
		}
	}
	/// <summary>
	/// Quick play starts only after Update has seen a toggle on.
	/// </summary>
	public void _play ()
	{
		if (quick == true) 
		{
			quick_play = true;
			Application.LoadLevel ("quick");
		}
	}
	/// <summary>
	/// Stores the team as a name, used for sprites and for hiding it from the opponent list. It
	/// also stores a fixed index from 0 to 7. Unknown button names change nothing.
	/// </summary>
	public void _playerselection (Button btn)
	{
		switch (btn.name) 
		{
		case "IND":
		
			player_team = "IND";
			PlayerPrefs.SetString ("player_teamname", player_team);
			PlayerPrefs.SetInt ("player_team", 0);
			break;
		case "AUS":
		
			player_team = "AUS";
			PlayerPrefs.SetString ("player_teamname", player_team);
			PlayerPrefs.SetInt ("player_team", 1);
			break;
		case "WI":
		
			player_team = "WI";
			PlayerPrefs.SetString ("player_teamname", player_team);
			PlayerPrefs.SetInt ("player_team", 2);
			break;
		case "NZ":
		
			player_team = "NZ";
			PlayerPrefs.SetString ("player_teamname", player_team);
			PlayerPrefs.SetInt ("player_team", 3);
			break;
		case "ENG":
		
			player_team = "ENG";
			PlayerPrefs.SetString ("player_teamname", player_team);
			PlayerPrefs.SetInt ("player_team", 4);
			break;
		case "SL":
		
			player_team = "SL";
			PlayerPrefs.SetString ("player_teamname", player_team);
			PlayerPrefs.SetInt ("player_team", 5);
			break;
		case "PAK":
		
			player_team = "PAK";
			PlayerPrefs.SetString ("player_teamname", player_team);
			PlayerPrefs.SetInt ("player_team", 6);
			break;
		case "SA":
		
			player_team = "SA";
			PlayerPrefs.SetString ("player_teamname", player_team);
			PlayerPrefs.SetInt ("player_team", 7);
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Sets the shared opponent from the clicked button. Only the eight listed names are accepted.
	/// </summary>
	public void _opponentselection (Button btn)
	{
		switch (btn.name) 
		{
		case "IND":
		
			opponent_team = "IND";
			break;
		case "WI":
		
			opponent_team = "WI";
			break;
		case "NZ":
		
			opponent_team = "NZ";
			break;
		case "SL":
		
			opponent_team = "SL";
			break;
		case "PAK":
		
			opponent_team = "PAK";
			break;
		case "AUS":
		
			opponent_team = "AUS";
			break;
		case "ENG":
		
			opponent_team = "ENG";
			break;
		case "SA":
		
			opponent_team = "SA";
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Same stage lookup as dynamo._team_play, using the semi key: 1, 2 and 3 pick the first semi,
	/// second semi and final opponent. The scene loads only when opponent_team is not empty; _btn
	/// sets it empty.
	/// </summary>
	public void _team_play ()
	{
        play = "Super Eight Cup";
        quick_play = false;
		if (PlayerPrefs.GetInt ("semi") == 1) 
		{
			opponent_team = PlayerPrefs.GetString ("semiteam1");
		}
		if (PlayerPrefs.GetInt ("semi") == 2) 
		{
			opponent_team = PlayerPrefs.GetString ("semiteam2");
		}
		if (PlayerPrefs.GetInt ("semi") == 3) 
		{
			opponent_team = PlayerPrefs.GetString ("ofinal");
		}

		if (opponent_team != string.Empty) 
		{
			Application.LoadLevel ("game");
		}
	}

	/// <summary>
	/// Opens team selection if none has been made, otherwise the tournament page. It also clears
	/// oppo, so Update rebuilds the bracket once the opponent page is visible.
	/// </summary>
	public void tournament ()
	{
		oppo = false;
		if (PlayerPrefs.GetInt ("team_select") == 0) 
		{
			player_team_page.SetActive (true);
		}
		else
		{
			player_tournament_page.SetActive (true);
		}
	}

	/// <summary>
	/// Records that a team was chosen; Update and tournament() both check this flag.
	/// </summary>
	public void team_select ()
	{
		PlayerPrefs.SetInt ("team_select", 1);
	}

	/// <summary>
	/// Opens an external store search page.
	/// </summary>
	public void _alsoplay ()
	{
		Application.OpenURL ("https://play.google.com/store/search?q=gully%20cricket&c=apps&hl=en");
	}
	/// <summary>
	/// Spends 15000 coins to set the flag that Update reads to unlock the second cup; for example,
	/// 20000 coins leaves 5000. With fewer coins nothing changes.
	/// </summary>
	public void _cup2 ()
	{ 
		if (PlayerPrefs.GetInt ("coins") >= 15000) 
		{
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 15000);
			PlayerPrefs.SetInt ("victorious", 1);
		}
	}
    /// <summary>
    /// Same purchase as _cup2, but it sets the dynamo flag.
    /// </summary>
    public void _cup3()
    {
        if (PlayerPrefs.GetInt("coins") >= 15000)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 15000);
            PlayerPrefs.SetInt("dynamo", 1);
        }
    }
    /// <summary>
    /// Clears the shared opponent, so _team_play will not load a match with an earlier choice.
    /// </summary>
    public void _btn ()
	{
		opponent_team = string.Empty;
	}
}
