/*
 * Names five background-music categories, numbered 0 to 4 in declaration order.
 */
using UnityEngine;

public enum BGMType {
	Title,
	InGame,
	GameOver,
	GameClear,
	Special,
}
