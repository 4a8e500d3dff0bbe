/*
 * Keeps a difficulty-scaled number of colliders near the spawner. The coroutine counts colliders
 * in a sphere and calls the inherited Spawn whenever the count is at or below the threshold.
 */
using UnityEngine;
using System.Collections;

namespace Assets.ResourcesPerso.Scripts.Spawner
{
    public class SpawnOnNumberLittle : SpawnOnNumberAsteroidsLittle
    {
        private int _actualAsteroidsCount;

        [Header("Spawn On Number Little")]
        public float SpawnNumberStart = 20;
        public float FactorDifSpawn = 10;

        protected override IEnumerator SpawnAsteroidesAroundTarget()
        {
            yield return null;
            while (true)
            {
                // The sphere has radius 2 × AreaOfSpawnCollisionDepth and is centred half a depth
                // behind the spawner. Every collider inside it counts, not only asteroids.
                _actualAsteroidsCount = Physics.OverlapSphere(transform.position + transform.forward * -0.5f * AreaOfSpawnCollisionDepth, AreaOfSpawnCollisionDepth * 2).Length;

                // Example with the defaults: at difficulty factor 1.5 the threshold is 20 + 1.5 ×
                // 10 = 35, so spawning continues until more than 35 colliders overlap.
                if (_actualAsteroidsCount <= SpawnNumberStart  + Singleton<ScoreManager>.Instance.getDifficultyFactor() * FactorDifSpawn)
                {
                    Spawn();
                }

                yield return new WaitForSeconds(0.001f);
            }
        }
    }
}
