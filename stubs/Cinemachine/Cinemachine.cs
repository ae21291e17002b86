// Stand-in for the Cinemachine camera package: a virtual camera whose components sit on its own
// object, and the framing transposer's distance. Nothing moves the engine's camera here.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public T GetCinemachineComponent<T>() => GetComponent<T>();
    }

    public class CinemachineFramingTransposer : MonoBehaviour
    {
        public float m_CameraDistance = 10;
    }
}
