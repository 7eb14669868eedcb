using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the CylinderTargetBehaviour
    /// </summary>
    public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
    {
    }
}
