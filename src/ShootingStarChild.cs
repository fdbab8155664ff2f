/*
 * Moves a shooting-star sprite in a random first-quadrant direction. It is destroyed on whichever
 * comes first: a random lifetime, a three-second countdown, or passing a local-position bound.
 * Every 0.02 seconds it flips its scale on each axis at random, which makes it flicker.
 */
using UnityEngine;

public class ShootingStarChild : MonoBehaviour
{

    [SerializeField]
    private float deleteTimeMax = 5.0f;

    [SerializeField]
    private float deleteTimeMin = 5.0f;

    private float angle;

    private float speed = 0.2f;

    private float timer;

    private int count;

    private float destroyTime = 3.0f;

    void Start()
    {
        angle = Random.Range(0.0f, 90.0f);
        // While both bounds are above 3 seconds, the 3-second countdown in Update removes the star
        // first.
        Destroy(gameObject, (Random.Range(deleteTimeMin, deleteTimeMax)));
    }

    void Update()
    {
        float rad = angle * Mathf.Deg2Rad;
        Vector3 dir = new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0);
        transform.position += dir * speed * Time.deltaTime;

        destroyTime -= Time.deltaTime;
        if (destroyTime < 0.0f)
        {
            Destroy(gameObject);
        }

        timer -= Time.deltaTime;
        if (timer < 0.0f)
        {
            // Integer Random.Range excludes its upper bound, so these return -1 or 0. Zero is then
            // turned into 1, leaving a flip of -1 or 1 per axis.
            int scaleX = Random.Range(-1, 1);
            int scaleY = Random.Range(-1, 1);
            if (scaleX == 0)
            {
                scaleX = 1;
            }
            if (scaleY == 0)
            {
                scaleY = 1;
            }
            if (this.count == 0)
            {
                this.transform.localScale = new Vector3(scaleX, scaleY, 1);
                this.count++;
            }
            else if (this.count == 1)
            {
                this.transform.localScale = new Vector3(scaleX, scaleY, 1);
                this.count = 0;
            }
            this.timer = 0.02f;
            

        }
        if (this.transform.localPosition.y > 418.0f || this.transform.localPosition.x > 273.0f)
        {
            Destroy(this.gameObject);
        }
    }
}
