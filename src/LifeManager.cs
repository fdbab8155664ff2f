/*
 * Manages stamina for the user row: it restores one point per 600 seconds up to five, shows the
 * count and an mm:ss timer each frame, and spends or buys points. UseLife takes a point before
 * play and stamps the use time when stamina leaves full; SetLifeLabel derives recovery from that
 * stamp and moves it forward one period per point restored, so leftover time carries over. The
 * static RealTime properties expose the latest count and remaining seconds to other code.
 * Purchases spend rainbow stars through the controller and fall back to its shop dialog.
 */
using UnityEngine;
using System;

public class LifeManager : MonoBehaviour {
    //******************************
    //*定数
    //******************************
    public const int LifeMax = 5; //体力の最大値
    /// <summary>
    /// The cap of five stops timed recovery only; LifePlusUp adds five points without checking it.
    /// </summary>
    public const int OneRecoveryTime = 600; //体力が回復するまでの時間。単位は秒。600秒=10分
    //**********


    //******************************
    //*ゲームシーン上に戻った際に使われるステータス
    //******************************
    public static int LifeNumRealTime { get; private set; } //現在の体力
    public static float RecoveryTimerRealTime { get; private set; } //体力回復までの時間
    //**********

    //******************************
    //*SerializeField呼び出し
    //******************************
    [SerializeField]
    private RainbowStarControll rainbowStarControll;
    [SerializeField]
    private CloseButtonOriginal closeButtonOriginal;
    [SerializeField]
    private GameObject lifeBuyDialog;
    [SerializeField]
    private Animator dialogOpenAnimator;
    [SerializeField]
    private UILabel lifeBuyLabel;
    [SerializeField]
    private UILabel lifeNumLabel;
    [SerializeField]
    private UILabel lifeTimeLabel;
    //**********

    //******************************
    //*その他
    //******************************
    public UserDto user; //ユーザーデータ格納用
    private int lifeNum; //体力ローカル格納用
    private int lifePlusNum; //一時的に体力を増やすデータ
    private string lifeUseTime; //最終的に体力を使った時間
    private string lifeNowTime; //今の時間
    //**********

    //******************************
    //*イニシャライズ
    //******************************
    public void Initialize() {
        // Each guard leaves user null, and callers retry on a later call.
        if(MainDatabaseController.User == null) { return; }
        if(MainDatabaseController.User.Table == null) { return; }
        if(MainDatabaseController.User.Table.Count == 0) { return; }
        if(MainDatabaseController.User.Table[0] == null) { return; }
        user = MainDatabaseController.User.Table[0];
    }
    //**********

    //******************************
    //*開始時の処理
    //******************************
    void Start() {
        if(user == null) { Initialize(); }
        if(user == null) { return; }

        //残機の追加処理
        if(user.StaminaPlus != null || user.StaminaPlus >= 0) {
            // Folds the stored bonus stamina into Stamina, zeroes it and saves row 0.
            user.Stamina += user.StaminaPlus.Value;
            user.StaminaPlus = 0;
            MainDatabaseController.User.Update(0);
        }
    }
    //**********

    //******************************
    //*1フレーム毎の処理
    //******************************
    void Update() {
        if(lifeNumLabel != null) {
            SetLifeLabel(); //表示処理
        }
    }
    //**********

    //******************************
    //*ライフを使って時間を計る処理
    //******************************
    private void SaveUseLife() {
        if(user == null) { Initialize(); return; }

        // Called only when stamina drops from full, so the timer starts from the first point used.
        user.StaminaUseDatetime = DateTime.Now; //体力が0になるまで体力を使った時間を記録
        MainDatabaseController.User.Update(0);
    }
    //**********

    //******************************
    //*体力回復までの時間を計る処理
    //******************************
    private int RecoveryTime() {
        if(user == null) { Initialize(); return 0; }

        // A missing stamp becomes now, so elapsed time is 0 and the timer shows 10:00.
        if(user.StaminaUseDatetime == null) { user.StaminaUseDatetime = DateTime.Now; }
        TimeSpan elapsedTime = DateTime.Now - user.StaminaUseDatetime;

        return (int)elapsedTime.TotalSeconds; //体力を使った時から今の時間を差し引いて、今の時間が最後に体力を使った時間からどれくらいの時間が経ったかを計る
    }
    //**********

