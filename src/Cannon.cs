/*
 * A Weapon subtype with an empty body, so it fires exactly as Weapon does.
 */
using UnityEngine;

public class Cannon : Weapon{}
