/*
 * Drives the Victorious Cup bracket screen from saved progress. Update refreshes the player's flag
 * each frame and hides that team from the list, and the first time the opponent page is visible it
 * unlocks league buttons up to vteam or, once vallteam is set, fills in semi-final and final
 * opponents picked at random and stored so later visits show the same draw. _opponentselection
 * records a clicked league opponent, and _team_play picks the opponent for the current stage and
 * loads the match, whose result the tournament class writes back into these keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class victorious : MonoBehaviour {

	public GameObject parent;
	public Image team;
	public GameObject opponent_page;
	/// <summary>
	/// Guards the page setup so it runs once; nothing in this class sets it back to false.
	/// </summary>
	public bool oppo = false;
	public GameObject[] opponent_btn;
	public GameObject semiplayer1;
	public GameObject semiopponent1;
	public GameObject semiplayer2;
	public GameObject semiopponent2;
	public GameObject pfinal;
	public GameObject ofinal;
	public GameObject play_btn;
	
	void Start () {

		
	
	}
	
	// Update is called once per frame
	void Update () {
		team.sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("player_teamname"));
		// Hides the child whose name equals the player's team code, so the team is not offered as
		// its own opponent.
		for (int i = 0; i <parent.transform.childCount	; i++) {
			if (parent.transform.GetChild (i).name == PlayerPrefs.GetString ("player_teamname")) {
				parent.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		if (opponent_page.activeInHierarchy == true && oppo == false) {
			
			// Button index is tied to progress, so which button stands for which opponent follows
			// the order this call returns.
			opponent_btn = GameObject.FindGameObjectsWithTag ("opponent");
			if (PlayerPrefs.GetInt ("vallteam") == 0) {
				// Example with vteam 3: every button is greyed, buttons 0 to 3 become
				// interactable, and 0 to 2 get their Button component disabled, so only button 3
				// accepts clicks while beaten teams still look active.
				for (int i = 0; i < opponent_btn.Length; i++) {
					opponent_btn [i].GetComponent<Button> ().interactable = false;
				}
				for (int i = 0; i <= PlayerPrefs.GetInt ("vteam"); i++) {
					opponent_btn [i].GetComponent<Button> ().interactable = true;
				}
				for (int i = 0; i < PlayerPrefs.GetInt ("vteam"); i++) {
					opponent_btn [i].GetComponent<Button> ().enabled = false;
				}
			} else {
				play_btn.SetActive (true);
				for (int i = 0; i <= PlayerPrefs.GetInt ("vteam"); i++) {
					opponent_btn [i].GetComponent<Button> ().interactable = true;
					opponent_btn [i].GetComponent<Button> ().enabled = false;
				}
				// Random.Range(0, 6) gives 0 to 5, and the loop stores only the button at that
				// index, so with fewer buttons than that the key stays empty.
				if (PlayerPrefs.GetString ("vsemiteam1") == "") {
					int random = Random.Range (0, 6);
					for (int i = 0; i < opponent_btn.Length; i++) {
						if (i == random) {
							PlayerPrefs.SetString ("vsemiteam1", opponent_btn [i].name);
						}
					}
				}
				semiplayer1.GetComponent<Image>().color= Color.white;
				semiopponent1.GetComponent<Image>().color= Color.white;
				semiplayer1.GetComponent<Image> ().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("player_teamname"));
				semiopponent1.GetComponent<Image> ().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("vsemiteam1"));
				// vsemi reaches 2 once the first semi-final is won, and the second opponent is
				// drawn at that point.
				if (PlayerPrefs.GetInt ("vsemi") >= 2) {
					if (PlayerPrefs.GetString ("vsemiteam2") == "") {
						int random = Random.Range (0, 6);
						// Draws again while the first semi-final opponent comes up, so the two semis differ.
						while (random < opponent_btn.Length && opponent_btn [random].name == PlayerPrefs.GetString ("vsemiteam1")) {
							random = Random.Range (0, 6);
						}
						for (int i = 0; i < opponent_btn.Length; i++) {
							if (i == random) {
								PlayerPrefs.SetString ("vsemiteam2", opponent_btn [i].name);
							}
						}
					}
					semiplayer2.GetComponent<Image>().color= Color.white;
					semiopponent2.GetComponent<Image>().color= Color.white;
					semiplayer2.GetComponent<Image> ().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("player_teamname"));
					semiopponent2.GetComponent<Image> ().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("vsemiteam2"));
				}
				if (PlayerPrefs.GetInt ("vsemi") == 3) {
					if (PlayerPrefs.GetString ("vofinal") == "") {
						// The final opponent is one of the two semi-final teams, picked by a coin
						// flip from Random.Range(0, 2).
						int random = Random.Range (0, 2);
						if (random == 0) {
							PlayerPrefs.SetString ("vofinal",PlayerPrefs.GetString("vsemiteam1"));
						} else {
							PlayerPrefs.SetString ("vofinal",PlayerPrefs.GetString("vsemiteam2"));
						}
					}
					pfinal.GetComponent<Image>().color= Color.white;
					ofinal.GetComponent<Image>().color= Color.white;
					pfinal.GetComponent<Image> ().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("player_teamname"));
					ofinal.GetComponent<Image> ().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("vofinal"));
				}
				// Hides play once the cup has been won.
				if (PlayerPrefs.GetInt ("vcups") == 1) {
					play_btn.SetActive (false);
				}

			}
			oppo = true;
		}
	}
	public void _opponentselection(Button btn)
	{
		// Each listed code sets maenu.opponent_team to the button's name; any other name leaves
		// the previous value in place.
		switch (btn.name) {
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

		}
	}
	public void _team_play()
	{
		// This string must match the one tournament.Update compares against, or wins will not
		// advance this cup.
		maenu.play = "Victorious Cup";
		maenu.quick_play = false;
		// At vsemi 0 none of these cases applies, so the opponent is whatever _opponentselection
		// last stored.
		if (PlayerPrefs.GetInt ("vsemi") == 1) {
			maenu.opponent_team = PlayerPrefs.GetString ("vsemiteam1");
		}
		if (PlayerPrefs.GetInt ("vsemi") == 2) {
			maenu.opponent_team = PlayerPrefs.GetString ("vsemiteam2");
		}
		if (PlayerPrefs.GetInt ("vsemi") == 3) {
			maenu.opponent_team = PlayerPrefs.GetString ("vofinal");
		}
		// A stage key that was never filled returns an empty string, and the scene is then not
		// loaded.
		if (maenu.opponent_team != "") {
			Application.LoadLevel ("game");
		}
	}
}
