/*
 * Swaps the sprite between tutorial_1 and tutorial_2 at random 0.1–0.3 s intervals while moveTimer
 * is positive. TutorialLabel sets moveTimer to 0.1 on each typed character, so the swapping runs
 * only while text is appearing.
 */
using UnityEngine;

public class TutorialCharacter : MonoBehaviour  
{
    [SerializeField]
    private UISprite sprite;

    private float timer;
    public float moveTimer;

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        moveTimer -= Time.deltaTime;
        if (timer < 0 && moveTimer > 0)
        {
            SpriteChanger();
        }
    }

    private void SpriteChanger()
    {
        if (sprite.spriteName == "tutorial_1")
        {
            sprite.spriteName = "tutorial_2";
            sprite.SetDimensions(122, 112);
        }
        else
        {
            sprite.spriteName = "tutorial_1";
            sprite.SetDimensions(121, 112);
        }
        timer = UnityEngine.Random.Range(0.1f, 0.3f);
    }
}
