/*
 * At start, pushes the ball along its up direction with BallPower. It reloads the Cover scene when
 * the ball enters a Limit-tagged trigger, unless AllOverBall is set.
 */
using UnityEngine;

public class ForceControl : MonoBehaviour {

	public float BallPower;
	public bool AllOverBall;

	void Start ()
	{
		this.transform.GetComponent<Rigidbody2D>().AddForce(this.transform.up * BallPower);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.transform.tag.Equals("Limit"))
		{
			if (!AllOverBall)
			{
				Application.LoadLevel("Cover");
			}
		}
	}

}
