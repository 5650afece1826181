/*
 * Memory panel choices, where zero means no level panel.
 */
using UnityEngine;

public enum enumMemoryPanel
{
	PANEL_MEMORY_LEVEL_NONE = 0,
	PANEL_MEMORY_LEVEL_01,
	PANEL_MEMORY_LEVEL_02
}
