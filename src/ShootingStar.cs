/*
 * Moves a star sprite down and to the left every frame, with a size and speed chosen once at
 * start. It leaves copies of a trail child behind at random intervals, and destroys itself once it
 * passes the left or lower bound.
 */
using UnityEngine;

/// <summary>
/// 流れ星.
/// </summary>
public class ShootingStar : MonoBehaviour
{
	private const float disTime = 0.013f;

	[SerializeField]
	private UISprite sprite;

	[SerializeField]
	private GameObject child;

	private float generateTimer = 0.0f;

	private float speed = 5.0f;

	private void Start()
	{
		int size = Random.Range(50, 90);
		this.sprite.SetDimensions(size, size);

		// The integer overload gives a speed of 6 to 9; at 8, the star moves 9.6 left and 8 down
		// each frame.
		this.speed = Random.Range(6, 10);
	}

	private void Update()
	{
		if(this.transform.localPosition.x < -400.0f || this.transform.localPosition.y < -600.0f)
		{
			Destroy(this.gameObject);
		}

		this.transform.localPosition = new Vector2(this.transform.localPosition.x - this.speed * 1.2f, this.transform.localPosition.y - this.speed);

		this.generateTimer -= disTime;
		// The timer starts at zero, so a sparkle spawns on the very first frame.
		if(this.generateTimer < 0.0f)
		{
			GameObject obj = Instantiate(this.child) as GameObject;
			obj.transform.parent = this.transform.parent;
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.transform.localPosition = this.transform.localPosition;
			obj.gameObject.SetActive(true);
			this.generateTimer = Random.Range(0.1f, 0.5f);
		}
	}
}
