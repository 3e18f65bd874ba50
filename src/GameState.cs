/*
 * Lists game states; trailing MAX_NUMBER equals 4, the count of states before it.
 */
using UnityEngine;

public enum GameState {
	None,
	Title,
	InGame,
	Result,
	MAX_NUMBER,
}
