/*
 * Alien icon in the deck editor's list. While the UFO object sits exactly at (0,240,-250), it
 * enables its DeckDragIcon and copies in this icon's sprite and number. Update shows the tap hint
 * only while a slot sprite is being dragged, and a filter over every icon except the selected one.
 * Dropping a slot sprite here assigns this alien to that slot.
 */
using UnityEngine;

public class DeckIcon : MonoBehaviour {

    [SerializeField]
    private DeckSelectUfoManager deckManager = null;
    [SerializeField]
    private GameObject ufoObject = null;
    [SerializeField]
    private UI2DSprite originalSprite = null;
    [SerializeField]
    private DeckDragIcon ddIcon = null;
    [SerializeField]
    private int iconNumber = 0;

    [SerializeField]
    public UISprite sprite = null;
    [SerializeField]
    public UISprite filterSprite = null;
    [SerializeField]
    public UISprite tapSprite = null;

    /// <summary>
    /// Each enabling starts the icon with its sprite renderer off and no filter.
    /// </summary>
    void OnEnable()
    {
        sprite.enabled = false;
        filterSprite.gameObject.SetActive(false);
    }

    void Update()
    {
        // Exact Vector3 equality: the drag icon stays hidden while the UFO is still moving.
        if (ufoObject.transform.localPosition == new Vector3(0, 240, -250))
        {
            ddIcon.gameObject.SetActive(true);
            ddIcon.sprite.sprite2D = originalSprite.sprite2D;
            ddIcon.iconNumber = iconNumber;
        }
        else
        {
            ddIcon.gameObject.SetActive(false);
        }

        if (deckManager.dragFlg)
        {
            tapSprite.gameObject.SetActive(true);
        }
        else
        {
            tapSprite.gameObject.SetActive(false);
        }

        // Net effect: while an icon is selected, every other icon shows filterSprite; with
        // iconNumber -1, none do.
        if (deckManager.iconNumber == -1 || filterSprite.gameObject.activeSelf == true)
        {
            filterSprite.gameObject.SetActive(false);
        }

        if (deckManager.iconNumber == iconNumber)
        {
            if (filterSprite.gameObject.activeSelf == true)
            {
                filterSprite.gameObject.SetActive(false);
            }
        }
        else if (deckManager.iconNumber != -1 && filterSprite.gameObject.activeSelf == false)
        {
            filterSprite.gameObject.SetActive(true);
        }
    }

    void OnDrop(GameObject drag)
    {
        DeckDragSprite spriteDrag = drag.GetComponent<DeckDragSprite>();

        if (spriteDrag == null)
        {
            return;
        }

        deckManager.iconNumber = iconNumber;
        deckManager.buttonNumber = spriteDrag.buttonNumber;
        deckManager.DeckSet();
    }
}
