namespace App
{
    /// <summary>
    /// An enum with one value, Vietnamese, the only language listed here.
    /// </summary>
    public enum Language
    {
        Vietnamese
    }
}
