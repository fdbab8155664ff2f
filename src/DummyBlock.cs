using UnityEngine;

public class DummyBlock : MonoBehaviour {

    float rR;
    float rR2;

	// Use this for initialization
	void OnEnable () {
        Destroy(gameObject, 5f);
        this.rR2 = Random.Range(-1,1);
        if (this.rR2 == 0)
            this.rR2 = 1f;
        this.rigidbody.AddForce(10f * rR2, 50f, 0f);
        this.rR = Random.Range(-1, 1);
        if (this.rR == 0)
            this.rR = 1f;
	}
	
	// Update is called once per frame
	void Update () {
        this.rigidbody.AddForce(0f, -5f, 0f);
        this.transform.localScale = new Vector2(this.transform.localScale.x + 0.018f, this.transform.localScale.y + 0.018f);
        transform.Rotate(new Vector3(0, 0, 360 * this.rR) * Time.deltaTime);
	}
}
