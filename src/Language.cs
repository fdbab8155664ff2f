/// <summary>
/// LanguageManager.Language の値
/// </summary>
public static class Language
{
    /// <summary>英語 (日本語は1)</summary>
    public const int En = 2;
}
