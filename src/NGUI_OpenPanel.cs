/*
 * Button handler that hides one panel, shows another and records the open panel type in
 * GameBarManager. iMemoryPanel 1 or 2 stores the hidden panel as the first- or second-level return
 * target, and a value of 0 or less clears both targets. Opening the market sets the market update
 * flag, and opening level select rechecks which levels are enabled.
 */
using UnityEngine;

public class NGUI_OpenPanel : MonoBehaviour 
{
	public GameObject OpenPanel;
	public GameObject ClosePanel;
	public enumOpenPanel en_OpenPanelType;
	public int iMemoryPanel;
	
	private void OnClick()
	{
		NGUITools.SetActive(ClosePanel, false);				
		NGUITools.SetActive(OpenPanel, true);
		GameBarManager.instance.en_OpenPanel = en_OpenPanelType;
		
		// Values above 2 store no return target and leave the existing ones unchanged.
		if(iMemoryPanel > 0)
		{
			if(iMemoryPanel == 1)
			{
				GameBarManager.instance.RootPanel_FerstLevel = ClosePanel;
				GameBarManager.instance.en_MemoryPanel = enumMemoryPanel.PANEL_MEMORY_LEVEL_01;
			}
			if(iMemoryPanel == 2)
			{
				GameBarManager.instance.RootPanel_SecondLevel = ClosePanel;
				GameBarManager.instance.en_MemoryPanel = enumMemoryPanel.PANEL_MEMORY_LEVEL_02;
			}
		}
		else
		{
			GameBarManager.instance.RootPanel_FerstLevel = null;
			GameBarManager.instance.RootPanel_SecondLevel = null;
		}
		
		switch(en_OpenPanelType)
		{
			case enumOpenPanel.PANEL_SELECT_MARKET:
				GameParameter.instace.iUpdateMarket = 1;
				break;
				
			case enumOpenPanel.PANEL_SELECT_LEVEL:
				OpenPanel.GetComponent<NGUI_ChangeLevel>().CheckEnableLevel();
				break;
		}
	}
}
