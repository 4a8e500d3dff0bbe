/*
 * Holds one serialized integer, etage, and has no behaviour of its own.
 */
using UnityEngine;

public class PoolManagerDebug : MonoBehaviour {
	public int etage;
}
