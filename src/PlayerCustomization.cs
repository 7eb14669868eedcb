/*
 * Tracks the ship look: a colour picks a pair of sprite arrays, large ones for the preview in
 * shipSlot and small ones for the in-game ship, and one index selects from both.
 * GameWatcher.SpawnPlayer reads curShip when it creates the player. The index persists in the
 * "index" PlayerPrefs key; the colour isn't stored, so Awake starts from blue.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerCustomization : MonoBehaviour
{
    Sprite[] largeShips, smallShips;
    public Sprite[] blueShips;
    public Sprite[] blueSmallShips;
    public Sprite[] greenShips;
    public Sprite[] greenSmallShips;
    public Sprite[] redShips;
    public Sprite[] redSmallShips;
    public Sprite[] orangeShips;
    public Sprite[] orangeSmallShips;
    Sprite curColor;

    [HideInInspector]
    public Sprite curShip;

    [Tooltip("UI Image that will be used to display current ship look in player customization menu")]
    public Image shipSlot;
    int shipIndex;
    Sprite curDisplayShip;

  
    public void Awake()
    {
        largeShips = blueShips;
        smallShips = blueSmallShips;

        // The stored index must fit the blue arrays, and each colour's two arrays must match in
        // length, since both are read at one index.
        shipIndex = PlayerPrefs.GetInt("index", 0);
        curShip = smallShips[shipIndex];
        curDisplayShip = largeShips[shipIndex];
        shipSlot.sprite = curDisplayShip;
    }

    public void ChangeShipRight()
    {
        // Wraps forward: with four ships, index 3 goes to 0.
        if(shipIndex >= largeShips.Length - 1)
        {
            shipIndex = 0;
        }
        else
        {
            shipIndex += 1;
        }
        curShip = smallShips[shipIndex];
        curDisplayShip = largeShips[shipIndex];
        shipSlot.sprite = curDisplayShip;

        PlayerPrefs.SetInt("index", shipIndex);
        PlayerPrefs.Save();
    }

    public void ChangeShipLeft()
    {
        // Wraps back: index 0 goes to the last ship, 3 of four.
        if (shipIndex <= 0)
        {
            shipIndex = largeShips.Length - 1;
        }
        else
        {
            shipIndex -= 1;
        }
        curShip = smallShips[shipIndex];
        curDisplayShip = largeShips[shipIndex];
        shipSlot.sprite = curDisplayShip;

        PlayerPrefs.SetInt("index", shipIndex);
        PlayerPrefs.Save();
    }

    //Handling button click event for Ship Color change
    public void ChangeColor()
    {
        // The colour comes from the name of the clicked UI object; any name other than the four
        // below falls back to blue.
        string name = EventSystem.current.currentSelectedGameObject.name;
        switch (name)
        {
            case "Blue":
                largeShips = blueShips;
                smallShips = blueSmallShips;
                break;
            case "Green":
                largeShips = greenShips;
                smallShips = greenSmallShips;
                break;
            case "Red":
                largeShips = redShips;
                smallShips = redSmallShips;
                break;
            case "Orange":
                largeShips = orangeShips;
                smallShips = orangeSmallShips;
                break;
            default:
                largeShips = blueShips;
                smallShips = blueSmallShips;
                break;
        }

        // The index is kept across colours, and unlike the arrow handlers, nothing is saved here.
        shipSlot.sprite = largeShips[shipIndex];
        curShip = smallShips[shipIndex];
        curDisplayShip = largeShips[shipIndex];
    }
}
