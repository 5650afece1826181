/*
 * Shared enums for menu panel selection and bonus kinds, each numbered from zero.
 */
using UnityEngine;

public enum enumOpenPanel
{
	PANEL_SELECT_DEFAULT = 0,
	PANEL_SELECT_OPTIONS,
	PANEL_SELECT_MARKET,
	PANEL_SELECT_LEVEL
}

public enum enum_Bonus 
{
	BONUS_NONE = 0,
	BONUS_RANDOM,
    BONUS_MIN_SIZE,
	BONUS_MAX_SIZE,
    BONUS_SPEED_MIN,
	BONUS_SPEED_MAX,
    BONUS_BALL_MIN,
	BONUS_BALL_MAX,
	BONUS_BALL_DESTROYER,
	BONUS_BALL_DOUBLE,
	BONUS_LIFE,
	BONUS_COIN,
		/// <summary>
		/// BONUS_LAST follows the twelve values before it, so its value is 12.
		/// </summary>
		BONUS_LAST
	
	};
