/*
 * Attaches one integer value, set in the Unity inspector, to a die object.
 */
using UnityEngine;

public class DiceID : MonoBehaviour {

    public int diceIDValue;
}
