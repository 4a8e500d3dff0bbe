using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Health, death and revival, told to listeners. State lives in field initialisers so it works
/// before Awake (the player's object is inactive at load).
/// </summary>
public class Destructible : MonoBehaviour
{
    public int MaximumHealth = 100;
    public int currentHealth = 100;
    // Damage dealt to the other Destructible on contact.
    public int collisionDamage = 10;
    public GameObject deathEffect;
    // Shown one by one as health falls.
    public GameObject[] dyingEffects = new GameObject[0];

    public List<DestructibleInterface> privateDestructibleInterfacesListenner = new List<DestructibleInterface>();

    bool _isAlive = true;
    public bool IsAlive
    {
        get { return _isAlive; }
    }

    /// <summary>
    /// Returns true only for the hit that kills.
    /// </summary>
    public bool getDamage(int dmg)
    {
        if (!_isAlive)
        {
            return false;
        }
        currentHealth = currentHealth > dmg ? currentHealth - dmg : 0;
        foreach (DestructibleInterface l in privateDestructibleInterfacesListenner.ToArray())
        {
            l.objectTakeDamage(gameObject, dmg);
        }
        updateDyingEffects();
        if (currentHealth > 0)
        {
            return false;
        }
        die(true, true);
        return true;
    }

    public void goDeathNoAnimation()
    {
        die(false, true);
    }

    public void goDeathNoAnimationNoBroadcastListenner()
    {
        die(false, false);
    }

    void die(bool effect, bool broadcast)
    {
        if (!_isAlive)
        {
            return;
        }
        _isAlive = false;
        if (effect && deathEffect != null)
        {
            Instantiate(deathEffect, transform.position, Quaternion.identity);
        }
        if (broadcast)
        {
            foreach (DestructibleInterface l in privateDestructibleInterfacesListenner.ToArray())
            {
                l.OnDeath(gameObject);
            }
        }
    }

    public void goAlive()
    {
        currentHealth = MaximumHealth;
        _isAlive = true;
        updateDyingEffects();
        foreach (DestructibleInterface l in privateDestructibleInterfacesListenner.ToArray())
        {
            l.OnAlive(gameObject);
        }
    }

    /// <summary>
    /// With n effects, effect i shows below (n-i)/(n+1) of full health: 2 effects show at 2/3 and 1/3.
    /// </summary>
    public void updateDyingEffects()
    {
        float ratio = (float)currentHealth / MaximumHealth;
        int n = dyingEffects.Length;
        for (int i = 0; i < n; i++)
        {
            if (dyingEffects[i] != null)
            {
                dyingEffects[i].SetActive(ratio < (float)(n - i) / (n + 1));
            }
        }
    }

    // Both sides get the message, so each takes the other's collision damage.
    void OnCollisionEnter(Collision c)
    {
        Destructible other = c.gameObject.GetComponent<Destructible>();
        if (_isAlive && other != null)
        {
            getDamage(other.collisionDamage);
        }
    }
}
