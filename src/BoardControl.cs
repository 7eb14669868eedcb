/*
 * Unity component holding inspector-assigned UI Text and GameObject references, with no behavior
 * of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class BoardControl : MonoBehaviour {

	public Text numberTxt;
	public Text nameTxt;
	public GameObject trophyImage;
	public Text scoreTxt;
}
