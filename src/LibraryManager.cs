/*
 * Runs the character library screen. On enable it takes the character list from
 * MainDatabaseController, fills the detail labels and large images for index 0, and spawns one
 * LibraryButton per character in a row. Every frame LibraryButtonSort enlarges the icon at
 * selectNumber and moves icons that leave a world-space band to the other end of the row, which
 * gives an endless scroll. A character counts as owned when its table record exists and has a
 * CharacterId.
 */
using System.Collections.Generic;
using UnityEngine;

public class LibraryManager : LibraryManagerBase
{
    //移動限界値
    public const int Height = -268;
    /// <summary>
    /// These are local-space layout values. Icon i sits at this object's local x plus i * 145, so
    /// icon 4 is 580 units right of icon 0, and Height is the shared local y.
    /// </summary>
    public const int NextWidth = 145;
    public const int SideLimit = 650;

    /// <summary>
    /// These are world-space x values for LibraryButtonSort. An icon whose x leaves the
    /// 248.4225–251.5725 band is moved one Width beyond a neighbour.
    /// </summary>
    public const float Width = 0.3625031f;
    public const float LeftLimit = 248.4225f;
    public const float RightLimit = 251.5725f;
    public const float center = 250f;
    public const float centerNear = 0.010f;

    [SerializeField]
    private UI2DSprite charaSprite;
    [SerializeField]
    private UISprite planetSprite;
    /// <summary>
    /// Label i is filled by the CharaStatus value numbered i, so the list order must follow the
    /// enum order from Number to Description.
    /// </summary>
    [SerializeField]
    private List<UILabel> charaStatusLabelList;
    [SerializeField]
    private List<CharacterDto> charaDataList;

    [SerializeField]
    private GameObject libraryButtonScroll;
    [SerializeField]
    private LibraryButton libraryButton;    

    [SerializeField]
    private List<LibraryButton> libraryButtonList;
    [SerializeField]
    private GameObject englishText;

    /// <summary>
    /// Holds the charaDataList index shown in detail. LibraryButtonSort compares it with button
    /// list positions to choose the enlarged icon.
    /// </summary>
    private int selectNumber = 0;       //中心のキャラ

    private void OnEnable()
    {
        if (Utility.Japanese)
        {
            englishText.SetActive(false);
        }
        else
        {
            englishText.SetActive(true);
        }

        // The list is fetched from the database only while this field is still null. The calls
        // below index charaDataList, so it has to be filled by then.
        if (charaDataList == null)
        {
            LoadCharacterDataForDatabase();

        }
        // Both calls read charaDataList, so loading must come first. Each enable builds a fresh
        // libraryButtonList.
        CharacterDataUpdate(0);

        CreateLibraryButtonList();
    }

    protected override void Update()
    {
        LibraryButtonSort(libraryButtonList);
    }

    //キャラクタ図鑑で必要なものすべてを初期化する
    public void CharacterDataUpdate(int number)
    {
        // Records the selection, then refreshes every non-null label slot for that character. A
        // null slot is skipped and keeps its old text.
        selectNumber = number;
        for (int i = 0, size = charaStatusLabelList.Count; i < size; i++)
        {
            if (charaStatusLabelList[i] == null)
            {
                continue;
            }
            SetCharacterDataForDatabase(number, i);
        }
    }

    //キャラクター・ステータスの設定をデータベースから取得して行う
    private void SetCharacterDataForDatabase(int num, int data)
    {
        // The slot index doubles as the CharaStatus value, so slot 1 is Name and slot 6 is
        // Description. An index above 6 matches no case, and only the trailing image lines run.
        CharaStatus status = (CharaStatus)data;
        
        switch (status)
        {
            case CharaStatus.Number:
                charaStatusLabelList[data].text = "No." + charaDataList[num].master.Id.ToString();
                break;
            case CharaStatus.Name:
                // An owned character shows its name and full-colour character and planet images.
                // Otherwise the label shows "???" and the same images are tinted black.
                if (charaDataList[num].table != null && charaDataList[num].table.CharacterId.HasValue)
                {
                    charaStatusLabelList[data].text = charaDataList[num].master.Name;
                    charaSprite.sprite2D = ResourceLoad("chara_" + (num + 1));
                    charaSprite.color = new Color(1f, 1f, 1f, 1f);
                    charaSprite.MakePixelPerfect();
                    planetSprite.spriteName = "wakusei_" + (num + 1);
                    planetSprite.color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    charaStatusLabelList[data].text = "???";
                    charaSprite.sprite2D = ResourceLoad("chara_" + (num + 1));
                    charaSprite.color = new Color(0f, 0f, 0f, 1f);
                    charaSprite.MakePixelPerfect();
                    planetSprite.spriteName = "wakusei_" + (num + 1);
                    planetSprite.color = new Color(0f, 0f, 0f, 1f);
                }
                  
                break;
            case CharaStatus.Planet:
                if (charaDataList[num].table != null && charaDataList[num].table.CharacterId.HasValue)
                {
                    charaStatusLabelList[data].text = charaDataList[num].master.Planet;
                }
                else
                {
                    charaStatusLabelList[data].text = "???";
                }
                break;
            case CharaStatus.Mind:
                charaStatusLabelList[data].text = charaDataList[num].master.Mind;
                break;
            case CharaStatus.Sex:
                charaStatusLabelList[data].text = charaDataList[num].master.Sex;
                break;
            case CharaStatus.Skill:
                if (charaDataList[num].table != null && charaDataList[num].table.CharacterId.HasValue)
                {
                    charaStatusLabelList[data].text = charaDataList[num].skill.Description;
                }
                else
                {
                    charaStatusLabelList[data].text = "???";
                }
                    break;
            case CharaStatus.Description:
                if (charaDataList[num].table != null && charaDataList[num].table.CharacterId.HasValue)
                {
                    charaStatusLabelList[data].text = charaDataList[num].master.Description;
                }
                else 
                {
                    // Instead of the description, an unowned character shows how to obtain it. The
                    // prefix is Japanese or English according to Utility.Japanese, and a
                    // placeholder appears when master.Get is null.
                    if (Utility.Japanese)
                    {
                        if (charaDataList[num].master.Get != null)
                        {
                            charaStatusLabelList[data].text = "入手条件： " + charaDataList[num].master.Get;
                        } 
                        else
                        {
                            charaStatusLabelList[data].text = "入手条件： ????";
                        }
                       
                    }
                    else
                    {
                        if (charaDataList[num].master.Get != null)
                        {
                            charaStatusLabelList[data].text = "Get conditions： " + charaDataList[num].master.Get;
                        }else
                        {
                            charaStatusLabelList[data].text = "Get conditions： Currently under investigation.";
                        }
                        
                    }
                   
                }break;
        } 

        // These lines run after every case, so the large images follow the selection even when the
        // Name slot is null. Only the Name case sets their tint. Resource names are 1-based: index
        // 0 loads "Character/chara_1" and "wakusei_1".
        charaSprite.sprite2D = ResourceLoad("chara_" + (num + 1));
        charaSprite.MakePixelPerfect();
        planetSprite.spriteName = "wakusei_" + (num + 1);
    }

