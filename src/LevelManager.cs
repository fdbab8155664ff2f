/*
 * Raises the player level from the level table: a level counts as reached when the stars summed
 * over all stages meet its star requirement and its row is not marked cleared. Both entry points
 * cache the table, release levels when saved level data is absent, and reload it; SetInitialize
 * then rereads the table and checks for level ups, showing a dialog with the new level.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

    //******************************
    //*レベルテーブルのデータを入れるリスト
    //******************************
    private List<LevelDto> levelDtoList;
    //**********

    //******************************
    //*SerializeField呼び出し
    //******************************
    [SerializeField]
    private UILabel levelLabel;
    [SerializeField]
    private GameObject levelUpDialog;
    //**********

    //******************************
    //*SetInitialize呼び出し
    //******************************
    public void SetInitialize() {
        Initialize(); //イニシャライズ
        ReleaseLevel(); //レベルの解放処理
        if(MainDatabaseController.Level != null) {
            MainDatabaseController.Level.Load();
        }
        // Initialize runs again because Load may have replaced the table, and ClearCheck must see
        // the reloaded rows.
        Initialize(); //読み直した表を使う
        ClearCheck(); //レベルアップしてないかチェック
    }
    //**********

    //******************************
    //*ゲーム始め時の処理
    //******************************
    public void FirstInitialize() {
        Initialize(); //イニシャライズ
        ReleaseLevel(); //レベルの解放処理
        if(MainDatabaseController.Level != null) {
            MainDatabaseController.Level.Load();
        }
    }
    //**********


    //******************************
    //*イニシャライズ
    //******************************
    private void Initialize() {
        if(MainDatabaseController.Level == null) { return; }
        if(MainDatabaseController.Level.Table == null) { return; }
        levelDtoList = MainDatabaseController.Level.Table;
    }
    //**********

    //******************************
    //*レベルの解放処理
    //******************************
    void ReleaseLevel() {
        if(levelDtoList == null) { return; }
        // Releasing happens only when the first row is null or its saved Id is null; each row with
        // master data is then released by its 1-based index.
        if(levelDtoList[0] == null || (levelDtoList[0] != null && levelDtoList[0].table.Id == null)) {
            for(int i = 0, j = levelDtoList.Count; i < j; i++) {
                if(levelDtoList[i] == null) { continue; }
                if(levelDtoList[i].master == null) { continue; }
                MainDatabaseController.Level.ReleaseLevel(i + 1);
            }
        }
    }
    //**********

    //******************************
    //*レベルアップしてないかチェック
    //******************************
    void ClearCheck() {
        bool isUp = false;
        // Every uncleared level whose requirement is met grants one level and one money in the
        // same pass; e.g. with 12 stars and uncleared requirements of 5 and 10, Level goes from 1
        // to 3 and Money rises by 2.
        for(int i = 0, j = levelDtoList.Count; i < j; i++) {
            if(levelDtoList[i] == null) { continue; }
            if(levelDtoList[i].master == null) { continue; }
            if(levelDtoList[i].table == null) { continue; }
            if(levelDtoList[i].table.Clear == 1) { continue; }
            if(StarCount() < levelDtoList[i].master.Star) { continue; }
            var user = MainDatabaseController.User.Table[0];

            // A null Level is treated as 1 before the increment, so the first level up stores 2.
            if(user.Level == null) { user.Level = 1; }
            user.Level++;
            user.Money++;
            MainDatabaseController.User.Update(0); //Initialize経由
            // The level row is saved by its 0-based list index, while ReleaseLevel above passes i
            // + 1.
            MainDatabaseController.Level.Update(i); //Initialize経由。引数でレベルテーブルの添え字


            isUp = true;
        }

        // One message shows the level after all increments, not one per level gained.
        if(isUp) {
            if(Utility.Japanese) {
                levelLabel.text = "レベル" + MainDatabaseController.User.Table[0].Level + "に上がりました！";
            } else {
                levelLabel.text = "You went up to level " + MainDatabaseController.User.Table[0].Level + " !";
            }
            levelUpDialog.SetActive(true);
        }
    }
    //**********

    //******************************
    //*全ステージからスターをカウントして総スターを獲得
    //******************************
    private int StarCount() {
        var stageList = MainDatabaseController.Stage.Table;
        int starCount = 0;

        for(int i = 0, j = stageList.Count; i < j; i++) {
            if(stageList[i] == null) { continue; }
            if(stageList[i].table == null) { continue; }
            // Stages with no stored star count add nothing to the total.
            if(stageList[i].table.StarCount == null) { continue; }
            starCount += stageList[i].table.StarCount.Value;
        }
        return starCount;
    }
    //**********
}
