/*
 * One gameplay phase that follows the player and drives its child spawners and fog. MyStart
 * briefly starts and stops each spawner, starts the fog and runs warning. warning shows
 * WarningText, switches the turret-mode UI, waits warningTime, then plays the music and starts the
 * spawners. startNextPhase then waits a random duration, stops the phase and asks GameManager for
 * the next one. MyStop cancels pending coroutines and stops the fog and spawners.
 */
using UnityEngine;
using System.Collections;
using Assets.ResourcesPerso.Scripts.Spawner;
using Assets.ResourcesPerso.Scripts.UI;
using System.Collections.Generic;

public class GameManagerPhase : MonoBehaviour 
{
    public enum PhaseType
    {
        Nebula,
        Asteroids
    }

	public bool askIsTurretMode;
    public float probaToSpawn = 1;
    public float durationMin = 100;
    public float durationMax = 100;
    public float warningTime = 3;
    public AudioClip music;

    public UILabel textWarning;
    public UIFlyingShip uiFlyingShip;

    public string WarningText;
    public bool doBlink = true;

    IEnumerator warning()
    {
        textWarning.text = WarningText;
        textWarning.enabled = true;
        textWarning.gameObject.GetComponent<TweenAlpha>().enabled = doBlink;
		uiFlyingShip.askToChangeTurretModeUI (askIsTurretMode);

        yield return new WaitForSeconds(warningTime);


        textWarning.enabled = false;
		// The third argument rises with difficulty: 0.8 at factor 0 and 0.9 at factor 1.
		AudioManager._this.PlayMusic(music, true, 0.8f + 0.1f * Singleton<ScoreManager>.Instance.getDifficultyFactor());
        foreach (var res in GetComponentsInChildren<SpawnOnNumber>(true))
        {
            res.myStart();
        }
        foreach (var small in GetComponentsInChildren<SpawnOnNumberAsteroidsLittle>(true))
        {
            small.MyStart();
        }
        StartCoroutine(startNextPhase());
    }

    IEnumerator startNextPhase()
    {
        // Float Random.Range includes both ends, so with the default 100 and 100 each phase lasts
        // 100 seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(durationMin, durationMax));
        MyStop();
        Singleton<GameManager>.Instance.startNextPhase();
    }

    public void MyStart()
    {

        Debug.LogWarning("1compute " + SpawnOnNumberAsteroidsLittle.distanceSpawn);
        // Each spawner is started and stopped at once here; it only starts for real after the
        // warning delay.
        foreach (var res in GetComponentsInChildren<SpawnOnNumber>(true))
        {
            res.myStart();
            res.myStop();
        }
        foreach (var small in GetComponentsInChildren<SpawnOnNumberAsteroidsLittle>(true))
        {
            small.MyStart();
            small.MyStop();
        }
        Debug.LogWarning("2compute " + SpawnOnNumberAsteroidsLittle.distanceSpawn);

        foreach (var fog in GetComponentsInChildren<FogEnhenced>(true))
        {
            fog.MyStart();
        }

        StartCoroutine(warning());
        
    }

    public void MyStop()
    {
        // Also cancels warning and the phase timer, so a phase stopped through GameManager.Reset
        // never calls startNextPhase later.
        StopAllCoroutines();
        textWarning.enabled = false;
        foreach (var fog in GetComponentsInChildren<FogEnhenced>(true))
        {
            fog.MyStop();
        }
        foreach (var res in GetComponentsInChildren<SpawnOnNumber>(true))
        {
            res.myStop();
        }
        foreach (var small in GetComponentsInChildren<SpawnOnNumberAsteroidsLittle>(true))
        {
            small.MyStop();
        }
    }

    void FixedUpdate()
    {
        // Copying the player's pose each fixed step moves the child spawners and fog along with
        // the player.
        transform.position = Player._this.ThisTransform.position;
        transform.rotation = Player._this.ThisTransform.rotation;
    }
}
