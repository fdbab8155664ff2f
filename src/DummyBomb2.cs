/*
 * A bomb that flies left and up with a fixed push, then spins at ±360 degrees per second under a
 * small downward force each frame. It is destroyed after 5 seconds.
 */
using UnityEngine;

public class DummyBomb2 : MonoBehaviour {

    float rotateDirection;

    void OnEnable()
    {
        Destroy(gameObject, 5f);
        this.rigidbody.AddForce(-50f, 30f, 0f);
        this.rotateDirection = Random.Range(-1, 1);
        if (this.rotateDirection == 0)
            this.rotateDirection = 1f;
    }

    void Update()
    {
        this.rigidbody.AddForce(0f, -1f, 0f);
                transform.Rotate(new Vector3(0, 0, 360 * this.rotateDirection) * Time.deltaTime);
    }
}
