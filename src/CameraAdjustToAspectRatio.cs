using UnityEngine;

public class CameraAdjustToAspectRatio : MonoBehaviour
{
    /// <summary>
    /// With the defaults the main camera's aspect becomes 2/3 at start.
    /// </summary>
    public float a = 2;
    public float b = 3;
    void Start()
    {
        Camera.main.aspect = a/b;
    }
}
