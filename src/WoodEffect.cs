/*
 * Debris piece that gets a random push, size and spin when enabled, then destroys itself. Update
 * turns it around z at rR degrees per second.
 */
using UnityEngine;

public class WoodEffect : MonoBehaviour {
    public float rR;

    public UISprite sprite;

    public bool expFlg = false;

    void OnEnable() {
        float x = Random.Range(-15f, 15f);
        float y = Random.Range(-15f, 15f);
        gameObject.rigidbody.AddForce(x, y, 0);
        float s = Random.Range( 0.2f, 1f );
        gameObject.transform.localScale = new Vector3( s, s, s );
        rR = Random.Range(-360f, 360f);
        float t = Random.Range(0.3f, 0.6f);
        // Pieces not tagged Bom, and Bom pieces without expFlg, get a 0.3 to 0.6 second life here.
        if (gameObject.tag != "Bom" || !expFlg)
        {
            Destroy(gameObject, t);
        }

        if (gameObject.tag == "Bom")
        {
            // A Bom piece without expFlg gets a second push, a new size and spin, and a 0.13 to
            // 0.18 second timer, which ends it before the earlier one.
            if (!expFlg)
            {
                float xx = Random.Range(-15f, 15f);
                float yy = Random.Range(-15f, 15f);
                gameObject.rigidbody.AddForce(xx, yy, 0);
                float ss = Random.Range( 0.2f, 1f );
                gameObject.transform.localScale = new Vector3( ss, ss, ss );
                rR = Random.Range(-360f, 360f);
                float tt = Random.Range(0.13f, 0.18f);
                Destroy(gameObject, tt);
            }
        }
        if (gameObject.tag == "Bom")
        {
            // A Bom piece with expFlg skips the first timer and instead grows to a scale of 2 to 9
            // and lives 3.8 to 4.6 seconds. It still receives the first push as well.
            if(expFlg)
            {
                float xxxx = Random.Range(-15f, 15f);
                float yyyy = Random.Range(-15f, 15f);
                gameObject.rigidbody.AddForce(xxxx, yyyy, 0);
                float ssss = Random.Range(2f, 9f);
                gameObject.transform.localScale = new Vector3(ssss, ssss, ssss);
                rR = Random.Range(-360f, 360f);
                float tttt = Random.Range(3.8f, 4.6f);
                Destroy(gameObject, tttt);
            }
        }
    }

    void Update() {
        transform.Rotate( new Vector3( 0 , 0 , rR ) * Time.deltaTime );
    }
}
