/*
 * Names effect kinds as consecutive integers from zero, BALL_TO_LEVEL_BOUND through GET_MAGIC.
 */
using UnityEngine;

public enum EnumEffectType
{		
	BALL_TO_LEVEL_BOUND = 0,
    EXPLODE_SMOKE,
	BIG_ASHES_CLOUD,
	FLASH,
	FLASH_AND_SPARK,
	ELECTRIC_SPARK,
		BLOCK_EXPLODE,
 	SPIRIT_JUG_DEATH,
	GHOST_ARISE,
	GET_BONUS,
	GET_MAGIC
}
