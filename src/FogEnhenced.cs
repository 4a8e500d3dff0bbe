using UnityEngine;

// Scene fog for a phase (nebula): on with this density and colour, then off.
public class FogEnhenced : MonoBehaviour
{
    public float density = 0.01f;
    public Color color = Color.gray;

    public void MyStart()
    {
        RenderSettings.fog = true;
        RenderSettings.fogDensity = density;
        RenderSettings.fogColor = color;
    }

    public void MyStop()
    {
        RenderSettings.fog = false;
    }
}
