/*
 * Bobs the object up and down forever, 5 units above and below positionKeep, taking 0.5 seconds
 * per leg. Start overwrites startPos, endPos and time set in the inspector. Example: deltaPos =
 * (0,-10,0)/0.5 = (0,-20,0) per second.
 */
using UnityEngine;

public class Back : MonoBehaviour {
    public Vector3 positionKeep;

	public Vector3 startPos, endPos;
    public float time=0;

	Vector3 deltaPos = Vector3.zero;
	float elapsedTime = 0;

	bool bStartToEnd = true;
    // Use this for initialization
    void Start() {
        startPos = new Vector3(positionKeep.x, positionKeep.y + 5, 0);
        endPos = new Vector3(positionKeep.x, positionKeep.y - 5, 0);
        time = 0.5f;

        transform.localPosition = startPos;
		deltaPos = (endPos - startPos) / time;
		elapsedTime = 0;
    }
	
	// Update is called once per frame
	void Update () {
		transform.localPosition += deltaPos * Time.deltaTime;
		elapsedTime+= Time.deltaTime;

		// The overshoot from the last frame is discarded by snapping to the leg's end point, which
		// keeps the motion from drifting; the velocity is then reversed.
		if (elapsedTime > time) {
			if (bStartToEnd) {
				deltaPos = (startPos - endPos) / time;
				transform.localPosition = endPos;
			} else {
				deltaPos = (endPos - startPos) / time;
				transform.localPosition = startPos;
			}
				
			bStartToEnd = !bStartToEnd;
			elapsedTime = 0;
		}
	}
}
