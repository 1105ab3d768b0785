/*
 * Moves the ball. It launches with a random velocity heading left and down, and records its own
 * displacement each physics step. It bounces off surfaces at the current speed. On reaching a
 * scoring object or a stump, it updates the shared main.instance state and destroys itself.
 */
using UnityEngine;

public class game : MonoBehaviour 
{
	Vector2 velocity;
	Vector2 lastPos;

	float speed = 7;
	void Start ()
	{
		// Both bounds of each range are negative, so the ball starts moving left and down before
		// it is scaled by speed.
		float x = Random.Range (-2.6f, -2.9f);
		float y = Random.Range (-0.1f, -0.9f);
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (x, y) * speed;
	}

	void FixedUpdate ()
	{
		Vector3 pos = transform.position;
		Vector2 positionXY = new Vector2 (pos.x, pos.y);

		// Displacement since the last physics step. OnCollisionEnter2D uses it as the incoming
		// direction when reflecting.
		velocity = positionXY - lastPos;
		lastPos = positionXY;
	}
	void OnCollisionEnter2D (Collision2D col)
	{
		// Hitting the bat raises speed to 9 for this ball's later bounces, but does not set a new
		// velocity here.
		if (col.gameObject.tag == "Player") 
		{
			speed = 9;
		}
		else
		{
			// Reflects the last measured direction about the first contact normal, then scales it
			// to speed, so every bounce leaves at the current speed.
			Vector3 norm = col.contacts [0].normal;
			Vector3 direction = velocity.normalized;
			Vector3 R = Vector3.Reflect (direction, norm).normalized;

			GetComponent<Rigidbody2D>().velocity = new Vector2 (R.x, R.y) * speed;
		}

		// Objects named 1, 2, 3, 4 and 6 add that many runs to vscore and remove the ball. Names 4
		// and 6 also show a banner and play a sound.
		if (col.gameObject.name == "1") 
		{
			main.instance.vscore = main.instance.vscore +1;
			Destroy (this.gameObject);
			main.instance.show.text = string.Empty;
		}
		else if (col.gameObject.name == "2") 
		{
			main.instance.vscore = main.instance.vscore +2;
			Destroy (this.gameObject);
			main.instance.show.text = string.Empty;
		}
		else if (col.gameObject.name == "3") 
		{
			main.instance.vscore = main.instance.vscore +3;
			Destroy (this.gameObject);
			main.instance.show.text = string.Empty;
		}
		else if (col.gameObject.name == "4") 
		{
			main.instance.vscore = main.instance.vscore +4;
			Destroy (this.gameObject);
			main.instance.show.text = "FOUR!";
			main.instance.shore.Play ();
		}
		else if (col.gameObject.name == "6") 
		{
			main.instance.vscore = main.instance.vscore +6;
			Destroy (this.gameObject);
			main.instance.show.text = "SIX!";
			main.instance.shore.Play ();
		}
		else if (col.gameObject.tag == "stump") 
		{
			main.instance.player_count = main.instance.player_count + 1;
			if (maenu.quick_play == false) 
			{
				tournament.instance.show_popup.text = "OUT BOWLED!";
				tournament.instance.resfresh = true;
			}
			Destroy (this.gameObject);
			main.instance.stump_sound.Play ();
		}
	}
}
