using UnityEngine;

/// <summary>
/// Each roll picks from 0 to dropRate minus 1, and only values below pickupCount drop something.
/// With 4 pickups and a dropRate of 64, the drop chance is 1 in 16.
/// </summary>
public class PickupGenerator : MonoBehaviour {

    //The higher the number the lower the drop rate
    //16 is one pick up, 16 * 2 is 2 pickups
    [Tooltip("A high int number for generating pickups. Best to use as (current pickup count * 16).")]
    public int dropRate;

    int pickupCount;

	// Use this for initialization
	void Start () {
        pickupCount = Resources.LoadAll("Pickups").Length;
    }

    //Take in Enemy current positon as spawn point
    public void SpawnPickup(Vector3 spawnPoint)
    {
        int index = Random.Range(0, dropRate);

        if(index <= pickupCount - 1)
        {
            // Pickup prefabs must be named 0, 1, 2 and so on in Resources/Pickups to match the
            // rolled index.
            Instantiate(Resources.Load("Pickups/" + index), spawnPoint, Quaternion.identity);
        }
    }
}
