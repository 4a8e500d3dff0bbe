using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fires the lasers it holds, each at most once per its timeToReload, while laser power lasts.
/// </summary>
public class WeaponsController : MonoBehaviour
{
    // 0..100; the HUD shows laserPower / 100.
    public float laserPower = 100;
    public float costPerShot = 5;
    public float refillPerSecond = 20;

    Dictionary<LaserBeam, float> _lastShot = new Dictionary<LaserBeam, float>();

    public void shoot()
    {
        foreach (LaserBeam laser in GetComponentsInChildren<LaserBeam>())
        {
            float last;
            bool ready = !_lastShot.TryGetValue(laser, out last) || Time.time >= last + laser.timeToReload;
            if (ready && laserPower >= costPerShot)
            {
                _lastShot[laser] = Time.time;
                laserPower -= costPerShot;
                laser.shoot();
            }
        }
    }

    void Update()
    {
        laserPower = Mathf.Min(laserPower + refillPerSecond * Time.deltaTime, 100);
        if (Player._this != null && Player._this.AutoShoot)
        {
            shoot();
        }
    }
}
