/*
 * Fills one achievement row. Initialize writes the three given strings into their labels, swaps
 * the icon sprite and resizes it, and shows the clear marker only when clearFlg is true.
 */
using UnityEngine;

public class Achieve : MonoBehaviour
{
    [SerializeField] private UILabel contentLabel;
    [SerializeField] private UILabel presentNumLabel;
    [SerializeField] private UILabel currentLabel;
    [SerializeField] private UISprite achieveSprite;
    [SerializeField] private UISprite clearSprite;

    public Achieve()
    {

    }

    public void Initialize(string content, string presentNum, string current, string sprite, bool clearFlg)
    {
        contentLabel.text = content;
        presentNumLabel.text = presentNum;
        currentLabel.text = current;
        
        achieveSprite.spriteName = sprite;
        // Resizing has to come after the sprite name is set, so the icon takes the size of the new
        // sprite.
        achieveSprite.MakePixelPerfect();
        if(clearFlg)
        {
            clearSprite.gameObject.SetActive(true);
        }
        else
        {
            clearSprite.gameObject.SetActive(false);
        }
    }
}
