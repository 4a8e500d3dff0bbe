/*
 * Fires laser shots, each drawn as a two-point line renderer that travels along the gun's forward
 * axis. shoot gets a fixed end point from getOneShoot, draws the first frame and queues the shot.
 * FixedUpdate moves each queued shot forward and destroys its line once the segment's back end
 * passes the end. Normal shots raycast and deal damage at the moment of firing. With hitOnCollide,
 * the shot sweeps a ray between frames and stops on the first solid collider it meets. DoDamage
 * handles damage, score, explosions and shake, or pushes asteroids that took no damage.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof (LineRenderer))]
public class LaserBeam : MonoBehaviour {
    // When set, the laser travels and stops on the first thing it hits (remote mines)
    public bool hitOnCollide;
    public Material[] materials;
    public AudioClip[] fireSounds;
    public AudioClip[] explosionOnHitSounds;
    public GameObject[] endEffect;
    public GameObject[] explosionsEffect;

    public float laserWidth = 1f;
    public float lenghtLaser = 10f;
    public float maxLength = 50f;
    public float speed = 1f;
    public Color color = Color.red;
    public float timeToReload = 1f;
    public int damage = 1;

    /// <summary>
    /// Per-shot state. currentPosition is how far the back end has moved from start, and
    /// startEndDistance is the travel limit. previousEnd is where the last sweep stopped and is
    /// used only with hitOnCollide.
    /// </summary>
    private class OneShoot {
        public LineRenderer lineRenderer;
        public Vector3 start;
        public Vector3 end;
        public Vector3 direction;
        public float currentPosition;
        public float startEndDistance;
        public Vector3 previousEnd;
        public bool hitOnCollide;
    }
    private List<OneShoot> lasersInProgress = new List<OneShoot>();

    private bool renderShootWithoutPosition(OneShoot o) {
        // The front end sits lenghtLaser ahead of the back end but never past o.end. For example,
        // with length 10, the back at 45 and the end at 50, the front is drawn at 50, not 55.
        var start = o.start + o.direction * o.currentPosition;
        Vector3 end;
        if (lenghtLaser > (start - o.end).magnitude) {
            end = o.end;
        } else {
            end = start + (o.direction * lenghtLaser);
        }

        // If we do a special weapon, then the laser stop when it hit something
        if (o.hitOnCollide) {
            // Sweeps only the distance the front moved since the last frame. A zero move ends the
            // shot, and that also happens once the front is pinned at o.end.
            var d = (o.previousEnd - end).magnitude;
            if (d <= 0f) return false;
            // Sorted by distance so the nearest solid collider is the one that stops the beam.
            var hits = Physics.RaycastAll(o.previousEnd, o.direction, d).OrderBy(h => h.distance).ToArray();
            o.previousEnd = end;
            for (int i = 0; i < hits.Length; i++) {
                // Triggers are skipped so only solid colliders stop the beam: it ends at the hit
                // point, hitOnCollide is cleared and no further damage is done.
                if (!hits[i].collider.isTrigger) {
                    o.end = hits[i].point;
                    end = o.end;
                    o.startEndDistance = (o.end - o.start).magnitude;
                    o.hitOnCollide = false;
                    DoDamage(hits[i]);
                    break;
                }
            }
        }
        
        // The shot stays alive while its back end is short of startEndDistance. For example, a
        // distance of 50 at speed 20 lasts about 2.5 seconds.
        if ((start - o.start).magnitude < o.startEndDistance) {
            o.lineRenderer.SetPosition(0, start);
            o.lineRenderer.SetPosition(1, end);
            return true;
        }

        return false;
    }

    private bool renderShoot(OneShoot o) {
        // Called from FixedUpdate, where Time.deltaTime is the fixed timestep, so speed is in
        // units per second.
        o.currentPosition += speed*Time.deltaTime;
        return renderShootWithoutPosition(o);
    }

    private void DoDamage(RaycastHit hit) {
        Destructible damageObject = hit.collider.gameObject.GetComponent<Destructible>();

        // Score, explosions and shake happen only when the hit object has a Destructible and
        // getDamage returns true. Otherwise the asteroid push below is tried.
        if (damageObject && damageObject.getDamage(damage)) {
            ScoreManager.Instance.GetCurrentGameScore().UpdateAsteroidDestroyed(damageObject);
            foreach (var obj in explosionsEffect) {
                var dets = obj.GetComponents<Detonator>();
                foreach (var det in dets) {
                    // The explosion size scales with the hit object's world scale. A lossyScale of
                    // (1,1,1) gives a length of about 1.73, so a size of about 34.6.
                    det.size =
                        hit.collider.gameObject.transform.lossyScale.magnitude * 20f;
                }
                Instantiate(obj, hit.collider.transform.position, Quaternion.identity);                
                // A random hit sound is played once for each entry in explosionsEffect, not once
                // per hit.
                AudioManager._this.PlaySound(explosionOnHitSounds[UnityEngine.Random.Range(0,explosionOnHitSounds.Length)]);
            }

            // Shake falls off linearly up to 500 units. At 100 units it is (500-100)/500 = 0.8,
            // and at 500 or more it is 0.
            float distToShake = Mathf.Clamp(500 - Vector3.Distance(transform.position,hit.collider.transform.position),0,500)/500;
            if (Player._this.isInternCamera)
                CameraManager.Instance.shake(0.2f, 0.05f * distToShake);
            else
                CameraManager.Instance.shake(0.2f, 1 * distToShake);
        }
        else {
            AsteroidsMoveStreight asteroid = hit.collider.gameObject.GetComponent<AsteroidsMoveStreight>();
            if (asteroid) {
                // Pushes the asteroid away from the player by 20% of the player controller's
                // maxVelocity.
                Vector3 pushDirection = (hit.point - Player._this.transform.position).normalized;
                asteroid.mVelocity += pushDirection*Player._this.ThisTransform.GetComponent<SpaceController>().maxVelocity * 0.2f;
            }
        }

        // End effects spawn at the hit point, facing back toward the gun, whether or not damage
        // was dealt.
        foreach (var obj in endEffect) {
            Instantiate(obj, hit.point, Quaternion.LookRotation(-transform.forward));
        }
    }

    private void FixedUpdate() {
        // Finished shots are gathered first, because removing from lasersInProgress while
        // iterating over it would throw.
        List<OneShoot> removeList = new List<OneShoot>();

        foreach (OneShoot o in lasersInProgress) {
            if (!renderShoot(o)) removeList.Add(o);
        }

        foreach (OneShoot o in removeList) {
            lasersInProgress.Remove(o);
            Destroy(o.lineRenderer.gameObject);
        }
    }

    public void shoot() {
        AudioManager._this.PlaySound(fireSounds[UnityEngine.Random.Range(0, fireSounds.Length)], 0.3f);
        OneShoot oneShoot = getOneShoot();

        // Draws the first frame at position 0 before queuing. The return value is ignored, so the
        // shot is queued even if it would end at once.
        renderShootWithoutPosition(oneShoot);
        // Add our laser to our list of laser in progress
        lasersInProgress.Add(oneShoot);
    }

    private OneShoot getOneShoot() {
        // Normal shots end at the nearest solid collider within maxLength and damage it at once.
        // hitOnCollide shots always aim at maxLength and deal damage later, during travel.
        var hitDistance = maxLength;
        if (!hitOnCollide) {
            var hits = Physics.RaycastAll(transform.position, transform.forward, maxLength).OrderBy(h => h.distance).ToArray();
            for (int i = 0; i < hits.Length; i++) {
                if (!hits[i].collider.isTrigger) {
                    hitDistance = hits[i].distance;
                    DoDamage(hits[i]);
                    break;
                }
            }
        }


        GameObject myLine = new GameObject("Laser");
        // Each line gets its own child object, so destroying that object removes just this shot.
        myLine.transform.parent = transform;

        OneShoot o = new OneShoot();

        var lr = myLine.AddComponent<LineRenderer>();
        lr.SetColors(color, color);
        lr.SetWidth(laserWidth, laserWidth);
        lr.SetVertexCount(2);

        // Reuses the material of the renderer on this object.
        lr.sharedMaterial = GetComponent<Renderer>().sharedMaterial;

        o.lineRenderer = lr;
        o.hitOnCollide = hitOnCollide;

        o.end = transform.position + transform.forward * hitDistance;
        o.start = transform.position;
        o.previousEnd = o.start;
        o.direction = (o.end - o.start).normalized;
        o.startEndDistance = (o.start - o.end).magnitude;
        o.currentPosition = 0;

        return o;
    }
}
