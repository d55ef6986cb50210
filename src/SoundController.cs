/*
 * Plays per-object tones from AllSound, using the AudioSource pools and index tables that
 * LevelManager.GenerateLevel builds for each level. PlayTone picks a pool by type: 0 steps through
 * SoundNum, 1 uses the soundControl slots after SoundNum's length, and 2 steps through WireNum
 * with WireSoundControl. Each type keeps its own cursor, which wraps to 0.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
		//系统声音的管理器  放到Main Camera 上

		public static SoundController m_soundController;

		public AudioClip[] AllSound;

		private AudioSource musicControl;

		public AudioSource[] soundControl;
		public AudioSource[] WireSoundControl;

		public int CurrentSoundID;
		public int BlackSoundID;
		public int CurrentSoundIDBlack;
		public int CurrentSoundIDWire;

		public int[] SoundNum;
		public int[] WireNum;
		

		void Start ()
		{
				m_soundController = this;
				CurrentSoundID = 0;
				BlackSoundID = 0;
		}

		public void InitSound ()
		{
				// Resets the three cursors but leaves BlackSoundID as it is.
				CurrentSoundID = 0;
				CurrentSoundIDBlack = 0;
				CurrentSoundIDWire = 0;
		}

		public void PlayTone (int ToneType)
		{
				// With sound off, nothing plays and no cursor advances.
				if (SaveData.m_SaveData.GetSound ()== 0) {
						return;
				}
				switch (ToneType) {
				case 0:
						soundControl [CurrentSoundID].clip = AllSound [SoundNum [CurrentSoundID]];
						soundControl [CurrentSoundID].loop = false;
						soundControl [CurrentSoundID].Play ();
						
						CurrentSoundID ++;
						
						if (CurrentSoundID >= SoundNum.Length) {
								CurrentSoundID = 0;
						}
						break;
			
				case 1:
						//播放黑色效果的物体声音
						//在Soundnum 后面的数位是黑色的   长度为  SoundControl-SoundNum 的长度之差
			
						soundControl [SoundNum.Length + CurrentSoundIDBlack].clip = AllSound [AllSound.Length - BlackSoundID - 1];
						soundControl [SoundNum.Length + CurrentSoundIDBlack].loop = false;
						soundControl [SoundNum.Length + CurrentSoundIDBlack].Play ();
			
						BlackSoundID = BlackSoundID == 0 ? 1 : 0;
			
						CurrentSoundIDBlack ++;
			
						if (CurrentSoundIDBlack >= soundControl.Length - SoundNum.Length) {
								CurrentSoundIDBlack = 0;
						}
						break;
				case 2:
						WireSoundControl [CurrentSoundIDWire].clip = AllSound [WireNum [CurrentSoundIDWire]];
						WireSoundControl [CurrentSoundIDWire].loop = false;
						WireSoundControl [CurrentSoundIDWire].Play ();

						CurrentSoundIDWire ++;
						
						// Wrapping by WireNum.Length assumes WireSoundControl has the same length,
						// which GenerateLevel provides.
						if (CurrentSoundIDWire >= WireNum.Length) {
								CurrentSoundIDWire = 0;
						}
						break;
				}
				
		}



}
