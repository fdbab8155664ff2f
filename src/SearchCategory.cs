/// <summary>
/// 検索カテゴリー
/// </summary>
public enum SearchCategory
{
    /// <summary>高評価</summary>
    Rating = 1,
    /// <summary>新着</summary>
    New,
    /// <summary>良くプレイ</summary>
    Play,
    /// <summary>難易度</summary>
    Difficulty,
    /// <summary>お気に入り</summary>
    Favorites,
}
