using UnityEngine;
using Cinemachine;

public class AdjustCameraByPlayerScore : MonoBehaviour
{
    public CinemachineVirtualCamera VMCamera;
    CinemachineFramingTransposer transposer;
    Leader leader;
    // Start is called before the first frame update
    void Start()
    {
        leader = GetComponent<Leader>();
        transposer = VMCamera.GetCinemachineComponent<CinemachineFramingTransposer>();
    }

    // Update is called once per frame
    void Update()
    {
        transposer.m_CameraDistance = getDistance();
    }

    private int getDistance()
    {
        // Distance rises linearly from 35 at score 0 to 60 at score 100 and stays at 60 above
        // that. For example, score 40 gives 45.
        return (int)(35 + 25 * Mathf.Min(leader.Score / 100f, 1));
    }
}
