using System;

/// <summary>
/// POST定義
/// </summary>
public static class Post
{
    /// <summary>受信端末ID</summary>
    public const String DeviceId = "device_id";
    /// <summary>カテゴリーID</summary>
    public const String CategoryId = "category_id";
    /// <summary>開始No</summary>
    public const String StartNum = "start_num";
    /// <summary>終了No</summary>
    public const String EndNum = "end_num";
    /// <summary>ステージID</summary>
    public const String StageId = "stage_id";
    /// <summary>クリアフラグ</summary>
    public const String ClearFlag = "clear_flag";
    /// <summary>評価数値</summary>
    public const String StarNum = "star_num";
    /// <summary>お気に入りフラグ</summary>
    public const String FavoriteFlag = "favorite_flag";
    /// <summary>ユーザーパスワード</summary>
    public const String UserPass = "user_pass";
    /// <summary>国コード</summary>
    public const String CountryCode = "country_code";
    /// <summary>ユーザー名</summary>
    public const String UserName = "user_name";
    /// <summary>アイコンID</summary>
    public const String IconId = "icon_id";
    /// <summary>ユーザーレベル</summary>
    public const String UserLevel = "user_level";
    /// <summary>ユーザー表示ステータス01</summary>
    public const String UserState01 = "user_state01";
    /// <summary>ユーザー表示ステータス02</summary>
    public const String UserState02 = "user_state02";
    /// <summary>ユーザー表示ステータス03</summary>
    public const String UserState03 = "user_state03";
    /// <summary>ユーザー表示ステータス04</summary>
    public const String UserState04 = "user_state04";
    /// <summary>ユーザー表示ステータス05</summary>
    public const String UserState05 = "user_state05";
    /// <summary>アプリバージョン</summary>
    public const String AppVer = "app_ver";
    /// <summary>端末機種</summary>
    public const String Model = "model";
    /// <summary>ステージ評価コメント</summary>
    public const String Comment = "comment";
    /// <summary>問題点</summary>
    public const String Problem = "problem";
    /// <summary>ステージ評価削除</summary>
    public const String DeleteFlag = "delete_flg";
    /// <summary>検索難易度</summary>
    public const String Difficulty = "difficulty";
    /// <summary>1枚絵検索枚数</summary>
    public const String Ward = "ward";
    /// <summary>レベル補正ステージサイズ</summary>
    public const String FilterSize = "fil_size";
    /// <summary>レベル補正使用アイコン</summary>
    public const String FilterIcon = "fil_icon";
    /// <summary>レベル補正クリア回数</summary>
    public const String FilterClear = "fil_clear";
    /// <summary>レベル補正試行回数</summary>
    public const String FilterTry = "fil_try";
}
