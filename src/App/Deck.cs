/*
 * Holds a hero name and an isCreator number as public fields.
 */
namespace App
{
    public class Deck
    {
        public string HeroName;
        public int isCreator;
    }
}
