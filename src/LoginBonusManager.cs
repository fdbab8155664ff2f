/*
 * Grants a daily login bonus. About twenty frames after start, Login compares today with the
 * user's saved bonus date, updates consecutive and total login counts in PlayerPrefs, and on the
 * first login of a day calls Present, which adds rainbow stars and fills and opens the bonus
 * dialog. The streak's slot among seven present icons turns red and the bonus date is saved as
 * today. While the dialog is open, Update spawns one effect at that slot.
 */
using UnityEngine;
using System;

public class LoginBonusManager : MonoBehaviour {
    //******************************
    //*Prefsデータ
    //******************************
    private const string YearSave = "YearSave";
    private const string MonthSave = "MonthSave";
    private const string DaySave = "DaySave";

    private const string ContinuousLoginSave = "ContinuousLoginSave";
    private const string TotalLoginSave = "TotalLoginSave";

    private const string CoinSave = "coinSave";

    private const string firstSave = "firstSave";
    //**********

    //******************************
    //*SerializeField呼び出し
    //******************************
    [SerializeField]
    private GameObject[] bonusPresent = new GameObject[7];
    [SerializeField]
    private GameObject LoginBonusDialog;
    [SerializeField]
    private UILabel totalLabel;
    [SerializeField]
    private UILabel continuousLabel;
    [SerializeField]
    private UILabel coinGetLabel;
    [SerializeField]
    private GameObject bonusEffect;
    [SerializeField]
    private GameObject pinkBack;
    //**********

    //******************************
    //*プロパティ
    //******************************
    public static bool LoginFlg { get; set; }

    /// <summary>
    /// Both counts live in PlayerPrefs rather than the user row and read 0 until first set.
    /// </summary>
    public int ContinuousLogin { get { return PlayerPrefs.GetInt(ContinuousLoginSave); } set { PlayerPrefs.SetInt(ContinuousLoginSave, value); } }
    public static int TotalLogin { get { return PlayerPrefs.GetInt(TotalLoginSave); } set { PlayerPrefs.SetInt(TotalLoginSave, value); } }

    public int Coin { get { return PlayerPrefs.GetInt(CoinSave); } set { PlayerPrefs.SetInt(CoinSave, value); } }
    //**********

    //******************************
    //*その他
    //******************************
    private int Year = 2014; //最初にゲームプレイした時に保存する
    private int Month = 1;
    private int Day = 1;
    private int presentIndex;
    private float timer;
    private UserDto user;
    private GameObject effect; //表示中のエフェクト
    //**********

    //******************************
    //*開始時の処理
    //******************************
    void Start() {
        Initialize();
        timer = 1.0f;
        LoginFlg = true;
    }
    //**********

    //******************************
    //*ログイン処理
    //******************************
    private void Login() {
        if(LoginBonusDialog.activeSelf) { LoginBonusDialog.SetActive(false); }

        DateTime next = new DateTime(Year, Month, Day);
        DateTime dt = new DateTime(Year, Month, Day);
        //Now(今) dt(最後に保存した日)
        if(user.LoginDatetime.Year < 2014) {
            next = new DateTime(Year, Month, Day);
        } else {
            next = user.BonusDatetime;
        }


        dt = DateTime.Today;
        //nextは最終ログイン日、dtは今現在の日付
        TimeSpan span = dt - next;

        Year = dt.Year;
        Month = dt.Month;
        Day = dt.Day;

        // 一日違う場合は連続チェックを行う
        if(span.Days == 1) {
            ContinuousLogin++; //連続契約数を一日加える
        } else if(span.Days >= 2) {
            // 二日以上違う場合はリセットする
            ContinuousLogin = 1;
        }
        if(span.Days > 0) {
            // 一日以上の差がある場合は今日最初のログイン
            TotalLogin++;

            /*************************************/
            /*プレゼント処理。これ以上の差分追加不可*/
            /*通算ログイン処理も記載*/
            Present(1, 1);
            /*************************************/
        }

        //7で割って余りが０ならば6、余りが１～６なら余りの数－1が代入される
        if(ContinuousLogin % 7 == 0) {
            presentIndex = 6;
        } else {
            presentIndex = (ContinuousLogin % 7) - 1;
        }

        //7日ごとに画像の色を赤に変更、ボーナスアイコンの処理
        bonusPresent[presentIndex].GetComponent<UISprite>().spriteName = "frame_loginbonus_red";
        

        // ユーザーデータのボーナス最終ログイン日を今にする
        user.BonusDatetime = DateTime.Today;
        // Saves through the user object rather than by row index.
        MainDatabaseController.User.Update(user);
    }
    //**********

    //******************************
    //*1フレーム毎の処理
    //******************************
    void Update() {
        //タイマーは1からマイナスされ、0.05*最低20回実行すれば0になるので処理が実行される
        timer -= 0.05f;
        //ロームフラグが立っていてタイマーが0を下回ったならログイン処理開始
        if(LoginFlg == true && timer < 0f) { Login(); LoginFlg = false; }




        //何かのプレゼントボーナスに乗っかったらエフェクト表示
        if(ContinuousLogin > 0 && LoginBonusDialog.activeSelf && effect == null) {
            effect = Instantiate(bonusEffect) as GameObject;
            effect.transform.parent = bonusPresent[presentIndex].transform;
            effect.transform.localScale = new Vector3(1, 1, 1);
            effect.transform.localPosition = Vector3.zero;
            effect.transform.parent = this.transform;
            effect.gameObject.SetActive(true);
        }
    }
    //**********

    //******************************
    //*イニシャライズ
    //******************************
    private void Initialize() {
        if(MainDatabaseController.User == null) { return; }
        if(MainDatabaseController.User.Table == null) { return; }
        if(MainDatabaseController.User.Table[0] == null) { return; }
        user = MainDatabaseController.User.Table[0];
        // A null Money becomes 0 so Present can add to it.
        if(user.Money == null) { user.Money = 0; }
    }
    //**********


    //******************************
    //*プレゼント処理
    //******************************
    /***************************************ログイン1日ごとのボーナス処理***************************************/
    private void Present(int values, int num) {
        int starNum = 1;
        string starName = "レインボースター";
        //日本語切り替え
        if(Utility.Japanese) {
            starName = "レインボースター";
        } else {
            starName = "Rainbow Star";
        }

        //ボーナスが7日目ならレインボースターを通常＋5
        if(ContinuousLogin % 7 == 0) {
            user.Money += 5;
            starNum = 5;
        } else {
            user.Money += 1;
            starNum = 1;
        }
        MainDatabaseController.User.Update(0);
        //ダイアログの通常ボーナスのラベルを日本語に変更、通常ボーナスがonのみ　7日ボーナスのonのみ　両方onで変更
        if(Utility.Japanese) {
            totalLabel.text = "通算ログイン" + TotalLogin + "日目";
            continuousLabel.text = "連続ログイン" + ContinuousLogin + "日目";
            coinGetLabel.text = starName + "を" + starNum + "個ゲットしました！";
        } else {
            totalLabel.text = "Total Login Bonus! Login Day " + TotalLogin + " !";
            continuousLabel.text = "Consecutive Login Bonus! Login Day " + ContinuousLogin + " !";
            coinGetLabel.text = "You got " + starNum + " " + starName + "!";
        }
        //ダイアログがオフになっていたらオンにする
        if(!LoginBonusDialog.activeSelf) {
            LoginBonusDialog.SetActive(true);
        }
        //ルーレットがあまり回さなくても一つ取れるように
        RouletteManager.RouletteBonusFlag = true;
    }
}
