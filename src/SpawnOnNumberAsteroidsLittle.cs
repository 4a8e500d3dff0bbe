/*
 * Provides the shared machinery for asteroid spawners. Awake hides the spawner and creates its
 * helper points. MyStart activates it, starts the subclass's timing coroutine, and sets speed and
 * area from difficulty. MyStart also places an impact point ahead of the player and moves the
 * spawner beyond it. Each Spawn picks a point around the player, skips crowded spots, and launches
 * a pooled asteroid. MyStop ends the coroutines and hides the spawner again.
 */
using UnityEngine;
using System.Collections;

public abstract class SpawnOnNumberAsteroidsLittle : MonoBehaviour
{

    [Header("Spawn Init")]
    public PoolManagerBase Pool;
    public bool RandomStageToSpawn;
    [Header("Area")]
    public float AreaOfSpawnMaxOrig;
    public float AreaOfSpawnCollisionDepthOrigin;
    public float mSafeSpawnDistance;
    [Header("Speed and direction")]
    public float VelocityMinOrigine;
    public float VelocityMaxOrigine;
    [Header("Spawn factor")]
    public bool IsAreaOfSpawnMaxDifficultyFactor;
    private float _areaOfSpawnMax;
    protected float AreaOfSpawnCollisionDepth;
    /// <summary>
    /// This value is static, so all spawners share it and each MyStart overwrites it.
    /// </summary>
    public static float currentImpactDelay = 3;

    public float _velocityMin { get; private set; }
    public float _velocityMax { get; private set; }

    // Debug
    public static float distanceSpawn;

    private GameObject _impactPos;
    private GameObject _spawningPoint;
    private Vector3 _velDir;
    private Vector3 _randomRotDir;
    private Collider[] _hitColliders;
    private int _colCount;
    public float impactDelay = 3;
    public bool IsRandomVelocityDirection = true;
    public float AreaRandomVelocityDirection = 200;
    public bool CheckColisionWhenSpawn = true;
    public bool IsSpawnPositionChangedByVelocity = true;
    [SerializeField]
    private float AreaOfSpawnFactorDifficulty = 4;
    public float FactorSpeed = 7;
    private GameObject _p;

    void OnEnable()
    {
    }

    public void MyStart()
    {
        currentImpactDelay = impactDelay;
        
        print(this + " start");
        // The object must be active before StartCoroutine. The subclass coroutines first yield
        // once, so the velocities and areas computed below are set before their first Spawn.
        gameObject.SetActive(true);

        StartCoroutine(SpawnAsteroidesAroundTarget());

        // Example: VelocityMinOrigine 1 at difficulty factor 2, FactorSpeed 7 and coefSpeedPlayer
        // 1 gives a minimum speed of 14.
        _velocityMin = VelocityMinOrigine * Singleton<ScoreManager>.Instance.getDifficultyFactor() * FactorSpeed* Singleton<GameManager>.Instance.coefSpeedPlayer;
        _velocityMax = VelocityMaxOrigine * Singleton<ScoreManager>.Instance.getDifficultyFactor() * FactorSpeed * Singleton<GameManager>.Instance.coefSpeedPlayer;

        // The impact point is where the player would be after currentImpactDelay seconds at
        // maximum velocity straight ahead. Example: 50 × 3 = 150 units.
        float impactDistance = Player._this.ThisTransform.GetComponent<SpaceController>().maxVelocity * currentImpactDelay;
        _impactPos.transform.position = Player._this.ThisTransform.position + Player._this.ThisTransform.forward * impactDistance;

        if (IsSpawnPositionChangedByVelocity)
        {
        float meanVelocity = (_velocityMin + _velocityMax) / 2;
            // The spawner moves along its own forward past the impact point by the distance a
            // mean-speed asteroid covers in impactDelay, plus mSafeSpawnDistance.
            transform.position = _impactPos.transform.position + transform.forward * meanVelocity * impactDelay + transform.forward * mSafeSpawnDistance;
        }
        else
        {
            transform.position = _impactPos.transform.position + transform.forward * mSafeSpawnDistance;
        }

        distanceSpawn = Vector3.Distance(transform.position, Player._this.transform.position);

        // Facteur difficulté
        if (IsAreaOfSpawnMaxDifficultyFactor)
        {
            // Both the spread angle and the collision depth grow linearly with difficulty.
            // Example: factor 2 with AreaOfSpawnFactorDifficulty 4 multiplies the original values
            // by 8.
            _areaOfSpawnMax = AreaOfSpawnMaxOrig * Singleton<ScoreManager>.Instance.getDifficultyFactor() * AreaOfSpawnFactorDifficulty;
            AreaOfSpawnCollisionDepth = AreaOfSpawnCollisionDepthOrigin * Singleton<ScoreManager>.Instance.getDifficultyFactor() * AreaOfSpawnFactorDifficulty;
        }
        else
        {
            _areaOfSpawnMax = AreaOfSpawnMaxOrig;
            AreaOfSpawnCollisionDepth = AreaOfSpawnCollisionDepthOrigin;
        }
    }

