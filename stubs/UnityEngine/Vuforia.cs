// Stand-in for Vuforia's base behaviours: no camera; the host tells the cloud one which target it sees.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
    public class CylinderTargetAbstractBehaviour : MonoBehaviour { }

    public class TargetSearchResult
    {
        public string TargetName;
    }

    public interface ICloudRecoEventHandler
    {
        void OnNewSearchResult(TargetSearchResult targetSearchResult);
    }

    public class CloudRecoAbstractBehaviour : MonoBehaviour
    {
        List<ICloudRecoEventHandler> handlers = new List<ICloudRecoEventHandler>();

        public void RegisterEventHandler(ICloudRecoEventHandler handler) { handlers.Add(handler); }

        // The host's "the camera sees target NAME".
        public void SeeTarget(string targetName)
        {
            foreach (ICloudRecoEventHandler h in handlers.ToArray())
                h.OnNewSearchResult(new TargetSearchResult { TargetName = targetName });
        }
    }
}
