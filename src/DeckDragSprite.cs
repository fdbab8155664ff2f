/*
 * Draggable slot sprite in the deck editor. While it is held it sets the manager's dragFlg, which
 * DeckButton and DeckIcon read to switch their tap hints.
 */
using UnityEngine;

public class DeckDragSprite : MonoBehaviour
{
    [SerializeField]
    private DeckSelectUfoManager dsuManager = null;

    public int buttonNumber;
    public UI2DSprite sprite;

    private Vector3 firstLocalPosition;

    void OnEnable()
    {
        firstLocalPosition = transform.localPosition;
    }

    void Update()
    {

    }


    void OnPress(bool isDown)
    {
        if (!isDown)
        {
            Debug.Log("Release");
            transform.localPosition = firstLocalPosition;
            // Cleared on release, so buttons show their tap hint again and icons hide theirs.
            dsuManager.dragFlg = false;

            sprite.depth--;
        }
        else
        {
            dsuManager.dragFlg = true;
            sprite.depth++;
        }
    }


    /// <summary>
    /// Dropping an icon onto this slot sprite records both numbers in the manager, then calls
    /// DeckSet.
    /// </summary>
    void OnDrop(GameObject drag)
    {
        DeckDragIcon iconDrag = drag.GetComponent<DeckDragIcon>();

        if (iconDrag != null)
        {
            dsuManager.iconNumber = iconDrag.iconNumber;
            dsuManager.buttonNumber = buttonNumber;
            dsuManager.DeckSet();
        }
    }
}
