using Cross;

/// <summary>
/// 遷移前シーンキャッシュ
/// </summary>
public enum SceneCache
{
    /// <summary>キャッシュなし</summary>
    None,
    /// <summary>キャッシュ（前の1つのみ）</summary>
    CurrentDelete,
    /// <summary>キャッシュ（前の1つのみ、履歴削除）</summary>
    CurrentHistoryDelete,
    /// <summary>キャッシュ（前の1つのみ、オブジェクトナシ）</summary>
    CurrentGameObjectDelete,
    /// <summary>キャッシュ（全部）</summary>
    AllDelete,
    /// <summary>キャッシュ（全部、履歴削除）</summary>
    AllHistoryDelete,
    /// <summary>キャッシュ（全部、オブジェクトナシ）</summary>
    AllGameObjectDelete,
}
