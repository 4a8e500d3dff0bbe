/*
 * Points the prefab's Asteroides component at this pool, then runs the base pool's Start.
 */
using UnityEngine;

namespace Assets.ResourcesPerso.Scripts.Managers
{
	public class PoolManagerAsteroides : PoolManagerBase 
	{
		protected override void Start()
		{
			objectToInstantiate.GetComponent<Asteroides>().Pool = this;
			base.Start ();
		}

	}

}
