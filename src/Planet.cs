/*
 * Shows a warning object while the player is inside this planet's trigger, and hides it when the
 * player leaves, dies, comes back alive, or has no health left at a physics step. In Start it
 * registers with the player's Destructible so that it receives the death and alive callbacks.
 */
using UnityEngine;

public class Planet : MonoBehaviour, DestructibleInterface
{
    public GameObject mWarningText;

    // Use this for initialization
	void Start ()
	{
	    Player._this.GetComponent<Destructible>().privateDestructibleInterfacesListenner.Add(this);
	}
	
	void OnTriggerEnter (Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            mWarningText.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            mWarningText.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        // This check runs every physics step, so the warning disappears as soon as the player's
        // health has reached zero.
        if(Player._this.GetComponent<Destructible>().currentHealth <= 0)
        {
            mWarningText.SetActive(false);
        }
    }

    /// <summary>
    /// Required by DestructibleInterface; damage to the player changes nothing here.
    /// </summary>
    public void objectTakeDamage(GameObject theGameObject, int dmg)
    {
    }

    public void OnDeath(GameObject deadObject)
    {
        mWarningText.SetActive(false);
    }

    public void OnAlive(GameObject aliveObject)
    {
        mWarningText.SetActive(false);
    }
}
