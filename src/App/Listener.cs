/*
 * An empty class; it declares no members and holds no state.
 */
namespace App
{
    public class Listener
    {
    }
}
