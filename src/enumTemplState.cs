using UnityEngine;

//all file in DT
internal enum enumTemplState
{
	TEMPL_ACTIVATE = 0,
	TEMPL_IDLE,
    TEMPL_OPEN_DOOR
}
