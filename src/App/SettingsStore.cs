namespace App
{
    /// <summary>
    /// An empty class; nothing is stored or read through it.
    /// </summary>
    public class SettingsStore
    {
    }
}
