/*
 * An empty class with nothing declared in its body.
 */
namespace App
{
    public class Map
    {
    }
}
