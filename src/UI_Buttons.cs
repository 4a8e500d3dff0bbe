/*
 * Holding the fire button calls the weapon's shoot every frame while it stays pressed. The move
 * button only holds a controller reference.
 */
using UnityEngine;

public class fireButton : MonoBehaviour
{
    public WeaponsController weapon;


    private bool isPressed;

    void Update()
    {
        if (isPressed)
            weapon.shoot();
    }

    void OnPress(bool isPressed)
    {
        this.isPressed = isPressed;
    }
}
public class moveButton : MonoBehaviour
{
    public SpaceController controlleur;
}
