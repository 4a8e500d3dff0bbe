/*
 * Calls the game-over screen's win when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class WinPlanets : MonoBehaviour 
{
	private void OnTriggerEnter( Collider other)
    {
		if (other.tag=="Player")
		{
            Singleton<Assets.ResourcesPerso.Scripts.UI.UIGameOver>.Instance.win();
		}
    }

}
