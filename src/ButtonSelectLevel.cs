/*
 * A level-select button that reads its level number from the child Label text. It unlocks, and
 * when clicked loads the Untitled scene, only if the saved highest level is at least that number.
 */
using UnityEngine;

public class ButtonSelectLevel : MonoBehaviour {
	private int LevelID;


	void Start ()
	{
		LevelID = int.Parse(this.transform.Find("Label").GetComponent<UILabel>().text);
		Invoke("CheckLevel", 0.01f);
	}

	public void OnClick()
	{
		if (SaveData.m_SaveData.GetLevelID() >= LevelID)
		{
			SaveData.m_SaveData.SetChooseLevel(LevelID);	
			Application.LoadLevel("Untitled");
			AndroidUse.m_AndroidUse.gameStart();
		}
	}

	void CheckLevel()
	{
		if (LevelID <= SaveData.m_SaveData.GetLevelID())
		{
			this.transform.GetComponent<UISprite>().spriteName = "b_2s";
			this.transform.FindChild("lock").GetComponent<UISprite>().enabled = false;

			// The level equal to the saved highest level gets its own sprite, which sets it apart
			// from earlier unlocked levels.
			if (LevelID == SaveData.m_SaveData.GetLevelID())
			{
				this.transform.GetComponent<UISprite>().spriteName = "b_2";

			}
		}
		else
		{
			this.transform.Find("Label").GetComponent<UILabel>().enabled = false;
		}
	}
}
