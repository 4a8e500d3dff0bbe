using UnityEngine;

/// <summary>
/// Provides an interface for handling pointer events. Anyone can implement something that
/// cares about pointing events. The work is actually done by a CardboardPointerListener.
/// </summary>
public interface ICardboardPointer {
  /// <summary>
  /// Called by CardboardPointerListener when gaze control is activated.
  /// </summary>
   void OnGazeEnabled();

  /// <summary>
  /// Called by CardboardPointerListener when gaze control is deactivated.
  /// </summary>
   void OnGazeDisabled();

  /// <summary>
  /// Called by CardboardPointerListener when the user begins looking at an interactive GameObject.
  /// </summary>
  /// <param name="camera">Camera used for the gaze. Can be null.</param>
  /// <param name="targetObject">The entered GameObject.</param>
  /// <param name="intersectionPosition">The 3D position of the entered intersection.</param>
   void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition);

  /// <summary>
  /// Called by CardboardPointerListener every frame the user is still looking at an
  /// interactive GameObject.
  /// </summary>
  /// <param name="camera">Camera used for the gaze. Can be null.</param>
  /// <param name="targetObject">The GameObject being stayed on.</param>
  /// <param name="intersectionPosition">The 3D position of the stayed intersection.</param>
   void OnGazeStay(Camera camera, GameObject targetObject, Vector3 intersectionPosition);

  /// <summary>
  /// Called by CardboardPointerListener when the user stops looking at an interactive GameObject.
  /// </summary>
  /// <param name="camera">Camera used for the gaze. Can be null.</param>
  /// <param name="targetObject">The exited GameObject.</param>
   void OnGazeExit(Camera camera, GameObject targetObject);

  /// <summary>
  /// Called by CardboardPointerListener when a trigger is detected, such as a screen touch.
  /// </summary>
  /// <param name="camera">Camera used for the gaze. Can be null.</param>
   void OnGazeTriggerStart(Camera camera);

  /// <summary>
  /// Called by CardboardPointerListener when the trigger is released.
  /// </summary>
  /// <param name="camera">Camera used for the gaze. Can be null.</param>
   void OnGazeTriggerEnd(Camera camera);
}
