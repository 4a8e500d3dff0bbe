/*
 * Moves the object along a closed loop around target and spins it about world up. CalculateFactor
 * derives the loop's size from the starting offset to the target. NextPoint maps an angle to a
 * point on that loop, and Update advances the angle each frame. OnChange recomputes these and can
 * build or remove a LineRenderer tracing the path.
 */
using UnityEngine;

public class Tourner : MonoBehaviour
{
	const int LineSize = 100;

    public Transform target;
	public float speedRotateSurElleMeme = 0f;
	public float speedRotateAroundTarget = 0f;
	public float collapsing;
	public bool drawnLine = false;

	private float _distancePlanetTarget;
	private float _factorX = 1;
	private float _factorZ = 1;
	private float _factorY = 1;
	private float _angle = 0;
	private float _speedAroundTargetStep = 1;
	private LineRenderer _line;

	// Use this for initialization
	void Awake ()
    {
		// The random starting angle falls between 0 and 2π.
		_angle = Random.Range (0f, Mathf.PI * 2 * 100)/100;

        OnChange();
	}

    public void OnChange()
    {

		if (target != null) {
			// The angular speed is atan(speed / distance) radians per second. Example: speed 10 at
			// distance 10 gives atan(1) ≈ 0.785.
			_speedAroundTargetStep = Mathf.Atan(speedRotateAroundTarget / (target.position - transform.position).magnitude);
			CalculateFactor ();
			// Calling Update directly places the object on its loop right away instead of waiting
			// for the next frame.
			Update ();
		}

		if (drawnLine) {
			if(!_line)
				{
					_line = gameObject.AddComponent<LineRenderer>();
					_line.SetVertexCount(LineSize);

					_line.SetColors(Color.cyan, Color.cyan);
					_line.SetWidth(0.1f, 0.1f);
					_line.sharedMaterial = new Material (Shader.Find ("Sprites/Default"));
				}
			// 99 points are spread over one turn, approximating 2π as 6.28. The last vertex
			// repeats angle 0 so the drawn loop closes.
			for(int t = 0; t < LineSize - 1; t++){
				float angle = (float)(6.28 * t / LineSize);
				_line.SetPosition(t, NextPoint(angle));
			}
			_line.SetPosition(LineSize - 1, NextPoint(0));
		}else if(_line){
			// The material created together with the line is destroyed with it.
			Destroy (_line.sharedMaterial);
			Destroy (_line);
		}
    }


    void Update()
    {

		_angle += Time.deltaTime * _speedAroundTargetStep;
		transform.position = NextPoint (_angle);
		transform.RotateAround(transform.position, Vector3.up, speedRotateSurElleMeme * Time.deltaTime);
	}


	Vector3 NextPoint(float a){
		// Example: at a = π/2, asins = 1/π ≈ 0.318. The height is then factorY × sin(0.318) ≈ 0.31
		// × factorY, and the horizontal radius shrinks by cos(0.318) ≈ 0.95.
		float asins = Mathf.Sin(a) / Mathf.PI;
		float x = target.position.x + _factorX * Mathf.Cos (asins) * Mathf.Cos(a);
		float y = target.position.y + _factorY * Mathf.Sin(asins);
		float z = target.position.z + _factorZ * Mathf.Cos (asins) * Mathf.Sin(a);
		return new Vector3 (x, y, z);
	}
	void CalculateFactor(){
        Vector3 directionPlanetToTarget = (target.position - transform.position);
        // The X radius is the starting distance to the target, and collapsing scales Z relative to
        // it.
        _factorX = directionPlanetToTarget.magnitude;
        _factorZ = _factorX;
        _factorY = directionPlanetToTarget.y * Mathf.PI;
		_factorZ *= collapsing;
	}
	void OnDrawGizmos(){
		// This draws an editor-only preview of the path while not playing.
		if (target!= null && !Application.isPlaying) {
			CalculateFactor();
			for (float t = 0;t<6.28; t+=0.2f) {
				Gizmos.color = Color.cyan;
				Gizmos.DrawLine (NextPoint (t), NextPoint (t+0.1f));
			}
		}
	}
}
