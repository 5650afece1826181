using UnityEngine;

/// <summary>
/// One temple room. OpenDoor lowers its door over fDoorOpenTime seconds so the view can scroll on to
/// the next room; EnemyCount recounts the blocks left in it.
/// </summary>
public class TemplManager : MonoBehaviour 
{
	public GameObject m_Door;
	public float fDoorOpenTime = 2.0f;
	public float fDoorDepth = 3.0f;
	
	[HideInInspector]
	public bool bDoorOpen = false;
	
	private enumTemplState en_TemplState = enumTemplState.TEMPL_ACTIVATE;
	private float fDoorTime;
	private Vector3 vDoorStartPos;
	
	void Update () 
	{
		switch(en_TemplState)
		{
			case enumTemplState.TEMPL_ACTIVATE:
				en_TemplState = enumTemplState.TEMPL_IDLE;
				break;
				
			case enumTemplState.TEMPL_IDLE:
				break;
				
			case enumTemplState.TEMPL_OPEN_DOOR:
				fDoorTime += Time.deltaTime;
				if(fDoorTime > fDoorOpenTime)
				{
					fDoorTime = fDoorOpenTime;
					bDoorOpen = true;
					en_TemplState = enumTemplState.TEMPL_IDLE;
				}
				// The door sinks into the floor.
				m_Door.transform.localPosition = vDoorStartPos - Vector3.up * (fDoorDepth * fDoorTime / fDoorOpenTime);
				break;
		}
	}
	
	public void OpenDoor()
	{
		SoundManager.instance.PlaySound(enumSoundType.SOUND_TEMPL_DOOR_01);
		vDoorStartPos = m_Door.transform.localPosition;
		fDoorTime = 0.0f;
		bDoorOpen = false;
		en_TemplState = enumTemplState.TEMPL_OPEN_DOOR;
	}
	
	/// <summary>
	/// Sets the enemy counter to the blocks still standing in this room.
	/// </summary>
	public void EnemyCount()
	{
		GameParameter.instace.iEnemyCounter = GetComponentsInChildren<BlockProcessor>().Length;
	}
}
