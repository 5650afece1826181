using UnityEngine;

//all file in DT

public enum EnumSpellType
{
		SPELL_BAT_ROTATE = 0,
		SPELL_MIN_BALL,
		SPELL_BAT_SIZE_RANDOM,
		SPELL_DARK_CLOUD,
		SPELL_RANDOM_DIRECT,
		
		SPELL_BAT_SIZE_MIN   		
}
