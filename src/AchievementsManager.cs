using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Highest values reached, kept in PlayerPrefs ("Achievement" + ID name) so the menu can offer
/// Continue after a restart.
/// </summary>
public class AchievementsManager : Singleton<AchievementsManager>
{
    public enum AchievementID
    {
        Galaxy,
        Planets
    }

    public class Achievement
    {
        public int points;
    }

    private Dictionary<string, Achievement> _achievements;

    // Filled on first use, by ID name, from PlayerPrefs.
    public Dictionary<string, Achievement> Achievements
    {
        get
        {
            if (_achievements == null)
            {
                _achievements = new Dictionary<string, Achievement>();
                foreach (AchievementID id in System.Enum.GetValues(typeof(AchievementID)))
                {
                    Achievement a = new Achievement();
                    a.points = PlayerPrefs.GetInt("Achievement" + id, 0);
                    _achievements[id.ToString()] = a;
                }
            }
            return _achievements;
        }
    }

    public void GalaxyChanged(int galaxy)
    {
        Reach(AchievementID.Galaxy, galaxy);
    }

    public void NewPlanets(int planets)
    {
        Reach(AchievementID.Planets, planets);
    }

    private void Reach(AchievementID id, int value)
    {
        Achievement a = Achievements[id.ToString()];
        if (value <= a.points)
            return;
        a.points = value;
        PlayerPrefs.SetInt("Achievement" + id, value);
        PlayerPrefs.Save();
    }
}
