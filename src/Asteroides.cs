/*
 * Returns a pooled asteroid once it dies or falls too far behind the player. Each enable revives
 * it and registers it as its Destructible's listener, and leavingArea pushes it to Pool or,
 * without one, deactivates it.
 */
using UnityEngine;

/// <summary>
/// A pooled asteroid: revived when popped, back to its pool when dead or far behind the ship.
/// </summary>
public class Asteroides : MonoBehaviour, DestructibleInterface
{
    public PoolManagerBase Pool;
    public float distanceBehindToLeave = 1500;

    void OnEnable()
    {
        Destructible d = GetComponent<Destructible>();
        // The check keeps a reused asteroid from being registered twice.
        if (!d.privateDestructibleInterfacesListenner.Contains(this))
        {
            d.privateDestructibleInterfacesListenner.Add(this);
        }
        d.goAlive();
    }

    void FixedUpdate()
    {
        if (Player._this != null)
        {
            Vector3 toMe = transform.position - Player._this.transform.position;
            // The dot product measures the offset along the player's forward direction. An
            // asteroid 1600 units straight behind gives -1600 < -1500, so it leaves.
            if (Vector3.Dot(toMe, Player._this.ThisTransform.forward) < -distanceBehindToLeave)
            {
                leavingArea();
            }
        }
    }

    public void leavingArea()
    {
        if (Pool != null)
        {
            Pool.push(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void objectTakeDamage(GameObject theGameObject, int dmg)
    {
    }

    public void OnDeath(GameObject deadObject)
    {
        leavingArea();
    }

    public void OnAlive(GameObject aliveObject)
    {
    }
}
