/*
 * Plays background music through one persistent AudioSource, run by a per-frame state machine kept
 * in str_MusikState. PlayMusic picks the clip and the state, Update ramps the volume in FADE_IN,
 * FADE_OUT and FADE_TO_CHANGE, and RelodMusic swaps in the next clip once a crossfade reaches
 * silence. When a second track is given, PLAY counts down a timer and alternates the two tracks,
 * the first for 180 seconds and the second for 60. CheckLevelMusic steps through the theme clips
 * in order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Music : MonoBehaviour
{
	public static Music instance;

	/// <summary>
	/// Indexed by the int value of enumMusikType, so entry 0 is the menu clip and each theme sits
	/// at its enum value.
	/// </summary>
	public AudioClip[] MusicClip;
	private int i_NumMusicClip;
	private int i_CurentMusicClip;
	
	public AudioSource MusicSource;
		//music state
	private structMusikState str_MusikState = new structMusikState(2);
	
	private enum enumMusikState
	{
		MUSIK_UPDATE_STATE_IDLE = 0,
		MUSIK_UPDATE_STATE_START,
		MUSIK_UPDATE_STATE_FADE_IN,
		MUSIK_UPDATE_STATE_PLAY,
		MUSIK_UPDATE_STATE_FADE_OUT,
		MUSIK_UPDATE_STATE_FADE_TO_CHANGE
	}
	
	/// <summary>
	/// iCurentMusikType picks the slot of fMusPlayTime whose duration applies now: 0 for the first
	/// track, 1 for the second.
	/// </summary>
	private struct structMusikState
	{
		public enumMusikState en_MusikState;
		public enumMusikType en_CurentMusikType;
		public enumMusikType en_NextMusikType;
		public int iUseNextMusik;
		public float fMusVolumeParam;
		public float fMusFadeParam;
		public float fMusFadeTime;
		
		public int iCurentMusikType;
		public float[] fMusPlayTime;
		public float fCurentMusPlayTime;

	
		
        /// <summary>
        /// The array needs at least two slots, since slots 0 and 1 are written here and in
        /// PlayMusic; the countdown starts from slot 0.
        /// </summary>
        public structMusikState(int iArraySize)
		{
			en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_IDLE;
			en_CurentMusikType = enumMusikType.MUSIK_NULL;
			en_NextMusikType = enumMusikType.MUSIK_NULL;
			iUseNextMusik = 0;
			fMusVolumeParam = 0.0f;
			fMusFadeParam = 0.0f;
			fMusFadeTime = 0.95f;
			
			iCurentMusikType = -1;
			
			fMusPlayTime = new float[iArraySize]; 
			
			fMusPlayTime[0] = 180.0f;
			fMusPlayTime[1] = 60.0f;
        	
			fCurentMusPlayTime = fMusPlayTime[0];
        }
	}

	// Use this for initialization
	void Awake () 
	{
		instance = this;
	
		DontDestroyOnLoad(gameObject);
		
		// Creates a new AudioSource and points MusicSource at it, replacing any reference set in
		// the inspector.
		MusicSource = gameObject.AddComponent<AudioSource>();
		
		i_NumMusicClip = MusicClip.Length;
		// CheckLevelMusic increments before it plays, so the first theme it starts is
		// MUSIK_THEME_2.
		i_CurentMusicClip = (int)enumMusikType.MUSIK_THEME_1;
	}
	void Start()
	{
		// Starts with the menu clip at full option volume and looping. The state stays IDLE until
		// PlayMusic is called.
		MusicSource.clip = MusicClip[(int)enumMusikType.MUSIK_MENU];
		str_MusikState.fMusVolumeParam = (float)ProFile.str_ProFileData.OPTONS_dMusicVol;
		
		SetMusicFadeTime(1.5f);
		
		ChangeMusikVolume((float)ProFile.str_ProFileData.OPTONS_dMusicVol);
		
		MusicSource.Play();
		
		MusicSource.loop = true;
		
	}
	// Update is called once per frame
	void Update () 
	{
		switch (str_MusikState.en_MusikState) 
		{
			case enumMusikState.MUSIK_UPDATE_STATE_PLAY:
			{
				// With no second track nothing happens here, and the clip keeps looping because
				// Start set loop.
				if(str_MusikState.iUseNextMusik == 1)
				{
					str_MusikState.fCurentMusPlayTime -= (Time.deltaTime);
					
					if(str_MusikState.fCurentMusPlayTime < 0.0f)
					{
						// Toggles the slot, so durations alternate 180, 60, 180 seconds; after the
						// first 180 s the index becomes 1 and 60 s is loaded.
						if(str_MusikState.iCurentMusikType == 0)
						{
							str_MusikState.iCurentMusikType = 1;
						}
						else		
						{
							str_MusikState.iCurentMusikType = 0;
						}

						str_MusikState.fCurentMusPlayTime = str_MusikState.fMusPlayTime[str_MusikState.iCurentMusikType];
						
						str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_TO_CHANGE;
					}
				}				
				break;
			}
			case enumMusikState.MUSIK_UPDATE_STATE_IDLE:
			{
				
				break;
			}
		case enumMusikState.MUSIK_UPDATE_STATE_FADE_IN:
		{
			// fMusFadeParam is volume per second, so rising from 0 to the profile volume takes the
			// time last passed to SetMusicFadeTime.
			str_MusikState.fMusVolumeParam += ((Time.deltaTime * str_MusikState.fMusFadeParam));
			
			// Clamped so PLAY starts exactly at the option volume.
			if(str_MusikState.fMusVolumeParam >= (float)ProFile.str_ProFileData.OPTONS_dMusicVol)
			{
				str_MusikState.fMusVolumeParam = (float)ProFile.str_ProFileData.OPTONS_dMusicVol;
				str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_PLAY;
			}
			
			ChangeMusikVolume(str_MusikState.fMusVolumeParam);

			break;
		}
		case enumMusikState.MUSIK_UPDATE_STATE_FADE_OUT:
		{
			str_MusikState.fMusVolumeParam -= ((Time.deltaTime * str_MusikState.fMusFadeParam));
			
			// Once silent, playback stops and stays IDLE until PlayMusic is called again.
			if(str_MusikState.fMusVolumeParam <= 0.0f)
			{
				str_MusikState.fMusVolumeParam = 0.0f;
				str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_IDLE;
				
				MusicSource.Stop();
			}
			
			if(MusicSource != null)
			{
				ChangeMusikVolume(str_MusikState.fMusVolumeParam);
			}
			
			break;
		}
		case enumMusikState.MUSIK_UPDATE_STATE_FADE_TO_CHANGE:
		{
			str_MusikState.fMusVolumeParam -= ((Time.deltaTime * str_MusikState.fMusFadeParam));
			
			if(str_MusikState.fMusVolumeParam <= 0.0f)
			{
				str_MusikState.fMusVolumeParam = 0.0f;
				
				MusicSource.Stop();
			}
			
			ChangeMusikVolume(str_MusikState.fMusVolumeParam);
			
			// The exact zero test holds because the clamp above sets 0.0f; RelodMusic then swaps
			// clips and FADE_IN raises the new one.
			if(str_MusikState.fMusVolumeParam == 0.0f)
			{
				RelodMusic();
				
				str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_IN;
				
			}
			
			break;
		}
		default: 
			{
				break;
			}
		} 		
	}
	
	//---method for play music
	public int PlayMusic(enumMusikType en_MusikFerstType, enumMusikType en_MusikNextType = enumMusikType.MUSIK_NULL)
	{
		// MUSIK_NULL as the first track means stop: fade out over 1.9 s and return before the
		// second argument is read.
		if(en_MusikFerstType == enumMusikType.MUSIK_NULL)
		{
			if(MusicSource != null)
			{
				str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_OUT;
				
				SetMusicFadeTime(1.9f);
			}
			return 1;
		}
		
		// A stopped source starts the requested clip at once from volume 0; a playing one fades to
		// 0 first, after which RelodMusic loads en_NextMusikType.
		if(!MusicSource.isPlaying)
		{
			str_MusikState.en_CurentMusikType = en_MusikFerstType;
				
			MusicSource.clip = MusicClip[(int)	str_MusikState.en_CurentMusikType];
				
			ChangeMusikVolume(0.0f);
				
			MusicSource.Play();
				
			SetMusicFadeTime(1.95f);
				
			str_MusikState.fMusVolumeParam = 0.0f;
				
			str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_IN;
		}
		else
		{
			str_MusikState.en_NextMusikType = en_MusikFerstType;

			str_MusikState.en_MusikState = enumMusikState.MUSIK_UPDATE_STATE_FADE_TO_CHANGE;

			// The fade down begins at the profile volume, so it lasts the full fade time.
			str_MusikState.fMusVolumeParam = (float)ProFile.str_ProFileData.OPTONS_dMusicVol;
				
			SetMusicFadeTime(1.5f);
		}
		
		if(en_MusikNextType != enumMusikType.MUSIK_NULL)
		{
			
			str_MusikState.iUseNextMusik = 1;
			// While a crossfade to en_MusikFerstType is pending, the second track takes the current
			// slot, which RelodMusic swaps into the next one; else it is the next track at once.
			if(str_MusikState.en_MusikState == enumMusikState.MUSIK_UPDATE_STATE_FADE_TO_CHANGE)
				str_MusikState.en_CurentMusikType = en_MusikNextType;
			else
				str_MusikState.en_NextMusikType = en_MusikNextType;
			
			str_MusikState.fMusPlayTime[0] = 180.0f;
			str_MusikState.fMusPlayTime[1] = 60.0f;
			
			str_MusikState.iCurentMusikType = 0;
			str_MusikState.fCurentMusPlayTime = str_MusikState.fMusPlayTime[0];

			// Overrides the fade time set in either branch above, so while alternating every fade
			// runs over 3.95 s.
			SetMusicFadeTime(3.95f);
			

		}
		else
		{
			str_MusikState.iUseNextMusik = 0;
		}
		// Returns 1 on every path.
		return 1;
	}
	
	private void SetMusicFadeTime(float fCurentFadeTime)
	{	
		str_MusikState.fMusFadeTime = fCurentFadeTime;
		// For example, profile volume 0.8 and 1.5 s give 0.533 per second, so a full fade spans
		// 1.5 s; the rate uses the volume at the time of this call.
		str_MusikState.fMusFadeParam = (float)ProFile.str_ProFileData.OPTONS_dMusicVol / (str_MusikState.fMusFadeTime);
	}
	
	//---method for control music 
	
	public void ChangeMusikVolume(float fCurentVolume)
	{	
		MusicSource.volume = fCurentVolume;
	}
	
	private void MusicPause()
	{
		MusicSource.Pause();	
	}
	
	private void MusicRun()
	{
		MusicSource.Play();	
	}
	
	/// <summary>
	/// Loads the next clip, then swaps current and next so the pair trade places on each call;
	/// current THEME_1 and next THEME_2 become current THEME_2 and next THEME_1. Volume starts at 0
	/// for the fade in.
	/// </summary>
	private void RelodMusic()
	{
		MusicSource.Stop();
		
		MusicSource.clip = MusicClip[(int)str_MusikState.en_NextMusikType];
		
		enumMusikType en_BufMusikType = str_MusikState.en_NextMusikType;
		str_MusikState.en_NextMusikType = str_MusikState.en_CurentMusikType;
		str_MusikState.en_CurentMusikType = en_BufMusikType;
		
		ChangeMusikVolume(0.0f);
		
		MusicSource.Play();
		
	}
	
	public void CheckLevelMusic()
	{
		i_CurentMusicClip++;
		// Wraps from MUSIK_THEME_6 back to MUSIK_THEME_1, so the cycle never reaches MUSIK_MENU or
		// the values after MUSIK_THEME_LAST.
		if(i_CurentMusicClip == (int)enumMusikType.MUSIK_THEME_LAST)
		{
			i_CurentMusicClip = (int)enumMusikType.MUSIK_THEME_1;
		}
		
		// With no second track, PlayMusic clears iUseNextMusik and the theme loops.
		PlayMusic((enumMusikType)i_CurentMusicClip,enumMusikType.MUSIK_NULL);
	}
}
