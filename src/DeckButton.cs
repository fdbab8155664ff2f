/*
 * Deck slot button in the deck editor. Initialize fills in the alien's picture and text, blacks
 * out aliens not yet obtained, staggers the slide-in and passes the slot number to its
 * DeckDragSprite. Update slides the button up to y 0 and shows the tap hint and highlight
 * according to DeckSelectUfoManager's dragFlg and buttonNumber. Dropping a DeckDragIcon on it
 * assigns that alien to this slot through DeckSet.
 */
using UnityEngine;

public class DeckButton : MonoBehaviour {

    [SerializeField]
    private UI2DSprite alienSprite = null;
    [SerializeField]
    private UILabel alienNameLabel = null;
    [SerializeField]
    private UILabel alienDescriptionLabel = null;

    [SerializeField]
    private DeckSelectUfoManager deckManager = null;

    [SerializeField]
    private DeckDragSprite dds = null;

    [SerializeField]
    private int myNumber = 0;

    [SerializeField]
    private UISprite sprite = null;
    [SerializeField]
    public UISprite tapSprite = null;

    private int buttonNumber;

    float timer = 0.2f;
    float speed = 10.0f;
    // Use this for initialization
    public void Initialize (Sprite sprite,int number,string name,string description,bool get) {
        alienSprite.sprite2D = sprite;
        alienNameLabel.text = name;
        alienDescriptionLabel.text = description;
        if(get)
        {
            alienSprite.color = new Color(1, 1, 1, 1);
        }
        else
        {
            alienSprite.color = new Color(0, 0, 0, 1);
        }

        myNumber = number;
        // 1-based slot number, shared with the DeckDragSprite so drops from either side name the
        // same slot.
        buttonNumber = myNumber + 1;
        // Staggers the slide-in: number 3 gives 3 * 0.2 = 0.6 seconds of delay.
        timer = myNumber * timer;

        dds.buttonNumber = buttonNumber;
        dds.sprite.sprite2D = alienSprite.sprite2D;
    }
	
	// Update is called once per frame
	void Update () {
        timer -= Time.deltaTime;

        if (timer < 0.0f)
        {
            if(transform.localPosition.y < 0.0f)
            {
                // Moves a fixed 10 units per frame, not scaled by deltaTime, until y reaches 0 and
                // is clamped there.
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + speed, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 0.0f, transform.localPosition.z);
            }

        }

        if (!deckManager.dragFlg)
        {
            tapSprite.gameObject.SetActive(true);
        }
        else
        {
            tapSprite.gameObject.SetActive(false);
        }

        // Net effect of these checks: while a slot is selected, every button except the selected
        // one shows sprite; with buttonNumber -1, none do.
        if (deckManager.buttonNumber == -1 || sprite.gameObject.activeSelf == true)
        {
            sprite.gameObject.SetActive(false);
        }

        if (deckManager.buttonNumber == buttonNumber)
        {
            if (sprite.gameObject.activeSelf == true)
            {
                sprite.gameObject.SetActive(false);
            }
        }
        else if (deckManager.buttonNumber != -1 && sprite.gameObject.activeSelf == false)
        {
            sprite.gameObject.SetActive(true);
        }
    }

    void OnDrop(GameObject drag)
    {
        DeckDragIcon iconDrag = drag.GetComponent<DeckDragIcon>();

        if(iconDrag != null)
        {
            deckManager.iconNumber = iconDrag.iconNumber;
            deckManager.buttonNumber = buttonNumber;
            deckManager.DeckSet();
        }
    }
}
