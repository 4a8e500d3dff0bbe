/*
 * Holds three hint messages, each shown through the shared UIYesNo dialog as a single-button
 * prompt with no callbacks. They tell the player how to move, how to handle an asteroid field and
 * how to cross a nebula. Start does nothing.
 */
using UnityEngine;

public class Tutorial : Singleton<Tutorial>
{
    // Use this for initialization
    void Start()
    {
    }

    void StartGame()
    {
        Singleton<UIYesNo>.Instance.Activate(
                    null,
                    null,
                    "Touch to Move - Reach the targeted planet",
                    yesCancel: false,
                    _viewZoomForce: true);
    }
    void AsteroidsField()
    {
        Singleton<UIYesNo>.Instance.Activate(
                    null,
                    null,
                    "Dodge or destroy these dangerous asteroids ! - Reach the targeted planet",
                    yesCancel: false,
                    _viewZoomForce: true);
    }
    void Nebula()
    {
        Singleton<UIYesNo>.Instance.Activate(
                    null,
                    null,
                    "Find you path in this madness - Reach the targeted planet",
                    yesCancel: false,
                    _viewZoomForce: true);
    }

}
