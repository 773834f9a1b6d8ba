/*
 * Each frame, converts a fixed horizontal field of view into the vertical fieldOfView the camera
 * uses, for its current aspect ratio.
 */
using UnityEngine;

namespace SoftMasking.Samples
{
    [RequireComponent(typeof(Camera))]
    public class HorizontalFovSetter : MonoBehaviour
    {
        public float horizontalFov;

        Camera _camera;

        public void Awake()
        {
            _camera = GetComponent<Camera>();
        }

        public void Update()
        {
            // Example: 90° horizontal at aspect 2 gives 2·atan(tan 45° / 2) ≈ 53.1° vertical.
            _camera.fieldOfView = 2f * Mathf.Atan(Mathf.Tan(horizontalFov * Mathf.Deg2Rad / 2f) / _camera.aspect) * Mathf.Rad2Deg;
        }
    }
}
