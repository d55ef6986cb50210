using UnityEngine;

/// <summary>
/// Per-level note data. Tone holds AllSound indices for destroyable objects and Wire holds those
/// for wires; their lengths must cover the counts LevelManager computes.
/// </summary>
public class LevelRoot : MonoBehaviour {
		//这个脚本的作用  1 标记每一关需要消除的物体个数 2 标记在那个面上做减法
		//标记哪些物体需要有音乐和哪些物体进播放白色

		public int[] Tone;
		public int[] Wire;
}
