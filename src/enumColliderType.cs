/*
 * Names collider material kinds, numbered from zero in declaration order.
 */
using UnityEngine;

public enum enumColliderType
{		
	
	COLLIDER_STONE = 0,
	COLLIDER_METALL,
	COLLIDER_WOOD,
	
	COLLIDER_ENERGY,
	
		COLLIDER_JUG,
	COLLIDER_SPIRIT_JUG,
	COLLIDER_SARCOPFAGUS
		
}
