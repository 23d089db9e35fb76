/*
 * An empty class with no fields or methods of its own.
 */
namespace App
{
    public class Entry
    {
    }
}
