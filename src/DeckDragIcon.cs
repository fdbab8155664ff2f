/*
 * Draggable alien icon in the deck editor. It goes back to its enable-time position when released
 * and draws one depth above its neighbours while held.
 */
using UnityEngine;

public class DeckDragIcon : MonoBehaviour
{
    [SerializeField]
    private DeckSelectUfoManager dsuManager = null;

    public int iconNumber;
    public UI2DSprite sprite;

    private Vector3 firstLocalPosition;

    void OnEnable()
    {
        firstLocalPosition = transform.localPosition;
    }

    void Update()
    {

    }


    /// <summary>
    /// The depth increment on press and decrement on release must pair up, or the icon's draw order
    /// drifts.
    /// </summary>
    void OnPress(bool isDown)
    {
        if (!isDown)
        {
            Debug.Log("Release");
            transform.localPosition = firstLocalPosition;

            sprite.depth--;
        }
        else
        {
            sprite.depth++;
        }

    }


    /// <summary>
    /// A slot sprite dropped onto this icon assigns the icon's alien to that slot; any other
    /// dragged object is ignored.
    /// </summary>
    void OnDrop(GameObject drag)
    {
        DeckDragSprite spriteDrag = drag.GetComponent<DeckDragSprite>();

        if (spriteDrag == null)
        {
            return;
        }

        dsuManager.iconNumber = iconNumber;
        dsuManager.buttonNumber = spriteDrag.buttonNumber;
        dsuManager.DeckSet();
    }
}
