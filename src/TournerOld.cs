using UnityEngine;

/// <summary>
/// Orbits by reparenting this object under a created pivot. Target must be set before Start.
/// </summary>
public class TournerOld : MonoBehaviour
{
	public Transform target;
	private Vector3 oldTargetTransform;
	
	public float speedRotateSurElleMeme = 0f;
	public float speedRotateAroundTarget = 0f;
	
	private GameObject axesRotation;
	
	// Use this for initialization
	void Start ()
	{
		// Stores the target's position so each frame can add only how far the target moved.
		oldTargetTransform = target.transform.position;
		
		// Met a jour le vecteur forward de l'axesRotation en fonction des coordonnees locales de l'objet qu'elle tourne autour 
		Vector3 TargetToLookAt = (target.position - transform.position).normalized;
		
		axesRotation = new GameObject ("rotAxes");
		axesRotation.transform.parent = transform.parent;
		
		axesRotation.transform.position = transform.position;
		axesRotation.transform.rotation = transform.rotation;
		
		// Reparenting before the pivot turns keeps this object's world pose. The pivot then faces
		// the target.
		transform.parent = axesRotation.transform;
		
		axesRotation.transform.rotation = Quaternion.LookRotation (TargetToLookAt);
	}
	
	// Update is called once per frame
	void Update ()
	{
		//////////////////////////////////////////////////////////
		// /!\ axesRotation dois etre parent de cet objet /!\  ///
		/////////////////////////////////////////////////////////
		
		axesRotation.transform.position += target.transform.position - oldTargetTransform;
		oldTargetTransform = target.transform.position;
		
		
		// Tourne autour de la planete et met a jour la position et la rotation de axesRotation automatiquement
		axesRotation.transform.RotateAround(target.position, axesRotation.transform.up, speedRotateAroundTarget * Time.deltaTime);
		
		// Tourne sur elle meme
		transform.RotateAround(transform.position, Vector3.up, speedRotateSurElleMeme * Time.deltaTime);
	}
}
