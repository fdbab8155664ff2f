/// <summary>
/// シーン
/// </summary>
public enum Scene
{
    /// <summary>タイトル</summary>
    Title,
    /// <summary>ステージ選択</summary>
    StageSelect,
    /// <summary>ゲーム</summary>
    Game,
    /// <summary>ライブラリ</summary>
    Library,
    /// <summary>アップデート</summary>
    Update = 999,
}
