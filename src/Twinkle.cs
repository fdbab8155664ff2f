/*
 * Flickers a sparkle by resetting its x and y scale every 0.02 s. It destroys itself 1.5 s after
 * an enable, or immediately on a second enable of the same instance.
 */
using UnityEngine;

public class Twinkle :MonoBehaviour
{
    float timer;
    int count;
    int setCount;

    void OnEnable()
    {
        if (setCount == 1)
        {
            setCount = 0;
            Destroy(gameObject);
        }
        else if (setCount == 0)
        {
            setCount++;
        }
        
        Destroy(gameObject, 1.5f);
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer < 0)
        {
            // Integer Random.Range excludes the upper bound, so each value is -1, 0 or 1, which
            // mirrors or collapses the sprite on that axis.
            int negaPosix = UnityEngine.Random.Range(-1, 2);
            int negaPosiy = UnityEngine.Random.Range(-1, 2);
            if (count == 0)
            {
                this.transform.localScale = new Vector3(negaPosix, negaPosiy, 1);
                count++;
            }
            else if (count == 1)
            {
                this.transform.localScale = new Vector3(negaPosix, negaPosiy, 1);
                count = 0;
            }
            timer = 0.02f;
        }

    }
}
