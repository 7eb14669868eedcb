using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the BackgroundPlaneBehaviour
    /// </summary>    
    public class BackgroundPlaneBehaviour : BackgroundPlaneAbstractBehaviour
    {
    }
}
