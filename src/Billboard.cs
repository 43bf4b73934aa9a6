using UnityEngine;

/// <summary>
/// Points the object the same way as the camera each frame, after the camera has moved in its own
/// Update.
/// </summary>
public class Billboard : MonoBehaviour
{
    // Update is called once per frame
    void LateUpdate()
    {
        transform.forward = Camera.main.transform.forward;
    }
}
