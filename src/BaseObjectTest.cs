/*
 * Gives a level object its collision reaction according to ObstacleType. Start prepares a scale
 * tween for Common objects and, when Tone is set, an AudioSource. OnCollisionEnter2D then fades
 * and enlarges Common objects, schedules a return to the Cover scene for Over objects past level
 * 120, and plays Tone unless sound is off in SaveData.
 */
using UnityEngine;

public class BaseObjectTest : MonoBehaviour
{
		//碰撞后物体的表现类型
		public enum Type
		{
				Common, //普通物体  碰撞后消失为白色
				Black,  //黑色物体  碰撞后消失为黑色
				Over    //通关物体  碰撞后游戏结束  以判断通关
		}
		public Type ObstacleType;

		public AudioClip Tone;
		public AudioSource soundControl;

		private Vector3 OldScale;

		void Start ()
		{
				switch (this.ObstacleType) {
				case Type.Common:
						// The scale is captured before the tween is set up, so the grow runs from
						// the current size to 1.2 times it (1 to 1.2) over 0.4 s. The tween stays
						// disabled until a collision turns it on.
						OldScale = this.transform.localScale;
						this.gameObject.AddComponent<TweenScale> ();
						TweenScale TS = this.GetComponent<TweenScale> ();
						TS.from = this.OldScale;
						TS.to = this.OldScale * 1.2f;
						TS.duration = 0.4f;
						TS.enabled = false;
						
						// A TweenAlpha must already be on the object, because it is not added
						// here.
						this.GetComponent<TweenAlpha> ().duration = 0.4f;
						break;
				case Type.Black:
						break;
				}
				if (Tone) {
						this.gameObject.AddComponent<AudioSource> ();
						soundControl = this.GetComponent<AudioSource> ();
						soundControl.clip = Tone;
				}
		}
	
		void OnCollisionEnter2D ()
		{
				switch (this.ObstacleType) {
				case Type.Common:
						// Turning the collider off makes a Common object react to only one hit.
						this.GetComponent<Collider2D> ().enabled = false;
						this.GetComponent<TweenAlpha> ().PlayReverse ();
						if (this.GetComponent<TweenScale> ()) {
								this.GetComponent<TweenScale> ().enabled = true;
						}
						break;
				case Type.Black:
			
						break;
				case Type.Over:
						if (SaveData.m_SaveData.GetChooseLevel () > 120) {
								Invoke ("BackToCover", 6);
						}
						break;
				}
				// This check comes after the switch, so the visual reaction still happens when
				// sound is off.
				if (SaveData.m_SaveData.GetSound () == 0) {
						return;
				}
				if (Tone) {
						soundControl.loop = false;
						soundControl.Play ();
				}

		}


		public void BackToCover ()
		{
				Application.LoadLevel ("Cover");
		}

}
