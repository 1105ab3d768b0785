/*
 * Waits two seconds on the splash screen, then loads the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class splash : MonoBehaviour
{
	public IEnumerator Start () 
	{
		yield return new WaitForSeconds (2.0f);
		Application.LoadLevel ("main");
	}
	
	void Update () 
	{
	
	}
}
