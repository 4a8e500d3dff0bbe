// Stand-in for the Detonator explosion effects kit (not available here): only its size.
using UnityEngine;

public class Detonator : MonoBehaviour
{
    public float size = 10f;
}
