// Stand-in for Cinemachine's virtual camera and confiner: plain holders of their settings.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform m_Follow;
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 10f };
        public Transform Follow { get => m_Follow; set => m_Follow = value; }
    }

    public class CinemachineConfiner : MonoBehaviour
    {
        public Collider m_BoundingVolume;
    }
}
