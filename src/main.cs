/*
 * Runs a batting match. A coroutine spawns a ball every four seconds, counts balls into overs and
 * shows one of the wickets at random. hit() plays a random swing animation and gives the batsman a
 * collider while the swing lasts. The run total, wicket and over counts live here, and game and
 * quick_player read them through the static instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class main : MonoBehaviour 
{
	public int vscore;
	public int player_count;
	public int over;
	public int over_count;

	/// <summary>
	/// Set in Start; ball and UI scripts reach the current match through it.
	/// </summary>
	public static main instance;

	public GameObject player;
	public bool hit_ball;

	public GameObject ball_prefabs;

	public Text player_score;
	public Text player_over;

	public GameObject[] wicket;

	public AudioSource shore;
	public AudioSource stump_sound;

	public Text show;

	public bool ball_throw;

	public Text coins;
	void Start () 
	{
		if (maenu.quick_play == false) 
		{
			// Cup matches take the batsman from tournament.instance; in quick play, quick_player
			// assigns it.
			player = tournament.instance.p;
		}
		vscore = 0;
		over = 0;
		over_count = 0;
		player_count = 0;
		instance = this;
		hit_ball = false;
		_callball ();
	}

	void Update () 
	{
		coins.text = string.Empty + PlayerPrefs.GetInt ("coins");
		// During a swing the collider is removed and re-added every frame, so it is rebuilt from
		// the current sprite. Otherwise there is no bat collider.
		if (hit_ball == true) 
		{
			Destroy (player.gameObject.GetComponent<PolygonCollider2D>());
			player.gameObject.AddComponent<PolygonCollider2D>();
		}
		else
		{
			Destroy (player.gameObject.GetComponent<PolygonCollider2D>());
		}
	}
	public void hit ()
	{
		// Further taps are ignored during a swing; _wait clears hit_ball after two seconds.
		if (hit_ball != true) 
		{
			hit_ball = true;
			int swing = UnityEngine.Random.Range (0, 3);
			if (swing == 0) 
			{
				player.GetComponent<Animator> ().Play ("hit");
			}

			if (swing == 1) 
			{
				player.GetComponent<Animator> ().Play ("six");
			}
			if (swing == 2) 
			{
				player.GetComponent<Animator> ().Play ("take");
			}
			StartCoroutine ("_wait");
		}

	}

	public IEnumerator _wait ()
	{
		yield return new WaitForSeconds (1.0f);
		player.GetComponent<Animator> ().Play ("idle");
		yield return new WaitForSeconds (1.0f);
		player.GetComponent<Animator> ().Play ("wait");
		hit_ball = false;
	}

	public void _callball ()
	{
		StartCoroutine ("_ball");
	}

	public IEnumerator _ball ()
	{
		yield return new WaitForSeconds (4.0f);
		// Setting ball_throw to true ends the cycle, because _callball is called again only inside
		// this branch.
		if (ball_throw == false) 
		{
			int res = UnityEngine.Random.Range (0, 3);
			if (over_count == 0) 
			{
				StartCoroutine ("_ballertype");
			}
			// _ballertype has already set its text by this point, since a started coroutine runs
			// up to its first yield. On the very first ball, this line overwrites that text.
			if (maenu.quick_play == false && over == 0 && over_count == 0) 
			{
				tournament.instance.show_popup.text = "FIRST OVER: MEDIUM PACE!";
			}
			for (int i = 0; i < wicket.Length; i++) 
			{
				wicket [i].SetActive (false);
			}
			// res is between 0 and 2, so wicket needs at least three entries.
			wicket [res].SetActive (true);

		

			Instantiate (ball_prefabs);


			// Six balls make an over. For example, over 0 with over_count 5 becomes over 1 with
			// over_count 0 after this ball.
			over_count++;
			if (over_count >= 6)
			{
				over++;
				over_count = 0;
			}
			_callball ();
		}
	}

	public void _play ()
	{
		Time.timeScale = 1;
	}

	public void _pause ()
	{
		Time.timeScale = 0;
	}

	public void _back ()
	{
		Application.LoadLevel ("main");
	}
	/// <summary>
	/// Called at over_count 0, the start of each over. It announces a random bowler type and clears
	/// the popup 1.5 seconds later.
	/// </summary>
	public IEnumerator _ballertype ()
	{
		if (maenu.quick_play == false) 
		{
			int res = UnityEngine.Random.Range (0, 3);
			if (res == 0) 
			{
				tournament.instance.show_popup.text = "NEXT OVER: SPINNER!";
			}
			if (res == 1) 
			{
				tournament.instance.show_popup.text = "NEXT OVER: FAST BOWLER!";
			}
			if (res == 2) 
			{
				tournament.instance.show_popup.text = "NEXT OVER: MEDIUM PACE!";
			}
			yield return new WaitForSeconds (1.5f);
			tournament.instance.show_popup.text = string.Empty;
		}
	}
}