    //データベースから取得する 
    private void LoadCharacterDataForDatabase()
    {
        if (MainDatabaseController.Character == null)
        {
            return;
        }

        if (MainDatabaseController.Character.Table == null)
        {
            return;
        }

        charaDataList = MainDatabaseController.Character.Table;
    }
    
    //ローカルのリソースから画像を取得する処理
    private Sprite ResourceLoad(string alienName)
    {
        string path = "Character/" + alienName;
        return Resources.Load<Sprite>(path);
    }

    private void CreateLibraryButtonList()
    {
        libraryButtonList = new List<LibraryButton>();
        for (int i = 0, size = charaDataList.Count; i < size; i++)
        {
            // A null entry gets no button, but i stays the charaDataList index passed to
            // Initialize, so every button reports its own character.
            if (charaDataList[i] == null)
            {
                continue;
            }
            LibraryButton iconInstance = Instantiate(libraryButton) as LibraryButton;
            iconInstance.gameObject.name += " " + i;
            // Assigning transform.parent keeps the world position, so scale and local position are
            // set after reparenting to place the icon in the scroll's space.
            iconInstance.transform.parent = libraryButtonScroll.transform;
            iconInstance.transform.localScale = new Vector3(1f, 1f, 1f);
            // The row starts at this manager's own local x and z. For example, i = 2 gives that x
            // plus 290 at y -268.
            iconInstance.transform.localPosition = new Vector3(transform.localPosition.x + i * NextWidth, Height, transform.localPosition.z);
            bool owned = false;
            if (charaDataList[i].table != null && charaDataList[i].table.CharacterId.HasValue)
            {
                owned = true;
            }
            else
            {
                owned = false;
            }
            iconInstance.Initialize(ResourceLoad("chara_" + (i + 1)), i ,owned);
            libraryButtonList.Add(iconInstance);
            iconInstance.gameObject.SetActive(true);
        }
    }

    //ステージアイコンのソート　無限スクロール
    private void LibraryButtonSort(List<LibraryButton> buttonList)
    {
        if (buttonList == null)
        {
            return;
        }
        // The inner pass repeats once per button. An icon placed beside a neighbour that wraps
        // later in the same pass is realigned on a later repetition.
        for (int i = 0, size = buttonList.Count; i < size; i++)
        {
            for (int j = 0, size1 = buttonList.Count; j < size1; j++)
            {
                if (buttonList[j] == null)
                {
                    continue;
                }

                //中心となるアイコンのスケール調整
                if(j == selectNumber)
                {
                    if(buttonList[j].transform.localScale != new Vector3(1.05f,1.05f,1.05f))
                    {
                        buttonList[j].transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
                    }
                }
                else
                {
                    if (buttonList[j].transform.localScale != new Vector3(1f, 1f, 1f))
                    {
                        buttonList[j].transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                }

                //右端に行ったら左に飛ばす
                if (buttonList[j].transform.position.x > RightLimit)
                {
                    if (j < size1 - 1)
                    {
                        buttonList[j].transform.position = buttonList[j + 1].transform.position + Vector3.right * -Width;
                    }
                    else
                    {
                        buttonList[j].transform.position = buttonList[0].transform.position + Vector3.right * -Width;
                    }
                }

                //左端に行ったら右に飛ばす
                if (buttonList[j].transform.position.x < LeftLimit)
                {
                    if (j > 0)
                    {
                        buttonList[j].transform.position = buttonList[j - 1].transform.position + Vector3.right * Width;
                    }
                    else
                    {
                        buttonList[j].transform.position = buttonList[size1 - 1].transform.position + Vector3.right * Width;
                    }
                }
            }
        }
    }
    
    //キャラクター・ステータスを定義
    public enum CharaStatus
    {
        /// <summary>
        /// These values are slot indexes in charaStatusLabelList, so reordering them changes which
        /// label shows which field.
        /// </summary>
        Number,
        Name,
        Planet,
        Mind,
        Sex,
        Skill,
        Description
    }
}
