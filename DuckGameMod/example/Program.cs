using System;
using DuckGameMod;

namespace NewsExample
{
    // Loads the mod's news intro, as the game would, and prints its lines as they are
    class Program
    {
        static void Main()
        {
            foreach (string line in new NewsIntro().Lines)
            {
                Console.WriteLine(line);
            }
        }
    }
}
