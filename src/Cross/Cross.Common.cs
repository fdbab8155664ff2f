/*
 * Shared Cross definitions: ad placement slots, kinds of common history entries, and country
 * codes.
 */
using UnityEngine;

namespace Cross
{
    /// <summary>
    /// 広告レイアウト
    /// </summary>
    public enum AdSetting
    {
        /// <summary>
        /// None is -1 so it stays apart from the real placements, which count up from
        /// BannerMediation at 1; for example ExitDialog is 4 and TitleMore is 8.
        /// </summary>
        None = -1,

        /// <summary>バナー ミーディエーション（全体共通）</summary>
        BannerMediation = 1,
        /// <summary>プランBらぶらいざーダイアログ</summary>
        InitializeInterstitial,
        /// <summary>インタースティシャル リザルト画面</summary>
        ResultInterstitial,
        /// <summary>インタースティシャル プレイOver-Ride/ExitDialog/汎用キャンセルダイアログ</summary>
        ExitDialog,

        /// <summary>アイコン（左）タイトル</summary>
        IconLeft,
        /// <summary>アイコン（表示、お知らせダイアログ）タイトル、ステージ選択</summary>
        IconCenter,
        /// <summary>アイコン（右）ステージ選択</summary>
        IconRight,

        /// <summary>タイトルアイコン More</summary>
        TitleMore,
    }

    /// <summary>
    /// 共通履歴種別
    /// </summary>
    public enum CommonHistoryType
    {
        /// <summary>ステージ開始</summary>
        Stage = 1,
        /// <summary>Tapjoy系動画</summary>
        TapJoy,
        /// <summary>エイリアン</summary>
        AlienUse,
        /// <summary>デッキ編集画面入場</summary>
        DeckSelectEnter,
        /// <summary>ルーレット開始</summary>
        Roulette,
    }

    /// <summary>
    /// 国コード
    /// </summary>
    public enum CountryCode
    {
        /// <summary>
        /// JP is 0 and US is 1, so a default-initialized value is JP.
        /// </summary>
        JP,
        US,
    }
}
