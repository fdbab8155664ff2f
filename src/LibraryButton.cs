/*
 * Draws one character icon in the library scroll strip. LibraryManager calls Initialize with the
 * icon's sprite, the character index and whether it is owned, and touching a collider named
 * "select" sends that index back through CharacterDataUpdate.
 */
using UnityEngine;

public class LibraryButton : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite alienSprite;
    [SerializeField]
    private LibraryManager libraryManager;
    [SerializeField]
    private int myNumber;
    
    public void Initialize(Sprite sprite, int  number, bool get)
    {
        alienSprite.sprite2D = sprite;

        if(get)
        {
            alienSprite.color = new Color(1f,1f,1f,1f);
        }
        else
        {
            // Unowned characters keep their real sprite but show as a black silhouette.
            alienSprite.color = new Color(0f, 0f, 0f, 1f);
        }
        myNumber = number;
    }

    private void OnClick()
    {
        libraryManager.CharacterDataUpdate(myNumber);
    }

    private void OnTriggerEnter(Collider col)  
    {
        if (col.gameObject.name == "select")
        {
            OnClick();
        }
    }
}
