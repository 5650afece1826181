// Stand-in for NGUI, written for this project: not NGUI's code. Widgets keep their values and run
// their onChange lists when a value changes; a button runs onClick when its object gets OnClick.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}

	public static bool GetActive(GameObject go) => go != null && go.activeInHierarchy;
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback m_Callback;

	public EventDelegate(Callback call) { m_Callback = call; }

	public static void Execute(List<EventDelegate> list)
	{
		if (list != null)
			foreach (EventDelegate d in list.ToArray())
				d.m_Callback();
	}
}

public static class Localization
{
	public static string language;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
	public float alpha = 1f;
	public int fontSize = 20;
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick() => EventDelegate.Execute(onClick);
}

public class UISlider : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value
	{
		get => mValue;
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue)
				return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelectedItem;

	public string value
	{
		get => mSelectedItem;
		set
		{
			if (value == mSelectedItem)
				return;
			mSelectedItem = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive;

	public bool value { get => mIsActive; set => Set(value, true); }

	/// <summary>Public so a script may set the toggle up before it changes it; nothing needs setting up here.</summary>
	public void Start() { }

	public void Set(bool state, bool notify)
	{
		if (state == mIsActive)
			return;
		mIsActive = state;
		if (notify)
			EventDelegate.Execute(onChange);
	}
}
