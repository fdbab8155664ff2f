/*
 * Button that requests a language toggle through a static flag read by LanguageManager, and each
 * frame shows a blocking filter while loading and a sprite matching the current language.
 */
using UnityEngine;

public class LanguageSwitch : MonoBehaviour {

    public UISprite sprite;
    public GameObject languageChangeFilter;
    public static bool loadingFlg;
    public static bool changeFlg = false;

    void OnClick() { changeFlg = true; }

    void Update() {
        if(loadingFlg) {
            languageChangeFilter.SetActive(true);
        } else {
            languageChangeFilter.SetActive(false);
        }
        //sprite.spriteNameを切り替えて画像を変更
        if(LanguageManager.Language == 1) {
            sprite.spriteName = "bt_language";
        } else {
            sprite.spriteName = "bt_language_en";
        }
    }
}
