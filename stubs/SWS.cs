// Stand-in for the SWS waypoint-path asset: only splineMove's `enabled` is used, so it is a plain behaviour.
namespace SWS
{
    public class splineMove : UnityEngine.MonoBehaviour { }
}
