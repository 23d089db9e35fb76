/*
 * An empty class with no members declared in it.
 */
namespace App
{
    public class SessionToken
    {
    }
}
