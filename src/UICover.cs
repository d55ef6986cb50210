/*
 * Drives the Cover scene. It sets the sound button sprite from SaveData and hides the ad-removal
 * button once ads are removed. It resets TLPay to 0 when the stored month or day differs from
 * today and highlights the page indicator that matches the scroll panel. closedADS and UnityAD
 * record BuyID, and BuyScuess then removes ads or adds 2 helps according to it.
 */
using UnityEngine;

public class UICover : MonoBehaviour {
		public UIButton SoundButton;
		public Transform Other;
		public Transform Ball;
		public Transform PageAll;
		public Transform ChoosePanel;

		public Transform PanelScro;
		private Vector3 BallPos;
		private Quaternion BallRotote;

		public GameObject btn_closedADS;

		private int BuyID;

		bool isOpened=false;

		void Start ()
		{
				Ball.gameObject.SetActive (false);

				//播放插屏
				AndroidUse.m_AndroidUse.ShowInterstitial ();
				// The ball's starting pose is saved so BallGo can put it back there each time.
				BallPos = Ball.position;
				BallRotote = Ball.rotation;
				Invoke ("InitSound", 0.01f);
				if(PlayerPrefs.GetInt("closedADS")==1)
				{
					btn_closedADS.SetActive(false);
				}

				// A difference in either month or day triggers the reset, so any change of date
				// clears TLPay once.
				if(PlayerPrefs.GetInt("month")!=System.DateTime.Now.Month
				   ||PlayerPrefs.GetInt("day")!=System.DateTime.Now.Day)
				{
					PlayerPrefs.SetInt("TLPay",0);
					PlayerPrefs.SetInt("month",System.DateTime.Now.Month);
					PlayerPrefs.SetInt("day",System.DateTime.Now.Day);
				}


		}

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						AndroidUse.m_AndroidUse.gameQuit ();//客户端退出游戏收集数据
				}

				//翻页操作
				if (Mathf.Abs(PanelScro.localPosition.x) == 0f
				    || Mathf.Abs(PanelScro.localPosition.x) == 720f
				    || Mathf.Abs(PanelScro.localPosition.x) == 1440f
				    || Mathf.Abs(PanelScro.localPosition.x) == 2160f
				    || Mathf.Abs(PanelScro.localPosition.x) == 2880f
				    || Mathf.Abs(PanelScro.localPosition.x) == 3600f
				    )
				{
					// Pages are 720 units apart, so InitPage runs only when the panel rests
					// exactly on one of the six positions from 0 to 3600. While the panel is
					// between them, the indicator stays as it was.
					InitPage();
				}
		}


		public void ChangeScene ()
		{

				ChooseLevel ();
				//更换场景  进入ChooseLevel Scene
		}

		public void ChooseLevel ()
		{
				Application.LoadLevel ("ChooseLevel");
		}


		public void InitSound ()
		{
				// A stored 1 shows the b_13 sprite, and any other value shows b_13s.
				if (SaveData.m_SaveData.GetSound () == 1) {
						SoundButton.GetComponent<UISprite>().spriteName = "b_13";
						SoundButton.GetComponent<UIButton>().normalSprite = "b_13";
				} else {
						SoundButton.GetComponent<UISprite>().spriteName = "b_13s";
						SoundButton.GetComponent<UIButton>().normalSprite = "b_13s";
				}
		}

		public void SetSound ()
		{
				int sound = SaveData.m_SaveData.GetSound ();
				// 0 becomes 1, and any non-zero value becomes 0.
				SaveData.m_SaveData.SetSound (sound == 0 ? 1 : 0);
				InitSound ();
		}

		
		public void BallGo()
		{
			//背景开始运动一个上去的小球
			Ball.position = BallPos;
			Ball.rotation = BallRotote;
			// Clearing the velocity before adding force keeps repeated launches from stacking
			// speed.
			Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
			
			Ball.GetComponent<Rigidbody2D>().AddForce(-this.transform.right * 40);
			Ball.gameObject.SetActive(true);
			
		}

		public void ChooseLevelShow()
		{
			// An alpha above 0 means the panel is showing, so both tweens play in reverse to hide
			// it; otherwise they play forward.
			if (ChoosePanel.GetComponent<UIWidget>().alpha > 0)
			{
				ChoosePanel.GetComponent<TweenScale>().PlayReverse();
				ChoosePanel.GetComponent<TweenAlpha>().PlayReverse();
			}
			else
			{
				ChoosePanel.GetComponent<TweenAlpha>().PlayForward();
				ChoosePanel.GetComponent<TweenScale>().PlayForward();
			}

		}

		public void kaishi()
		{
			
			if(PlayerPrefs.GetInt("TLPay")< 30&&isOpened==true)
			{
				PlayerPrefs.SetInt("TLPay", PlayerPrefs.GetInt("TLPay")+10);
			}
			
		}

		void InitPage()
		{
			foreach (Transform child in PageAll)
			{
				child.localScale = new Vector3(1.2f, 1.2f, 1);
				child.GetComponent<UISprite>().alpha = 0.3f;
				
			}
			
			// An x of -1440 gives 1440/720 + 1 = 3, which selects Page3. Every page was first set
			// to scale 1.2 and alpha 0.3, so only this one stands out.
			PageAll.FindChild("Page" + (Mathf.Abs(PanelScro.localPosition.x)/720 + 1).ToString()).localScale = new Vector3(1, 1, 1);

			PageAll.FindChild("Page" + (Mathf.Abs(PanelScro.localPosition.x)/720 + 1).ToString()).GetComponent<UISprite>().alpha = 1;
		}


		public void Twitter()
		{
		}
		public void FaceBook()
		{
		}
		
		public void Rate()
		{
		}


		public void closedADS()
		{
			BuyID = 1;
			
		}
		
		void closedADSSuccess()
		{		
			btn_closedADS.SetActive(false);
				PlayerPrefs.SetInt("closedADS", 1);
		}

		public void BuyScuess(string od)
		{
				switch(BuyID)
				{
				// BuyID 1 removes ads and 2 adds 2 helps; other values do nothing.
				case 1:
						closedADSSuccess();
						break;
				case 2:
					SaveData.m_SaveData.AddHelpNum(2);
						break;
				}
		}

		public void UnityAD()
		{
			BuyID = 2;
		}
}
