/*
 * Spawns asteroids at a steady rate that scales with difficulty. Frame time accumulates, and one
 * Spawn is issued for each whole interval it covers.
 */
using UnityEngine;
using System.Collections;

namespace Assets.ResourcesPerso.Scripts.Spawner
{
    public class SpawnOnTime : SpawnOnNumberAsteroidsLittle
    {
        private double _totalWaitedTime;
        public float FactorSpawnSpeed = 12;
        public double SpawnTime = 1000;

        protected override IEnumerator SpawnAsteroidesAroundTarget()
        {
            yield return null;
            while (true)
            {
                _totalWaitedTime += Time.deltaTime;

                // Example: SpawnTime 1000 at factor 1 with FactorSpawnSpeed 12 gives about 83.3
                // seconds between spawns. Doubling the factor halves the interval.
                double timeToSpawn = SpawnTime / (Singleton<ScoreManager>.Instance.getDifficultyFactor() * FactorSpawnSpeed);

                // A long frame may cover several intervals, so this loop catches up with one Spawn
                // per interval and keeps the remainder for the next frame.
                while (_totalWaitedTime > timeToSpawn)
                {
                    Spawn();

                    _totalWaitedTime -= timeToSpawn;
                }

                yield return null;
            }
        }
    }
}
