/*
 * An empty class; it declares no fields, properties or methods.
 */
namespace App
{
    public class Observer
    {
    }
}
