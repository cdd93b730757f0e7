using UnityEngine;

public class CameraControler : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0, 3, -10);

    /// <summary>
    /// Keeps the camera at offset from the target. Public, so the bike can call it after each
    /// physics step.
    /// </summary>
    public void LateUpdate()
    {
        if (target != null)
        {
            transform.position = target.position + offset;
        }
    }
}
