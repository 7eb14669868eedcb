using UnityEngine;

public class PickupLaserBeam : MonoBehaviour {

    // Use this for initialization
    void Start () {
        //Move up at a constant speed
        InvokeRepeating("MoveUp", 0.05f, 0.05f);
        Destroy(gameObject, 6f);
    }

    //Called in Invoke, use Repeat to keep firing in use
    void MoveUp()
    {
        transform.Translate(Vector3.up * 0.1f);
    }
}
