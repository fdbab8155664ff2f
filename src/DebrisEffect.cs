/*
 * Debris that gets a random push and a random spin on enable and destroys itself after 0.3 to 0.6
 * seconds.
 */
using UnityEngine;

public class DebrisEffect : MonoBehaviour {

	public float			rR;
	public UISprite			sprite;
	public bool				expFlg;

	void OnEnable()
	{
		var x = Random.Range(-15.0f, 15.0f);
		var y = Random.Range(-15.0f, 15.0f);
		gameObject.rigidbody.AddForce(x,y,  0);

		// The spin rate is in degrees per second, because Update scales it by deltaTime.
		rR = Random.Range(-360f, 360f);

		var time = Random.Range(0.3f, 0.6f);

		Destroy(gameObject, time);
	}

	void Update () {
		transform.Rotate(new Vector3(0, 0, this.rR)*Time.deltaTime);
	}
}
