/*
 * A simpler batting loop. It spawns a ball every four seconds without end, shows runs and wickets
 * from static counters and plays a single fixed swing on each hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class main1 : MonoBehaviour 
{
	public static int vscore;
	public static int player_count;
	public static main1 instance;

	public GameObject player;
	public bool hit_ball;

	public GameObject ball_prefabs;
	public Text player_score;

	public Text show;
	void Start () 
	{
		
		instance = this;
		hit_ball = false;
		_callball ();
	}

	void Update () 
	{
		// The batsman is found by tag every frame, so an object tagged Player must exist.
		player = GameObject.FindGameObjectWithTag ("Player");
		player_score.text = vscore + "/" + player_count;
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
		// A swing lasts two seconds, and taps are ignored until _wait clears hit_ball.
		if (hit_ball != true) 
		{
			hit_ball = true;
			player.GetComponent<Animator> ().Play ("hit");
			StartCoroutine ("_wait");
		}

	}

	public IEnumerator _wait ()
	{
		yield return new WaitForSeconds (2.0f);
		player.GetComponent<Animator> ().Play ("idle");
		hit_ball = false;
	}

	public void _callball ()
	{
		StartCoroutine ("_ball");
	}

	/// <summary>
	/// There is no stop condition; every spawn schedules the next.
	/// </summary>
	public IEnumerator _ball ()
	{
		yield return new WaitForSeconds (4.0f);

		Instantiate (ball_prefabs);

		_callball ();
	}

	public void _play ()
	{
		Time.timeScale = 1;
	}

	public void _pause ()
	{
		Time.timeScale = 0;
	}
}
