/*
 * Drives the chat balloon on the stage-select screen. PlayTalk restarts the balloon animation with
 * a random line from the chat table, ChatLabelSet chooses the text, and BaloonDestroy hides the
 * balloon. Update freezes the animation while the login bonus dialog is open and resumes it
 * afterwards unless the balloon was hidden. The first time text is set, a tutorial line and a
 * finger pointer replace it.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalkManager : MonoBehaviour
{
    private const string FirstTalkSave = "FirstTalkSave";
    /// <summary>
    /// Reads 0 until set, and 0 means the tutorial line has not been shown yet. The setter does not
    /// flush, so ChatLabelSet calls Save itself.
    /// </summary>
    public static int FirstTalk {
        get {
            return PlayerPrefs.GetInt( FirstTalkSave );
        }
        set {
            PlayerPrefs.SetInt( FirstTalkSave, value );
        }
    }

    [SerializeField]
    private Animator baloonParentAnim;
    [SerializeField]
    private UILabel chatLabel;
    [SerializeField]
    private GameObject firstFinger;
    [SerializeField]
    private GameObject loginBonusDialog;

    private List<ChatDto> chat = null;

    private bool baloonDestroyFlg = false;


    private void Initialize()
    {
        // Leaves chat unchanged when the table is missing or empty, and the chat lookups below
        // rely on a loaded table.
        if( MainDatabaseController.Chat == null ) {
            return;
        }

        if( MainDatabaseController.Chat.Table == null ) {
            return;
        }

        if( MainDatabaseController.Chat.Table.Count == 0 ) {
            return;
        }

        chat = MainDatabaseController.Chat.Table;
    }

    public void ChatLabelSet( int n, int category ) {
        // With n 0, category -1 picks 1 or 2, because the integer Range excludes its max. Category
        // 1 shows, with equal chance, either a greeting naming stage StageProgress()+1 or a random
        // chat row from 0 to 14. Any other category leaves the text as it was.
        if( n == 0 ) {
            if( category == -1 ) {
                category = Random.Range( 1, 3 );
            }
            switch( category ) {
            case 1:
                int rand = Random.Range( 1, 3 );
                
                if( rand == 1 ) {
                    if (Utility.Japanese)
                    {
                        chatLabel.text = "おかえりなさい！\n次はステージ" + ( AchievementManager.StageProgress() + 1 ) + "\nだよ！";
                    }
                    else
                    {
                        chatLabel.text = "Welcome back!\nStage " + ( AchievementManager.StageProgress() + 1 ) + " is next!";
                    }
                } else {
                    int chatIndex = Random.Range( 0, 15 );
                    Initialize();
                    chatLabel.text = chat[chatIndex].master.Content;

                }
                break;
            }
        } else {
            // For any other n, category is a chat row index, and -1 picks one of rows 0 to 14 at
            // random.
            if( chat == null ) {
                Initialize();
            }
            if( category == -1 ) {
                category = Random.Range( 0, 15 );
            }
            chatLabel.text = chat[category].master.Content;
        }
        
        // Runs after the choice above so the welcome text overrides it once. The flag is saved
        // right away so later calls skip this step.
        if( FirstTalk == 0 )
        {
            firstFinger.SetActive(true);
            if (Utility.Japanese)
            {
                chatLabel.text = "ようこそパズリアンズへ！\n最初のステージをタップしてみてね！";
            }
            else
            {
                chatLabel.text = "Welcome to Puzzliens!\nTap the first stage!";
            }
            FirstTalk = 1;
            PlayerPrefs.Save();
        }
    }

    private void Update()
    {
        // While the login bonus dialog is up, the balloon is held at full size with opaque black
        // text. Once the dialog closes the animator restarts, unless BaloonDestroy set the flag.
        if( loginBonusDialog.activeSelf )
        {
            baloonParentAnim.enabled = false;
            baloonParentAnim.transform.localScale = new Vector3( 1f, 1f, 1f );
            chatLabel.color = new Color( 0f, 0f, 0f, 1f );
        }
        else
        {
            if( baloonParentAnim.enabled == false )
            {
                if( baloonDestroyFlg == false )
                {
                    baloonParentAnim.enabled = true;
                }
            }
        }
    }

    /* ----------------------------------------------------------------------
     * ----------------------------------------------------------------------
     * 
     *  吹き出し
     *  
     * ---------------------------------------------------------------------- 
     * ----------------------------------------------------------------------
     */

    public void PlayTalk()
    {
        baloonDestroyFlg = false;
        baloonParentAnim.enabled = true;
        ChatLabelSet( 1, -1 );
        // Plays the clip from time 0 on layer 0, so each call replays it from the start.
        baloonParentAnim.Play( "Talk Baloon", 0 ,0 );
    }

    public void BaloonDestroy()
    {
        baloonDestroyFlg = true;
        baloonParentAnim.enabled = false;
        // Scaling to zero hides the balloon, and the flag keeps Update from turning the animator
        // back on.
        baloonParentAnim.transform.localScale = Vector3.zero;
    }
}
