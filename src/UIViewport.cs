using UnityEngine;

// Script that fits the camera's viewport to the on-screen area between two corner transforms,
// as seen through the source camera, and scales its orthographic size to the height of that area.
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
  public Camera sourceCamera;   // Camera providing the viewing dimensions
  public Transform topLeft, bottomRight;  // Transforms that mark the corners of the area to use
  public float fullSize = 1f; // Orthographic size when the area spans the full screen height

  Camera mCam;

  void Start()
  {
    mCam = camera;

    if (sourceCamera == null)
      sourceCamera = Camera.main;
  }

  void LateUpdate()
  {
    // Both corners are required; without them the camera keeps its last rect and size.
    if (topLeft != null && bottomRight != null)
    {
      Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
      Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
      // Screen fractions 0..1: x comes from the top-left corner, and y from the bottom-right
      // because screen y grows upward.
      Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
      // Example: a fullSize of 1 and an area half the screen tall give a size of 0.5.
      float size = fullSize * rect.height;
      if (rect != mCam.rect) mCam.rect = rect;
      if (mCam.orthographicSize != size) mCam.orthographicSize = size;
    }
  }
}
