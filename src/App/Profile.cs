/*
 * An empty class that carries no data of its own.
 */
namespace App
{
    public class Profile
    {
    }
}
