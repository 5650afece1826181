/*
 * Music clip ids used as MusicClip indices, with MUSIK_NULL at -1 meaning no track.
 */
using UnityEngine;

public enum enumMusikType
{
	MUSIK_NULL = -1,
	MUSIK_MENU = 0,
	MUSIK_THEME_1,
	MUSIK_THEME_2,
	MUSIK_THEME_3,
	MUSIK_THEME_4,
	MUSIK_THEME_5,
	MUSIK_THEME_6,
	MUSIK_THEME_LAST,
	MUSIK_AMBIENT_01,
	MUSIK_LAST
	
}
