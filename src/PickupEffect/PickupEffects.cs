/*
 * Turns collected pickups into their effects. The shield and dual cannon effects look up the
 * Player-tagged object on every call and do nothing when none exists. Score goes to the
 * GameWatcher on the GameController-tagged object.
 */
using UnityEngine;

namespace PickupEffect
{
    //Static class for handling pickup effects
    public static class PickupEffects
    {
        //Incomming duaration
        public static void ApplyShieldEffect(float duration)
        {
            //Find the player game object
            if(GameObject.FindGameObjectWithTag("Player") != null)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerWatcher>().ShieldUp(duration);
            }
        }

        //Upgrade player gun to dual cannons
        public static void ApplyDualCannonEffect(float duration)
        {
            if (GameObject.FindGameObjectWithTag("Player") != null)
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerWatcher>().DualCannonUp(duration);
            }
            Debug.Log("Dual duration: " + duration);
        }

        //Intantiated laser beam
        public static void CreateLaserBeam(string laserPath)
        {
            // The beam spawns at a fixed point, x 0 and y -5, wherever the pickup was.
            Object.Instantiate(Resources.Load(laserPath), new Vector3(0, -5f, 0), Quaternion.identity);
        }

        public static void UpdateScore(int value)
        {
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GameWatcher>().UpdateScore(value, false);
        }
    }
}
