/// <summary>
/// Languages the game lists: English and Chinese.
/// </summary>
public enum SupportedLanguages
{
    English,
    Chinese
}
