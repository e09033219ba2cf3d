// Stand-in for Cinemachine's virtual camera, so that the scripts build and run here.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow { get; set; }

        public Transform LookAt { get; set; }
    }
}
