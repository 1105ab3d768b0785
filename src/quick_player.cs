/*
 * Spawns the chosen quick-play batsman into main and shows runs and the best score each frame.
 * After the first wicket, it saves a new best, adds the runs to coins, stops ball spawning and
 * opens the end popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class quick_player : MonoBehaviour 
{
	public GameObject[] player;
	public GameObject overpopup;

	public Text bestScore;

	public Text coins;

	public GameObject THAT;
	public Text show;
	void Start () 
	{
		main.instance.player = Instantiate (player [maenu.quick_player]);
		bestScore.text = "Best :" + PlayerPrefs.GetInt ("bestscore");

	}
	
	void Update () 
	{
		main.instance.player_score.text = "RUN :" + main.instance.vscore;
		coins.text = string.Empty + main.instance.vscore;
		if (main.instance.vscore >= PlayerPrefs.GetInt ("bestscore")) 
		{
			bestScore.text = "Best :" + main.instance.vscore;
		}
		// player_count is reset to 0 below, so this end-of-game block runs only once.
		if (main.instance.player_count == 1) 
		{
			if (main.instance.vscore >= PlayerPrefs.GetInt ("bestscore")) 
			{
				PlayerPrefs.SetInt ("bestscore", main.instance.vscore);
				show.text = PlayerPrefs.GetInt ("bestscore") + " Runs";
				THAT.SetActive (true);
			}
			else
			{
				show.text = "OOPS!";
				THAT.SetActive (false);
			}
					
			main.instance.player_count = 0;
			// Each run scored adds one coin to the stored balance.
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + main.instance.vscore);
			main.instance.ball_throw = true;
			overpopup.SetActive (true);
		}
	}
	public void _back ()
	{
		Application.LoadLevel ("quick");
	}
}