    public void MyStop()
    {
        StopAllCoroutines();
        gameObject.SetActive(false);
    }


    void Awake()
    {
        // The spawner stays inactive until MyStart.
        gameObject.SetActive(false);
        // Initialisation du point de Spawn
        _spawningPoint = new GameObject("SpawnOnNumberSpawningPoint");
        // The spawning point is a child and moves with the spawner.
        _spawningPoint.transform.parent = transform;
        _impactPos = new GameObject("impactPos");
        // The impact point is parented to the spawner's parent, so repositioning the spawner in
        // MyStart does not drag it along.
        _impactPos.transform.parent = transform.parent;
    }

    protected abstract IEnumerator SpawnAsteroidesAroundTarget();


    protected void Spawn()
    {
        // Up to five candidate points are tried. A successful spawn sets this to 0 and ends the
        // loop. Five crowded candidates in a row mean nothing spawns on this call.
        int numberOfLoopIfHaveCollision = 5;
        do
        {
            _randomRotDir = Random.onUnitSphere;

            _spawningPoint.transform.position = transform.position;
            // The point starts at the spawner facing the player. It then swings around the player
            // about a random axis by up to _areaOfSpawnMax degrees, which keeps its distance to
            // the player.
            _spawningPoint.transform.LookAt(Player._this.transform);
            // random arounder planeToReach
            _spawningPoint.transform.RotateAround(Player._this.transform.position, Random.onUnitSphere, Random.Range(0f, _areaOfSpawnMax));

            // random position front and back
            _spawningPoint.transform.position += -1 * _spawningPoint.transform.forward;

            // Calcul velocity direction
            if (IsRandomVelocityDirection)
            {
                _velDir = Random.onUnitSphere;
            }
            else
            {
                // When not random, the asteroid is aimed at a random spot within
                // AreaRandomVelocityDirection × coefSpeedPlayer of the impact point.
                Vector3 velDirDest = _impactPos.transform.position + Random.onUnitSphere * Random.Range(0f, AreaRandomVelocityDirection * Singleton<GameManager>.Instance.coefSpeedPlayer);
                _velDir = (velDirDest - _spawningPoint.transform.position).normalized;
            }

            _colCount = 0;
            if (CheckColisionWhenSpawn)
            {
                // check collision
                _hitColliders = Physics.OverlapSphere(_spawningPoint.transform.position, 50);
                _colCount = _hitColliders.Length;
            }
            // Up to two colliders within 50 units still count as free space.
            if (_colCount <= 2)
            {
                numberOfLoopIfHaveCollision = 0;


                if (RandomStageToSpawn)
                {
                    // The asteroid comes either from a random pool root or always from the last
                    // root.
                    _p = Pool.pop(Random.Range(0, Pool.roots.Count));
                }
                else
                {
                    _p = Pool.pop(Pool.roots.Count - 1);
                }

                _p.transform.position = _spawningPoint.transform.position;
                _p.transform.rotation = Random.rotation;

                // Turn asteroid on spawn
                _p.GetComponent<Rigidbody>().AddTorque(_randomRotDir * Random.Range(_velocityMin, _velocityMax));

                // Rigid body and velocity
                float velocityNorme = Random.Range(_velocityMin, _velocityMax);
                // Kinematic bodies are not moved by physics, so their velocity goes to
                // AsteroidsMoveStreight instead of the Rigidbody.
                if (_p.GetComponent<Rigidbody>().isKinematic)
                {
                    _p.GetComponent<AsteroidsMoveStreight>().mVelocity = _velDir * velocityNorme;
                }
                else
                {
                    _p.GetComponent<Rigidbody>().velocity = _velDir * velocityNorme;
                }
            }
            else
            {
                numberOfLoopIfHaveCollision--;
            }

        } while (numberOfLoopIfHaveCollision > 0);
    }
}
