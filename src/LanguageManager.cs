/*
 * Keeps the chosen language in PlayerPrefs as 1 for Japanese and 2 for English, picking a default
 * from the system language on first run. A click on LanguageSwitch sets a static flag that Update
 * consumes here: it flips the language, asks the database controller to switch to the matching
 * country code, reinitializes the controller in End, and Finish reloads the stage select scene.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour {

    [SerializeField] private MainDatabaseController mdc;

    private const string LanguageSave = "LanguageSave";

    /// <summary>
    /// A missing key reads as 0, which Awake treats as no language chosen yet.
    /// </summary>
    public static int Language {
        get { return PlayerPrefs.GetInt(LanguageSave); }
        set { PlayerPrefs.SetInt(LanguageSave, value); }
    }

    private string countryCode;

    void Awake() {
        if(Language == 0) {
            //SystemLanguageを取ってきて言語環境によって文字を変更
            if(Utility.Japanese) { Language = 1; /*jp。日本語*/ } else { Language = 2; /*us。英語*/ }
            PlayerPrefs.Save();
        }
    }

    void Update() {
        // Setting loadingFlg before clearing changeFlg keeps the switch's filter shown for the
        // whole reload; Finish clears it again.
        if(LanguageSwitch.changeFlg) {
            LanguageSwitch.loadingFlg = true;
            LanguageSwitch.changeFlg = false;
            if(Language == 1) {
                countryCode = "us"; //英語に変更
                Language = 2;
            } else {
                countryCode = "jp"; //日本語に変更
                Language = 1;
            }
            PlayerPrefs.Save();
            mdc.ChangeLanguage(countryCode, Progress, End);
        }
    }

    //実際にDBを言語で変更
    public void Progress(int start, int end) {
        Debug.Log("切り替え中");
    }
    public void End() {
        Debug.Log("切り替え終わり");
        mdc.Initialize(Finish, Progress2);
    }

    //いろいろ更新
    public void Progress2(int start, int end) {
        Debug.Log("更新中");
    }
    public static void Finish() {
        Debug.Log("更新終わり");
        LanguageSwitch.loadingFlg = false;
        SceneManager.ChangeScene(SceneCache.AllDelete, null, null, SceneEffect.FadeOut, SceneEffect.FadeIn, Scene.StageSelect);
    }
}
