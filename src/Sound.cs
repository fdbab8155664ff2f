/// <summary>
/// サウンド
/// </summary>
public enum Sound
{
    /// <summary>BGM タイトル</summary>
    BgmTitle,
    /// <summary>BGM ステージ選択</summary>
    BgmStageSelect,
    /// <summary>BGM ゲーム</summary>
    BgmGame,

    /// <summary>SE 全体ボタン部分</summary>
    SeAllButton,

    /// <summary>SE ブロック破壊</summary>
    SeBlockBreak,
    /// <summary>SE ブロック連鎖</summary>
    SeBlockChain,
    /// <summary>SE スペシャルブロック</summary>
    SeSpecialBlock,
    /// <summary>SE ステージ解放</summary>
    SeStageRelease,
    /// <summary>SE タイトルボタン</summary>
    SeTitleButton,
}
