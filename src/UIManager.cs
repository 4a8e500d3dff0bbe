using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    // Menu panels: start menu, galaxy selection, options, game over, leaderboard, yes/no.
    public GameObject[] panels;

    public bool IsUIActive
    {
        get
        {
            foreach (GameObject panel in panels)
            {
                if (panel != null && panel.activeInHierarchy)
                    return true;
            }
            return false;
        }
    }
}
