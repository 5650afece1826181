/*
 * Two game modes, with normal play as the zero default value.
 */
using UnityEngine;

public enum enumGameMode
{
	GAME_MODE_NORMAL = 0,
	GAME_MODE_PUMPKIN
}
