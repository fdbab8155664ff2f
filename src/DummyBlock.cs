/*
 * A block that flies up and away. On enable it gets an upward push to a random side, then grows,
 * spins and feels a downward force each frame, and it is destroyed after 5 seconds.
 */
using UnityEngine;

public class DummyBlock : MonoBehaviour {

    float rotateDirection;
    float sideDirection;

	// Use this for initialization
	void OnEnable () {
        Destroy(gameObject, 5f);
        // With int arguments, Random.Range excludes the maximum and returns -1 or 0, and 0 is
        // mapped to 1, giving a direction of ±1.
        this.sideDirection = Random.Range(-1,1);
        if (this.sideDirection == 0)
            this.sideDirection = 1f;
        this.rigidbody.AddForce(10f * sideDirection, 50f, 0f);
        this.rotateDirection = Random.Range(-1, 1);
        if (this.rotateDirection == 0)
            this.rotateDirection = 1f;
	}
	
	// Update is called once per frame
	void Update () {
        this.rigidbody.AddForce(0f, -5f, 0f);
        // The growth of 0.018 per frame is not scaled by time, so the growth rate depends on the
        // frame rate.
        this.transform.localScale = new Vector2(this.transform.localScale.x + 0.018f, this.transform.localScale.y + 0.018f);
        transform.Rotate(new Vector3(0, 0, 360 * this.rotateDirection) * Time.deltaTime);
	}
}
