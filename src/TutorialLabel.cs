/*
 * Types originalText into the label one character per tick and raises nextFlg once the text is
 * complete. TextSet starts a new message.
 */
using UnityEngine;

public class TutorialLabel : MonoBehaviour  
{
    private const float DefaultRange = 0.05f;
	
    [SerializeField]
    private UILabel label;
    [SerializeField]
    private string originalText;
	[SerializeField]
	private TutorialCharacter tutorialCharacter;

    private int textSize = 0;
    private string text;

    private float range = 0.03f;
    private float timer;

    //外部呼び出し
    public bool nextFlg;

    void Awake()
    {
        nextFlg = false;
    }

	// Update is called once per frame
	void Update () 
	{
	    timer -= Time.deltaTime;

        if(timer < 0)
        {
            TextLead();
            timer = range;
        }
	}

    private void TextLead()
    {
        // textSize counts the hidden characters. For "abc" it goes 2, 1, 0, showing "a", "ab",
        // "abc", and the next tick finds -1 and sets nextFlg.
        if (textSize >= 0)
        {
            text = string.Empty;    //一度「text」を空にしている

            //一文字ずつ表示する処理（textSize得表示する文字の個数で改行コードの数だけ足す）
            for (int i = 0, length = originalText.Length - textSize; i < length; i++)
                text += originalText[i];
			
            //本文出力
            label.text = text;

            textSize--; //表示個数を1個減らす        
            tutorialCharacter.moveTimer = 0.1f;
        }
        else
        {
            nextFlg = true;
        }
    }

    //からの場合は間隔を0.05
    public void TextSet(string nextText)
    {
        range = DefaultRange;
        originalText = nextText;
        // Sets the tick to 0.05 s. Before any TextSet the tick is 0.03 s and textSize is 0, so the
        // serialized text appears whole on the first tick.
        textSize = originalText.Length - 1;
        nextFlg = false;

    }
}
