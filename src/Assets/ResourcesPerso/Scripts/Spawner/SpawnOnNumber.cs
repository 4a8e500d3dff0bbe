/*
 * Keeps a field of moving objects filled around this transform, taking them from a pool. myStart
 * scales the configured speed range by the difficulty factor and starts a coroutine that calls
 * spawn while the pool's spawned count stays under a cap that also scales with difficulty. spawn
 * pops an object and looks for an uncrowded point in a spherical shell around the transform. If it
 * finds one, it places the object there and gives it torque and a straight-line velocity; if not,
 * it kills the object without animation. Awake and OnEnable decide whether the object waits for
 * myStart or starts on its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Assets.ResourcesPerso.Scripts.Spawner
{
    public class SpawnOnNumber : MonoBehaviour
    {
    

        /// <summary>
        /// Speed range that spawn actually uses; myStart recomputes it from the Origine values, and
        /// it stays zero until then.
        /// </summary>
        private float velocityMin = 0f;
        private float velocityMax = 0f;

        public float distanceToSpawnMin = 2000f;
        public float distanceToSpawnMax = 2000f;
        public float velocityMinOrigine = 0;
        public float velocityMaxOrigine = 0;

        public float spawnNumber = 1000.0f;

        public bool playOnEnable = false;
        public bool isRandomVelocityDirection = true;
        public bool checkColisionWhenSpawn = true;
        public bool randomStageToSpawn = false;

        public PoolManagerBase pool;

        private Vector3 randomDir;
        private Vector3 velDir;
        private Vector3 randomRotDir;

        private Vector3 spawnPoint;
        private Collider[] hitColliders;
        private int colCount;

        private GameObject p;

        protected float minFPS = 20.0f;

        public float getVelocityMin()
        {
            return velocityMin;
        }
        public float getVelocityMax()
        {
            return velocityMax;
        }

        void OnEnable()
        {
            if (playOnEnable)
            {
            myStart();
            }
        }

        public void myStart()
        {
            Debug.Log("start");
            // The object is activated first because StartCoroutine cannot run on an inactive
            // GameObject.
            gameObject.SetActive(true);
            // Example: an origin of 2, a difficulty factor of 0.5 and a coefSpeedPlayer of 1 give
            // 2 × 0.5 × 7 × 1 = 7.
            velocityMin = velocityMinOrigine * Singleton<ScoreManager>.Instance.getDifficultyFactor() * 7 * Singleton<GameManager>.Instance.coefSpeedPlayer;
            velocityMax = velocityMaxOrigine * Singleton<ScoreManager>.Instance.getDifficultyFactor() * 7 * Singleton<GameManager>.Instance.coefSpeedPlayer;
            StartCoroutine(spawnAsteroidesAroundTarget());
        }

        public void myStop()
        {
            StopAllCoroutines();
            gameObject.SetActive(false);
        }

        void Awake()
        {
            // Unless playOnEnable is set, the object starts inactive and only runs after myStart
            // activates it.
            if(!playOnEnable)
                gameObject.SetActive(false);
        }

        protected virtual IEnumerator spawnAsteroidesAroundTarget()
        {

            while (true)
            {
                // The cap is spawnNumber × difficulty × 9, e.g. 1000 × 0.5 × 9 = 4500 objects;
                // above it the loop only waits.
                if (pool.currentSpawned <= spawnNumber * Singleton<ScoreManager>.Instance.getDifficultyFactor() * 9)
                {
                    spawn();
                }

                // A 0.01 s wait in practice resumes on the next frame, so at most one object is
                // added per frame.
                yield return new WaitForSeconds(0.01f);
            }
        }


        protected void spawn()
        {
            

            // Takes either a random root index of the pool or always the last one.
            if (randomStageToSpawn)
            {
                p = pool.pop(UnityEngine.Random.Range(0, pool.roots.Count));
            }
            else
            {
                p = pool.pop(pool.roots.Count - 1);
            }


            // Allows up to 20 candidate points; -1 marks a found point, so after the loop success
            // (-1) and running out of tries (0) can be told apart.
            int numberTryToFind = 20;

            //find a free spawn place
            do
            {
                

                //Random position around target
                randomDir = UnityEngine.Random.onUnitSphere; //random direction to define position around target
                if (isRandomVelocityDirection)
                {
                    velDir = UnityEngine.Random.onUnitSphere;
                }
                else
                {
                    velDir = transform.forward;
                }

                randomRotDir = UnityEngine.Random.onUnitSphere;

                // The distance is uniform between the two radii, so when min and max are equal
                // (2000 by default) every point lies on one sphere.
                spawnPoint = transform.position + randomDir * (UnityEngine.Random.Range(distanceToSpawnMin, distanceToSpawnMax));

                colCount = 0;
                if (checkColisionWhenSpawn)
                {
                    // The probe radius follows the popped object's x scale; for example, a scale
                    // of 3 gives a radius of 66.
                    hitColliders = Physics.OverlapSphere(spawnPoint, p.transform.lossyScale.x * 22);
                    colCount = hitColliders.Length;
                }

                // Up to two overlapping colliders are tolerated; when collision checking is off
                // the count stays 0 and the first point is accepted.
                if (colCount <= 2 )
                {
                    // The place is valid
                    numberTryToFind = -1;
                }
                else
                {
                    // Place is too crowded
                    numberTryToFind--;
                }

            } while (numberTryToFind > 0);

            if (numberTryToFind == -1)
            {
                // Set final position
                p.transform.position = spawnPoint;

                //Random rotation and velocity
                if (!p.GetComponent<Rigidbody>().isKinematic)
                {
                    // Torque strength is drawn from the same range as the speed, but independently
                    // of it.
                    p.GetComponent<Rigidbody>().AddTorque(randomRotDir * UnityEngine.Random.Range(velocityMin, velocityMax));
                    float speed = UnityEngine.Random.Range(velocityMin, velocityMax);
                    p.GetComponent<AsteroidsMoveStreight>().mVelocity = velDir * speed;
                    
                }

            }
            else
            {
                // After 20 crowded tries, the popped object is disposed of through Destructible
                // instead of being left unplaced.
                p.GetComponent<Destructible>().goDeathNoAnimation();
            }
         }

        void OnDrawGizmos()
        {
            // Draws the inner and outer spawn radii in the editor view.
            Gizmos.DrawWireSphere(transform.position, distanceToSpawnMin);
            Gizmos.DrawWireSphere(transform.position, distanceToSpawnMax);
        }

        
    }
}
