namespace App
{
    /// <summary>
    /// An empty class whose body declares nothing at all.
    /// </summary>
    public class Unit
    {
    }
}
