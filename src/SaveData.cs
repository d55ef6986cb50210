/*
 * Stores progress in PlayerPrefs through the static m_SaveData instance: the highest unlocked
 * level, the level chosen to play, the sound switch and the help count. Start writes the defaults
 * of level 1, sound on and 3 helps only for keys not yet stored, so existing progress is kept.
 * chooselevel has no default and reads as 0 until it is set.
 */
using UnityEngine;

public class SaveData : MonoBehaviour {
		//进行数据存储  来实现继续
		public static SaveData m_SaveData;
		public int TLPay;

		void Start ()
		{
				m_SaveData = this;
				if (!PlayerPrefs.HasKey ("levelid")) 
				{
						SetLevelID(1);
				}
				if (!PlayerPrefs.HasKey ("sound")) 
				{
						SetSound(1);
				}
        
				if (!PlayerPrefs.HasKey("helpnum"))
				{
						SetHelpNum(3);
				}
	    }
	
		public int GetLevelID()
		{
				return PlayerPrefs.GetInt ("levelid");

		}

		public void SetLevelID(int id)
		{
				PlayerPrefs.SetInt("levelid", id);
		}

		public void AddLevel()
		{
				int id = PlayerPrefs.GetInt("levelid");
				id ++;
				SetLevelID(id);
		}

		public int GetChooseLevel()
		{
				return PlayerPrefs.GetInt ("chooselevel");
		}

		public void SetChooseLevel(int chooseid)
		{
				PlayerPrefs.SetInt("chooselevel", chooseid);
		}


		public void SetSound(int onoff)
		{
				PlayerPrefs.SetInt("sound", onoff);
		}

		public int GetSound()
		{
				return PlayerPrefs.GetInt ("sound");
		}

		public void SetHelpNum( int num)
		{
        PlayerPrefs.SetInt("helpnum", num);
		}

		public int GetHelpNum()
		{
        return PlayerPrefs.GetInt("helpnum");
		}

		public void SubHelpNum(int num)
		{
        int nownum = GetHelpNum();

        // Asking for more than is held leaves the count unchanged instead of going negative; 2
        // minus 3 stays 2.
        if (nownum >= num)
        {
					nownum = nownum - num;
					SetHelpNum(nownum);
        }
		}

		public void AddHelpNum(int num)
		{
        int nownum = GetHelpNum();
        // The count has no upper limit.
        nownum = nownum + num;
        SetHelpNum(nownum);
		}
}
