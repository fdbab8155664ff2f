/*
 * Fills a list of status labels each time the object is enabled, reading the first user row and
 * summing the stage and character tables. Indexes 0 to 6 show level, stars, fragments, aliens,
 * clears, game overs and play hours, and Japanese text adds unit suffixes. Labels past index 6 are
 * left alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserStatusManager : MonoBehaviour
{
    [SerializeField]
    private List<UILabel> statusNumLabelList;

    private UserDto user;

    /// <summary>
    /// Takes the first row of the user table. If anything along the way is missing, user keeps its
    /// previous value, which is null on the first enable.
    /// </summary>
    private void Initialize()
    {
        if( MainDatabaseController.User == null ) {
            return;
        }

        if( MainDatabaseController.User.Table == null ) {
            return;
        }

        if( MainDatabaseController.User.Table.Count == 0 ) {
            return;
        }

        if( MainDatabaseController.User.Table[0] == null ) {
            return;
        }

        user = MainDatabaseController.User.Table[0];
    }

    private void OnEnable()
    {
        Initialize();
        if( user == null ) {
            return;
        }

        for( int i = 0, imax = statusNumLabelList.Count; i < imax; i ++ ) {
            if( statusNumLabelList[i] == null ) {
                continue;
            }

            if (Utility.Japanese)
            {
                switch( i ) {
                case 0:
                    // A missing level is written back onto the user object as 1 before display; a
                    // missing fragment count is set to 0 the same way in both languages.
                    if( user.Level == null ) {
                        user.Level = 1;
                    }
                    statusNumLabelList[i].text = user.Level.ToString(); // レベル
                    break;
                case 1:
                    statusNumLabelList[i].text = StarCount().ToString() + "個";
                    break;
                case 2:
                    if( user.Fragment == null ) {
                        user.Fragment = 0;
                    }
                    statusNumLabelList[i].text = user.Fragment.ToString() + "個";
                    break;
                case 3:
                    statusNumLabelList[i].text = AlienCount().ToString() + "体";
                    break;
                case 4:
                    statusNumLabelList[i].text = ClearCount().ToString() + "回";
                    break;
                case 5:
                    statusNumLabelList[i].text = GameOverCount().ToString() + "回";
                    break;
                case 6:
                    statusNumLabelList[i].text = PlayTimeCount().ToString() + "時間";
                    break;
                }
            }
            else
            {
                switch( i ) {
                case 0:
                    // The English level comes from stars rather than the stored level:
                    // StarCount()/20+1, so 45 stars show level 3.
                    statusNumLabelList[i].text = ( (StarCount()/20)+1 ).ToString();
                    break;
                case 1:
                    statusNumLabelList[i].text = StarCount().ToString();
                    break;
                case 2:
                    if (user.Fragment == null)
                    {
                        user.Fragment = 0;
                    }
                    statusNumLabelList[i].text = user.Fragment.ToString();
                    break;
                case 3:
                    statusNumLabelList[i].text = AlienCount().ToString();
                    break;
                case 4:
                    statusNumLabelList[i].text = ClearCount().ToString();
                    break;
                case 5:
                    statusNumLabelList[i].text = GameOverCount().ToString();
                    break;
                case 6:
                    statusNumLabelList[i].text = PlayTimeCount().ToString();
                    break;
                }
            }
        }
    }

    private int StageProgress()
    {
        // Returns the index of the first stage whose table is missing or has no update time. Null
        // entries are skipped, and 0 is returned if every stage has an update time.
        var stage = MainDatabaseController.Stage.Table;

        var n = 0;

        for( int i = 0, imax = stage.Count; i < imax; i ++ ) {
            if( stage[i] == null ) {
                continue;
            }
            if( stage[i].table != null ) {
                if( stage[i].table.UpdateDatetime != null ) {
                    continue;
                }
            }
            n = i;
            break;
        }

        return n;
    }

    private int StarCount()
    {
        var stage = MainDatabaseController.Stage.Table;

        int starCount = 0;

        for( int i = 0, imax = stage.Count; i < imax; i ++ ) {
            // Null entries, tables or counts are skipped here and in ClearCount, so an empty table
            // gives 0.
            if( stage[i] == null || stage[i].table == null || stage[i].table.StarCount == null ) {
                continue;
            }

            starCount += stage[i].table.StarCount.Value;
        }

        return starCount;
    }

    private int ClearCount()
    {
        var stage = MainDatabaseController.Stage.Table;

        int clearCount = 0;

        for( int i = 0, imax = stage.Count; i < imax; i ++ ) {
            if( stage[i] == null || stage[i].table == null || stage[i].table.ClearCount == null ) {
                continue;
            }

            clearCount += stage[i].table.ClearCount.Value;
        }

        return clearCount;
    }

    private int GameOverCount()
    {
        return CellManager.GameOverCount;
    }

    private int AlienCount()
    {
        var character = MainDatabaseController.Character.Table;

        // Starts at the full count and returns the index of the first character without an id,
        // which is how many are owned in a row from the start. For example, owned, owned, missing
        // gives 2. Null entries are skipped.
        var n = character.Count; // 全て所持なら全数

        // 未所持character検索
        for( int i = 0, imax = character.Count ; i < imax; i ++ ) {
            if( character[i] == null ) {
                continue;
            }
            if( character[i].table != null ) {
                if( character[i].table.CharacterId != null ) {
                    continue;
                }
            }
            n = i;
            break;
        }

        return n;
    }

    private int PlayTimeCount()
    {
        // Whole hours from seconds by integer division, so 5400 seconds show 1.
        return LoginTimer.LoginSecond / 60 / 60;
    }

    private int PlayDayCount()
    {
        return LoginBonusManager.TotalLogin;
    }
}
