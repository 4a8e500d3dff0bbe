/*
 * Spawns once immediately and then repeatedly, waiting between spawns for a time that shrinks as
 * difficulty grows.
 */
using UnityEngine;
using System.Collections;

namespace Assets.ResourcesPerso.Scripts.Spawner
{
    public class SpawnOnTimeNormal : SpawnOnNumber
    {

        private float _currentSpawnTime;

        public float FacteurDifficultySpawn = 10;

        protected override IEnumerator spawnAsteroidesAroundTarget()
        {
            while (true)
            {
                spawn();


                // The + 0.1 keeps the divisor above zero at factor 0. Example: spawnNumber 20 at
                // factor 0.9 gives 20 / (1.0 × 10) = 2 seconds.
                yield return new WaitForSeconds(spawnNumber/((Singleton<ScoreManager>.Instance.getDifficultyFactor() + 0.1f) * FacteurDifficultySpawn));
            }
        }

    }
}
