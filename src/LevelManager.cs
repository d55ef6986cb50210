/*
 * Runs the in-game level cycle as a singleton reached through m_levelmanager. GenerateLevel resets
 * the shared counters and instantiates the prefab for the chosen level. It counts that prefab's
 * children to size SoundController's AudioSource pools and tone tables. ClearBoard fades the
 * board, ClearLevel destroys it and saves progress, and NextLevel schedules the next
 * GenerateLevel. Help hints are paid for from SaveData's help count, which BuyScuess increases.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
		//一个管理器 来实现关卡的切换
		public static LevelManager m_levelmanager;

		public GameObject PanelRoot;
		public GameObject CurrentLevel;
		/// <summary>
		/// Indexed by level number minus one, so level 1 is element 0.
		/// </summary>
		public Object[] LevelsAll;
		/// <summary>
		/// Counts the current level's children tagged NeedDestory. HelpLightAniOn compares
		/// BallControl's hasDestoryNum against this count.
		/// </summary>
		public static int LevelNeedDestoryNum;
		public static int AllLevelObjectNum;
		/// <summary>
		/// Counts the current level's children named WireWhite.
		/// </summary>
		public static int WireNum;
		/// <summary>
		/// When true, GenerateLevel does nothing.
		/// </summary>
		public bool Test;


		public UILabel CurrentLevelNum;
		public UILabel NextLevelNum;
		public Transform Panel;

		public Transform HelpLight;
		public Transform Shop;
		private int levelID;
		/// <summary>
		/// Tells BuyScuess which reward to grant. The BuyHelp methods and closedADS set it.
		/// </summary>
		private int BuyId;

		/// <summary>
		/// The level's "help" child. It is left unset when the level has none.
		/// </summary>
		private Transform HelpArrow;

		public GameObject btn_closedADS;

		void Awake ()
		{
			// Loaded in Awake, so the array is filled before Start schedules GenerateLevel.
			LevelsAll = Resources.LoadAll("Level");
			CurrentLevelNum.enabled = false;
			NextLevelNum.enabled = false;

		}
	
		void Start () 
		{
				m_levelmanager = this;
				Invoke ("GenerateLevel", 0.1f);
		        HelpLight.gameObject.SetActive(false);
                SetHelpNum();

				// A stored value of 1 hides the ad button. closedADSSuccess writes that value.
				if(PlayerPrefs.GetInt("closedADS")==1)
				{
					btn_closedADS.SetActive(false);
				}
		}


		public void GenerateLevel ()
		{
				if (Test == true) {
						return;
				}

				// Every per-level counter is zeroed before counting, so values from the previous
				// level do not carry over.
				LevelNeedDestoryNum = 0;
				BallControl.m_ballControl.TryNum = 0;
				BallControl.m_ballControl.hasDestoryNum = 0;
				BallControl.m_ballControl.FailNum = 0;
				AllLevelObjectNum = 0;
				WireNum = 0;

				
				levelID = SaveData.m_SaveData.GetChooseLevel ();
				
				HelpLightAniOff ();
				
				// The help light appears from level 4 on. Level 4 also resets it to the origin and
				// plays its position tween.
				if (levelID > 3) {
						HelpLight.gameObject.SetActive (true);
				}

				if (levelID == 4) {
						HelpLight.localPosition = new Vector3 (0, 0, 0);
						HelpLight.GetComponent<TweenPosition> ().PlayForward ();
				}
				
				print (levelID);
				
				// The chosen level must lie between 1 and LevelsAll.Length; for example, level 5
				// instantiates LevelsAll[4].
				CurrentLevel = Instantiate (LevelsAll [levelID - 1]) as GameObject;
				CurrentLevel.transform.parent = PanelRoot.transform;
				CurrentLevel.transform.localScale = new Vector3 (1, 1, 1);

				CurrentLevelNum.text = levelID.ToString ();
				NextLevelNum.text = (levelID + 1).ToString ();

				// Only direct children are counted. AllLevelObjectNum counts every one of them.
				foreach (Transform child in CurrentLevel.transform) {
						AllLevelObjectNum ++;
						if (child.tag.Equals ("NeedDestory")) {
								LevelNeedDestoryNum ++;
						}
						if (child.name.Equals("WireWhite"))	
						{
								WireNum ++;
						}
				}
				BallControl.m_ballControl.IsScuess = false;
				if (CurrentLevel.transform.FindChild ("help")) {
						HelpArrow = CurrentLevel.transform.FindChild ("help");
						HelpArrow.gameObject.SetActive (false);
						HelpArrow.GetComponent<SpriteRenderer> ().sortingOrder = 1;
				}



				// Example: 10 children, 6 tagged NeedDestory and 2 named WireWhite give NotWireNum
				// 8 sources, ToneNum 4 and 2 wire sources. The 8 sources hold tone slots plus the
				// slots after them that SoundController uses for black objects. The 4 tone indices
				// are copied from LevelRoot.Tone and the 2 wire indices from LevelRoot.Wire.
				if (CurrentLevel.GetComponent<LevelRoot> ()) {
						int NotWireNum = AllLevelObjectNum - WireNum;
						int ToneNum = LevelNeedDestoryNum - WireNum;
						// Removing the Camera's earlier AudioSources keeps the pools from piling
						// up from level to level.
						foreach (AudioSource old in GameObject.Find ("Camera").GetComponents<AudioSource> ()) {
								Destroy (old);
						}
						SoundController.m_soundController.soundControl = new AudioSource[NotWireNum];
						for (int i = 0; i < NotWireNum; i++) {
								SoundController.m_soundController.soundControl [i] = GameObject.Find ("Camera").AddComponent<AudioSource> ();
						}
						SoundController.m_soundController.SoundNum = new int[ToneNum];
						for (int i=0; i< ToneNum; i++)
						{
								// LevelRoot.Tone needs at least ToneNum entries.
								SoundController.m_soundController.SoundNum [i] = CurrentLevel.GetComponent<LevelRoot> ().Tone [i];
						}

						SoundController.m_soundController.WireSoundControl = new AudioSource[WireNum];
						for (int i =0; i < SoundController.m_soundController.WireSoundControl.Length; i ++)
						{
								SoundController.m_soundController.WireSoundControl [i] = GameObject.Find ("Camera").AddComponent<AudioSource> ();
						}
						SoundController.m_soundController.WireNum = new int[WireNum];
						for (int i=0; i< WireNum; i++)
						{
								// LevelRoot.Wire needs at least WireNum entries.
								SoundController.m_soundController.WireNum [i] = CurrentLevel.GetComponent<LevelRoot> ().Wire [i];
						}

				}

		}

		public void ClearBoard ()
		{
				//这个函数 是在清除board的同时 播放开始动画
				//清除整个board上的物体  然后生成下一关 并播放panel 动画
				if (SaveData.m_SaveData.GetChooseLevel () > 120) {
						return;
				}
				BallControl.m_ballControl.IsScuess = false;
				if (CurrentLevel.transform.childCount > 0) {
						foreach (Transform child in CurrentLevel.transform) {
								// Fades out each child that has a TweenAlpha and is not tagged
								// NeedDestory.
								if (child.GetComponent<TweenAlpha> () && !child.tag.Equals ("NeedDestory")) {
										child.GetComponent<TweenAlpha> ().enabled = true;
										child.GetComponent<TweenAlpha> ().PlayReverse ();
								}
						}
				} 
				// ClearLevel runs 1 s later, after the fades started above have had time to play.
				Invoke ("ClearLevel", 1);

		}

		public void ClearLevel ()
		{
				//通知Androidu统计过关
				AndroidUse.m_AndroidUse.gameEnd ();
				//清除关卡等级
				Destroy (CurrentLevel);
				// The next level unlocks only when the finished level was the highest reached.
				// Finishing level 7 with a saved highest of 7 raises it to 8, while replaying
				// level 3 changes nothing.
				if (levelID + 1 > SaveData.m_SaveData.GetLevelID ()) {
						SaveData.m_SaveData.AddLevel ();
				}
				// The next GenerateLevel reads chooselevel, so storing the increased id makes it
				// build the following level.
				levelID++;
				SaveData.m_SaveData.SetChooseLevel (levelID);

				//显示按钮
				CurrentLevelNum.enabled = true;
				NextLevelNum.enabled = true;
				NextLevelNum.alpha = 1;

				// Once the chosen level reaches 120 or more, the next-level label is blanked.
				if (SaveData.m_SaveData.GetChooseLevel () > 119) {
						NextLevelNum.text = string.Empty;
				}
				CurrentLevelNum.GetComponent<TweenScale> ().ResetToBeginning ();
				CurrentLevelNum.GetComponent<TweenScale> ().Play ();
				CurrentLevelNum.GetComponent<TweenPosition> ().ResetToBeginning ();
		}

		public void NextLevel ()
		{
				// NextLevelNum is reset to scale 1 at y 500 before the next level is generated 0.5
				// s later.
				NextLevelNum.transform.localScale = new Vector3 (1, 1, 1);
				NextLevelNum.transform.localPosition = new Vector3 (0, 500, 0);
				Invoke ("GenerateLevel", 0.5f);
		}

		public void ChangeScene ()
		{
				BackToMain ();

		}

		public void BackToMain ()
		{
				Application.LoadLevel ("Cover");
				//回到主界面
		}

		public void ShowHelpNum ()
		{
		}

		public void SetHelpNum ()
		{
				HelpLight.FindChild ("Label-Num").GetComponent<UILabel> ().text = SaveData.m_SaveData.GetHelpNum ().ToString ();
		}

		public void ShowHelpArrow ()
		{
				if (SaveData.m_SaveData.GetChooseLevel () > 120) {
						return;
				}
				if (HelpArrow) {
						if (SaveData.m_SaveData.GetHelpNum () > 0) {

								// An arrow already showing is not paid for again.
								if (HelpArrow.gameObject.activeSelf) {
										return;
								}

								int NeedHelp;

								// Levels below 76 cost 1 help, and level 76 and above cost 3. With
								// 2 helps at level 80, the Consume label shows "Need 3" and
								// nothing is spent.
								if (SaveData.m_SaveData.GetChooseLevel() < 76)
								{
										NeedHelp = 1;
								}
								else
								{
										NeedHelp  = 3;

								}

								if (NeedHelp > SaveData.m_SaveData.GetHelpNum())
								{
										HelpLight.FindChild("Consume").FindChild("Label-Consume").GetComponent<UILabel>().text = "Need " + NeedHelp;
										HelpLight.FindChild("Consume").GetComponent<TweenScale>().ResetToBeginning();
										HelpLight.FindChild("Consume").GetComponent<TweenScale>().Play();
										
										return;
								}

								// The amount was checked just above, so SubHelpNum always
								// subtracts here.
								SaveData.m_SaveData.SubHelpNum(NeedHelp);
								HelpLight.FindChild("Consume").FindChild("Label-Consume").GetComponent<UILabel>().text = NeedHelp.ToString();
								HelpLight.FindChild("Consume").GetComponent<TweenScale>().ResetToBeginning();
								HelpLight.FindChild("Consume").GetComponent<TweenScale>().Play();

								SetHelpNum ();
								HelpArrow.gameObject.SetActive (true);
						} else {
								//弹出购买界面
								Shop.gameObject.SetActive (true);
								Shop.GetComponent<TweenPosition>().enabled = true;
								Shop.GetComponent<TweenPosition>().PlayForward();

						}

				}
		}

		public void ShopBack ()
		{
				Shop.GetComponent<TweenPosition> ().PlayReverse ();
		}

		public void HelpLightAniOn ()
		{
				
				// Does nothing below level 4 or once hasDestoryNum has reached
				// LevelNeedDestoryNum.
				if (SaveData.m_SaveData.GetChooseLevel () < 4 || BallControl.m_ballControl.hasDestoryNum >= LevelNeedDestoryNum) {
						return;
				}
				// Does nothing when the level has no arrow or the arrow is already showing.
				if (!HelpArrow || HelpArrow.gameObject.activeSelf) {
						return;
				}
				HelpLight.GetComponent<TweenScale> ().enabled = true;
				HelpLight.GetComponent<TweenScale> ().PlayForward ();
				
				HelpLight.FindChild ("Light").gameObject.SetActive (true);
				HelpLight.FindChild ("Light").GetComponent<TweenAlpha> ().enabled = true;
		}

		public void HelpLightAniOff ()
		{
				HelpLight.GetComponent<TweenScale> ().enabled = false; 
				HelpLight.FindChild ("Light").gameObject.SetActive (false);
				HelpLight.FindChild ("Light").GetComponent<TweenAlpha> ().enabled = false; 

				// Gives the light its resting scale of 0.7 with z 0.
				HelpLight.transform.localScale = new Vector3 (0.7f, 0.7f, 0);
		}

		public void BuyHelp2 ()
		{
				// BuyScuess maps BuyId 0 to 3 helps.
				BuyId = 0;
				AndroidUse.m_AndroidUse.BuyHelp(); 
		}
	
		public void BuyHelp5 ()
		{
				//购买5个道具
				BuyId = 1;
				// TLPay rises by 10 only while it is below 30, so from 0 it stops at 30.
				if (PlayerPrefs.GetInt("TLPay") < 30)
				{
					PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay")+10);
				}
				BuyScuess();
		}

		public void BuyHelp9 ()
		{
				//购买9个道具
				BuyId = 2;
				if (PlayerPrefs.GetInt("TLPay") < 30)
				{
					PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay")+10);
				}
				BuyScuess();
		}

		public void BuyScuess()
		{
				//购买成功后调用函数
				switch(BuyId)
				{
				// BuyId 0, 1 and 2 add 3, 5 and 9 helps, and 3 removes ads. Any other value grants
				// nothing, but the label is still refreshed.
				case 0:
						SaveData.m_SaveData.AddHelpNum(3);

						break;
				case 1:
						SaveData.m_SaveData.AddHelpNum(5);

						break;
				case 2:
						SaveData.m_SaveData.AddHelpNum(9);
						break;
				case 3:
						closedADSSuccess("1");
						break;
				}
				SetHelpNum();
		}

		public void ShowHelpAll ()
		{
				// CurrentLevel is checked first because ClearLevel destroys it.
				if (CurrentLevel && CurrentLevel.transform.FindChild ("HelpAll")) {
						CurrentLevel.transform.FindChild ("HelpAll").gameObject.SetActive (true);
				}
		}

		public void CloseHelpAll ()
		{
				if (CurrentLevel && CurrentLevel.transform.FindChild ("HelpAll")) {
						CurrentLevel.transform.FindChild ("HelpAll").gameObject.SetActive (false);
				}
		}


		public  void closedADS()
		{
			// Only records the choice. The ad removal happens when BuyScuess later runs with BuyId
			// 3.
			BuyId = 3;
		}
		
		 void closedADSSuccess(string abc)
		{		
				 PlayerPrefs.SetInt("closedADS", 1);
				 btn_closedADS.SetActive(false);
		}


}
