/*
 * Holds static flags shared by the scripts; PlayerPawn.Start resets both each round.
 */
using UnityEngine;

public class Manager : MonoBehaviour {
	public static bool GameEnd = false;
	public static bool GameStarted;
}