    //******************************
    //*体力・体力回復までの時間を表示処理
    //******************************
    private void SetLifeLabel() {
        if(lifeNumLabel == null) { return; }
        if(user == null) { Initialize(); return; }

        lifeNumLabel.text = user.Stamina.ToString();
        LifeNumRealTime = user.Stamina;
        // Seconds left until the next point; negative once more than one period has passed.
        int time = OneRecoveryTime - RecoveryTime();
        RecoveryTimerRealTime = time;


        // Restores one point per whole elapsed period and advances the stamp by 600 s each time;
        // e.g. 1,300 s after use with 2 points, time goes -700, -100, 500, stamina ends at 4 and
        // the stamp moves 1,200 s.
        while(time <= 0 && user.Stamina < LifeMax) {
            time += OneRecoveryTime;
            user.Stamina++; //時間が0になったので体力を回復
            if(user.StaminaUseDatetime != null) {
                user.StaminaUseDatetime = user.StaminaUseDatetime.AddSeconds(OneRecoveryTime); //回復したので再度記録し直す
            }
            MainDatabaseController.User.Update(0);
        }
        // Recomputed from the advanced stamp; in the example above this gives 600 - 100 = 500
        // seconds.
        time = OneRecoveryTime - RecoveryTime();
        if(user.Stamina >= LifeMax) {
            lifeTimeLabel.text = "FULL";
        } else {
            //文字表示
            string minutes = string.Empty;
            string seconds = string.Empty;
            // E.g. 500 s gives min 8 and sec 20, shown as 08:20 with single digits zero-padded; a
            // negative time leaves the label as it was.
            var min = time / 60;
            var sec = time - (min * 60);
            if(time >= 0) {
                if(min.ToString().Length == 1) { minutes = "0" + min; } else { minutes = string.Empty + min; }
                if(sec.ToString().Length == 1) { seconds = "0" + sec; } else { seconds = string.Empty + sec; }
                lifeTimeLabel.text = minutes + ":" + seconds;
            }
        }
    }
    //**********

    //******************************
    //*ライフ購入のダイアログを開く
    //******************************
    private void OpenDialog() {
        // Puts the open animation's controller on the dialog's own Animator before activating it.
        lifeBuyDialog.GetComponent<Animator>().runtimeAnimatorController = dialogOpenAnimator.runtimeAnimatorController;
        lifeBuyDialog.SetActive(true);
    }
    //**********

    //******************************
    //*プレイ前の残機回復処理
    //******************************
    public void OpenLifeDialogButton() {
        if(Utility.Japanese) {
            lifeBuyLabel.text = "ライフポイント回復";
        } else {
            lifeBuyLabel.text = "Health Recovery";
        }
        this.OpenDialog();
    }
    //**********

    //******************************
    //*残機を増やす処理
    //******************************
    public void LifePlusUp() {
        if(user == null) { Initialize(); }

        // Ten rainbow stars are needed before Price.Heart is spent; the five points are added in
        // memory and then saved.
        if(rainbowStarControll.GetRainbowStarNum() >= 10) {
            rainbowStarControll.RainbowStarUse(RainbowStarControll.Price.Heart);
            user.Stamina += 5;
            MainDatabaseController.User.Update(0); //Initialize経由
            closeButtonOriginal.ButtonLead(); //これ以下更新しない
        } else {
            if(rainbowStarControll != null) { rainbowStarControll.ShopDialogOpen(); }
        }
    }
    //**********

    //******************************
    //*プレイ前残機減算処理
    //******************************
    public void UseLife() {
        if(user == null) { Initialize(); return; }

        // At zero stamina a positive StaminaPlus is spent instead; with neither, the out-of-health
        // dialog opens. Row 0 is saved in every branch.
        if(user.Stamina == 0) {
            if(user.StaminaPlus == 0 || user.StaminaPlus == null) {
                if(Utility.Japanese) {
                    lifeBuyLabel.text = "ライフポイントがないよ！";
                } else {
                    lifeBuyLabel.text = "Health Zero";
                }
                this.OpenDialog();
            } else if(user.StaminaPlus != null) {
                user.StaminaPlus--;
            }
        } else {
            // Stamped only when leaving full, so recovery timing begins with the first point used.
            if(user.Stamina == LifeMax) {
                SaveUseLife();
            }

            user.Stamina--;
            lifeNumLabel.text = user.Stamina.ToString();
        }
        MainDatabaseController.User.Update(0);
    }
    //**********
}
