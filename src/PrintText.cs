/*
 * A static switch, on until some code sets it off.
 */
using UnityEngine;

public class PrintText : MonoBehaviour
{
    public static bool isActive = true;
}
