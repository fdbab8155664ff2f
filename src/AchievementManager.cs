/*
 * Builds and runs the achievements dialog. When enabled, it takes the achievement table from
 * MainDatabaseController, seeds entries through ReleaseAchieve, reloads the table and takes it
 * again. AchieveDialogOpen starts the dialog's open animation and sets openFlg. Update then waits
 * until the dialog is active at full scale before AchieveCreate clones one row per achievement,
 * recomputes each row's progress from stage, character and login data, and pays out any reward not
 * yet claimed. Every frame AchieveSort shows only the rows whose world y lies in a narrow band.
 * AchieveDialogClose destroys the rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour {

    /// <summary>
    /// Vertical step between consecutive achievement rows; row i sits i * -80 below the template's
    /// offset.
    /// </summary>
    const int range = -80;

	[SerializeField]
	private Achieve achieve = null;

	[SerializeField]
	private GameObject achieveDialog = null;
	[SerializeField]
	private Animator dialogOpenAnim = null;

	private List<AchieveDto> achieveDtoList;
    /// <summary>
    /// Rows built by AchieveCreate; null until the dialog is first built and again after
    /// AchieveDialogClose, which also stops AchieveSort.
    /// </summary>
    private List<GameObject> achieveObjectList;
    /// <summary>
    /// Set by AchieveDialogOpen and cleared after one AchieveCreate, so rows are built once per
    /// opening.
    /// </summary>
    private bool openFlg = false;

    /// <summary>
    /// Leaves achieveDtoList unchanged when the achieve controller or its table is missing.
    /// </summary>
    void Initialize() {
        if (MainDatabaseController.Achieve == null) return;
        if (MainDatabaseController.Achieve.Table == null) return;
        achieveDtoList = MainDatabaseController.Achieve.Table;
    }

    /// <summary>
    /// The first Initialize gives ReleaseAchieve a table to seed; Load then rereads the data, and
    /// the second Initialize takes the table reference as it stands after the reload.
    /// </summary>
    void OnEnable() {
        Initialize();
        ReleaseAchieve();
        if (MainDatabaseController.Achieve != null)
            MainDatabaseController.Achieve.Load();
        Initialize();
    }

    void Update() {
		// Exact comparison with scale (1,1,1): rows are created only once the open animation has
		// brought the dialog to full size.
		if(openFlg&&achieveDialog.activeSelf == true&& achieveDialog.transform.localScale == new Vector3(1,1,1)) {
			AchieveCreate();
			openFlg = false;
		}

		AchieveSort();
	}

    /// <summary>
    /// Seeds entries when the one at position 0 or position 43 has no AchievementId yet. Each seed
    /// passes the 1-based position twice along with the master's PresentId.
    /// </summary>
    void ReleaseAchieve() {
        if (achieveDtoList == null) return;

        //テーブル初期化
        if (achieveDtoList[0] == null || (achieveDtoList[0] != null &&  achieveDtoList[0].table.AchievementId == null)) {
            for (int i = 0, n = achieveDtoList.Count; i < n; i++) {
                if (achieveDtoList[i] == null) continue;
                if (achieveDtoList[i].master == null) continue;
                MainDatabaseController.Achieve.ReleaseAchieve(i + 1, i + 1, achieveDtoList[i].master.PresentId.Value);
            }
        }

        // Same seeding as above, but starting from position 43, so entries from there on can be
        // seeded on their own while the earlier ones are left alone.
        if (achieveDtoList[43] == null || (achieveDtoList[43] != null && achieveDtoList[43].table.AchievementId == null)) {
            for (int i = 43, n = achieveDtoList.Count; i < n; i++) {
                if (achieveDtoList[i] == null) continue;
                if (achieveDtoList[i].master == null) continue;
                MainDatabaseController.Achieve.ReleaseAchieve(i + 1, i + 1, achieveDtoList[i].master.PresentId.Value);
            }
        }
    }

    void AchieveCreate() {
		if (achieveDtoList == null) return;
		if (achieveDtoList.Count == 0) return;

        achieveObjectList = new List<GameObject>();

		// Rows are placed by list position, so a skipped null entry leaves an empty gap rather
		// than closing up.
		for (int i = 0, n = achieveDtoList.Count; i < n; i++) {
			if (achieveDtoList[i] == null) continue;
			if (achieveDtoList[i].master == null) continue;

            Achieve newAchieve = Instantiate(achieve) as Achieve;
            newAchieve.transform.parent = achieve.transform.parent;
            newAchieve.transform.localScale = new Vector3(1, 1, 1);

            // Example: template y 0 and i = 2 give 0 + (-160) + 40 = -120.
            newAchieve.transform.localPosition = new Vector3(0, achieve.transform.localPosition.y + (range * i) + 40, 0);

            string title = null;
            int presentNum = 1;

            string current = null;
            string giftIcon = null;
            bool getFlg = false;

            if (Utility.Japanese) {
                // Types 1 to 7 set the title and overwrite the in-memory Current with a freshly
                // computed value; any other type leaves title null and Current as loaded.
                switch (achieveDtoList[i].master.Type) {
                    case 1:
                        title = "ステージ進行度";
                        achieveDtoList[i].table.Current = StageProgress();
                        break;
                    case 2:
                        title = "クリア回数";
                        achieveDtoList[i].table.Current = this.ClearCount();
                        break;
                    case 3:
                        title = "ゲームオーバー回数";
                        achieveDtoList[i].table.Current = this.GameOverCount();
                        break;
                    case 4:
                        title = "エイリアン使用回数";
                        achieveDtoList[i].table.Current = this.AlienUseCount();
                        break;
                    case 5:
                        title = "プレイ時間";
                        achieveDtoList[i].table.Current = this.PlayTimeCount();
                        break;
                    case 6:
                        title = "ログイン日数";
                        achieveDtoList[i].table.Current = this.PlayDayCount();
                        break;
                    case 7:
                        title = "エンドレス スコア";
                        achieveDtoList[i].table.Current = this.EndlessStageScore();
                        break;
                }
            }
            else {
                switch (achieveDtoList[i].master.Type) {
                    case 1:
                        title = "Stage Num";
                        achieveDtoList[i].table.Current = StageProgress();
                        break;
                    case 2:
                        title = "Stage Clear";
                        achieveDtoList[i].table.Current = this.ClearCount();
                        break;
                    case 3:
                        title = "Game Over";
                        achieveDtoList[i].table.Current = this.GameOverCount();
                        break;
                    case 4:
                        title = "Alien Use";
                        achieveDtoList[i].table.Current = this.AlienUseCount();
                        break;
                    case 5:
                        title = "Play Time";
                        achieveDtoList[i].table.Current = this.PlayTimeCount();
                        break;
                    case 6:
                        title = "Total Login Day";
                        achieveDtoList[i].table.Current = this.PlayDayCount();
                        break;
                    case 7:
                        title = "Endless Score";
                        achieveDtoList[i].table.Current = this.EndlessStageScore();
                        break;
                }
            }

            // Type 6 rewards 2 units; every other type rewards 1.
            if (achieveDtoList[i].master.Type == 6) {
                presentNum = 2;
            }

            int currentAchieveNum = achieveDtoList[i].table.Current.Value;

            // Clamps the shown numerator to the goal. For example, Current 7 against Value 5 shows
            // "5/5". When either value is null the lifted >= is false, so no clamp happens.
            if (achieveDtoList[i].table.Current >= achieveDtoList[i].master.Value) {
                currentAchieveNum = achieveDtoList[i].master.Value.Value;
            }

            current = currentAchieveNum + "/" + achieveDtoList[i].master.Value;

            // PresentId 1 pays coins into Money and 2 pays life into Stamina; any other id gives
            // no reward and a null icon. Clear goes to 1 in the same step as the payout, so while
            // Clear stays 1 reopening the dialog does not pay again.
            switch (achieveDtoList[i].master.PresentId) {
                case 1:
                    if (achieveDtoList[i].table.Current >= achieveDtoList[i].master.Value) {
                        if (achieveDtoList[i].table.Clear == 0) {
                            UserDto user = MainDatabaseController.User.Table[0];
                            user.Money = user.Money + presentNum;
                            MainDatabaseController.User.Update(0);

                            achieveDtoList[i].table.Clear = 1;
                            MainDatabaseController.Achieve.Update(i);
                        }
                    }
                    giftIcon = "coin";
                    break;

                case 2:
                    if (achieveDtoList[i].table.Current >= achieveDtoList[i].master.Value) {
                        if (achieveDtoList[i].table.Clear == 0) {
                            UserDto user = MainDatabaseController.User.Table[0];
                            user.Stamina += presentNum;
                            MainDatabaseController.User.Update(0);

                            achieveDtoList[i].table.Clear = 1;
                            MainDatabaseController.Achieve.Update(i);
                        }
                    }
                    giftIcon = "life";
                    break;
            }

            // The row shows as obtained if the goal is met now or was claimed earlier, even if
            // Current has since dropped below the goal.
            if (achieveDtoList[i].table.Current >= achieveDtoList[i].master.Value || (achieveDtoList[i].table.Clear >= 1)) {
                getFlg = true;
            }

            newAchieve.Initialize(title,"x"+presentNum, current, giftIcon,getFlg);

            newAchieve.gameObject.SetActive(true);

            achieveObjectList.Add(newAchieve.gameObject);
        }

		
	}

    public void AchieveDialogOpen() {
        openFlg = true;
        // The dialog is reactivated with the open controller each time, so its open animation
        // replays from the start.
        achieveDialog.GetComponent<Animator>().runtimeAnimatorController = dialogOpenAnim.runtimeAnimatorController;
        achieveDialog.SetActive(true);
    }

    /// <summary>
    /// Destroys only the rows; the dialog object itself stays active. With no rows built it does
    /// nothing.
    /// </summary>
    public void AchieveDialogClose() {
        if (achieveObjectList == null || achieveObjectList.Count == 0) return;
        for (int i = 0, n = achieveObjectList.Count; i < n; i++) {
            if (achieveObjectList[i] == null) continue;
            Destroy(achieveObjectList[i]);
        }
        achieveObjectList = null;
    }

	public static int StageProgress() {
		List<StageDto> stageDtoList = MainDatabaseController.Stage.Table;
		int progress = 0;

		// Counts stages in list order up to the first one with no table or a null ClearCount.
		// Entries that are null or have a master Id below 1 are skipped without stopping the
		// count. Example: Ids 1 and 2 have a ClearCount and Id 3 does not, giving 2.
		for (int i = 0, n = stageDtoList.Count; i < n; i++) {
			if (stageDtoList[i] == null || stageDtoList[i].master.Id < 1) continue;
			if (stageDtoList[i].table == null || stageDtoList[i].table.ClearCount == null) break;
			progress++;
		}

		return progress;
	}

    int ClearCount() {
        List<StageDto> stageDtoList = MainDatabaseController.Stage.Table;
        int count = 0;

        // Totals ClearCount across all stages, skipping entries that have no table or no value.
        for (int i = 0, n = stageDtoList.Count; i < n; i++) {
            if (stageDtoList[i] == null || stageDtoList[i].table == null || stageDtoList[i].table.ClearCount == null) continue;
            count += stageDtoList[i].table.ClearCount.Value;
        }

        return count;
    }

    int GameOverCount() {
        List<StageDto> stageDtoList = MainDatabaseController.Stage.Table;
        int count = 0;

        for (int i = 0, n = stageDtoList.Count; i < n; i++) {
            if (stageDtoList[i] == null || stageDtoList[i].table == null || stageDtoList[i].table.ClearCount == null || stageDtoList[i].table.PlayCount == null) continue;
            count += (stageDtoList[i].table.PlayCount.Value - stageDtoList[i].table.ClearCount.Value);
        }

        return CellManager.GameOverCount;
    }

    int AlienUseCount() {
        List<CharacterDto> characterDtoList = MainDatabaseController.Character.Table;
        int count = 0;

        // Totals each character's UseCount, skipping characters that have no table or no count.
        for (int i = 0, n = characterDtoList.Count; i < n; i++) {
            if (characterDtoList[i] == null || characterDtoList[i].table == null || characterDtoList[i].table.UseCount == null) continue;
            count += characterDtoList[i].table.UseCount.Value;
        }

        return count;
    }

    int PlayTimeCount(){
        // Integer division drops partial hours: 7199 seconds gives 1.
        int hour = LoginTimer.LoginSecond / 60 / 60;
        return hour;
    }

    int PlayDayCount() {
        return LoginBonusManager.TotalLogin;
    }

    int EndlessStageScore() {
        // Stage id -1 is looked up directly; returns 0 when it has no recorded ScoreMax.
        StageDto endlessStage = MainDatabaseController.Stage.LoadStageFromStageId(-1);
        if (endlessStage.table.ScoreMax != null) {
            return endlessStage.table.ScoreMax.Value;
        }
        return 0;
    }

    void AchieveSort() {
        if (achieveObjectList == null || achieveObjectList.Count == 0) return;

        for (int i = 0; i < achieveObjectList.Count; i++) {
            // A row is active only while its world y lies between 248.6 and 251. SetActive is
            // called only when the state actually has to change.
            if (achieveObjectList[i].transform.position.y < 248.6f || achieveObjectList[i].transform.position.y > 251f) {
                if (achieveObjectList[i].gameObject.activeSelf) {
                    achieveObjectList[i].gameObject.SetActive(false);
                }
            }
            else {
                if (achieveObjectList[i].gameObject.activeSelf == false) {
                    achieveObjectList[i].gameObject.SetActive(true);
                }
            }
        }
    }

}
