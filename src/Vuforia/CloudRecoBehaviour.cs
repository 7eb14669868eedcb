using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that registers at the Vuforia CloudRecoManager and receives feedback 
    /// from cloud about new VuforiaCloud targets and sends these target names to the CloudReco scene.
    /// </summary>
    public class CloudRecoBehaviour : CloudRecoAbstractBehaviour
    {
    }
}
