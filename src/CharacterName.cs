/// <summary>
/// Lists the game's characters, with None at 0 so a default-initialized value means no character;
/// each Japanese summary gives a display name, and declaration order sets each integer value.
/// </summary>
public enum CharacterName
{
    /// <summary>なし</summary>
    None,
    /// <summary>たこえもん</summary>
    Takolien,
    /// <summary>にんげんもどき</summary>
    NingenModoki,
    /// <summary>スターシャ</summary>
    StarCat,
    /// <summary>カゾーリアン</summary>
    Mosquirian,
    /// <summary>ティビリアン</summary>
    Tivirian,
    /// <summary>キイロソウル</summary>
    YellowMan,
    /// <summary>ケロリアン</summary>
    Kaerian,
    /// <summary>トマトレディ</summary>
    Tomatorian,
    /// <summary>イモリアン</summary>
    Imorian,
    /// <summary>アボリアン</summary>
    Aborian,
    /// <summary>ダークロード</summary>
    DarkLord,
}
