/// <summary>
/// ワールド名称
/// </summary>
public enum WorldName
{
    /// <summary>たこやき9</summary>
    Takoyaki,
    /// <summary>にじ惑星</summary>
    Rainbow,
    /// <summary>猫惑星</summary>
    Cat,
    /// <summary>蚊トリ星</summary>
    Mosquito,
    /// <summary>テレビ星</summary>
    TV,
    /// <summary>黄人族</summary>
    Yellow,
    /// <summary>ケロ惑星</summary>
    Frog,
    /// <summary>トマト星</summary>
    Tomato,
    /// <summary>イモリ星</summary>
    Caterpillar,
    /// <summary>アボカド本星</summary>
    Wood,
    /// <summary>ダークランド</summary>
    DarkLord,
}
