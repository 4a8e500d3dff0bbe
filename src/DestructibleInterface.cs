/*
 * Contract for objects that take integer damage and are told when they die or come alive.
 */
using UnityEngine;

public interface DestructibleInterface {

	void objectTakeDamage(GameObject theGameObject, int dmg);

	void OnDeath(GameObject deadObject);

	void OnAlive(GameObject aliveObject);
}
