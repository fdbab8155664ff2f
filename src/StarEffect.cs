/*
 * Drives one burst particle. On enable it gets a random push of up to 10 in x and y through its
 * Rigidbody, a random scale of 0.7–1.2 and a spin rate, and it is destroyed after 0.3–1.6 seconds.
 */
using UnityEngine;

public class StarEffect : MonoBehaviour 
{ 
	public float rR;
	void OnEnable(){
		float forceX = UnityEngine.Random.Range(-10f, 10f);
		float forceY = UnityEngine.Random.Range(-10f, 10f);
		gameObject.rigidbody.AddForce(forceX, forceY, 0);   //何かしらランダムで力を与える
		float scale = UnityEngine.Random.Range(0.7f, 1.2f);//星のスケールを設定
		gameObject.transform.localScale = new Vector3(scale ,scale ,scale);
		rR = UnityEngine.Random.Range(-0.1f, 0.1f);//回転速度をランダムで変更
		float destroy = UnityEngine.Random.Range(0.3f, 1.6f);	//自身のdestroy時間を決定
		Destroy(gameObject, destroy);
	}
	void Start () {
	}
	
	void Update () {
		gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, transform.localRotation.z + rR));
		rR += rR;
	}
}
