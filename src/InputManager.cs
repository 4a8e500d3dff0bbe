/*
 * Finds the current touch with the given finger id, or returns a default Touch when no touch
 * matches.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

    public static UnityEngine.Touch GetTouchFromId(int id)
    {
        foreach (UnityEngine.Touch item in Input.touches)
        {
            if (item.fingerId == id)
            {
                return item;
            }
        }
        return default(Touch);
    }
    
}
