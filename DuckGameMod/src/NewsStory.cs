/*
 * Stores a story as an ordered list of text lines; the intro subclass fills its list at
 * construction with two lines carrying pipe-delimited tokens such as |RED|.
 */
using System;
using System.Collections.Generic;

namespace DuckGameMod
{
    public class NewsStory
    {
        public List<String> Lines = new List<string>();

        /// <summary>
        /// Appends every argument in order, so one call can add several lines.
        /// </summary>
        public void AddLine(params string[] line) { Lines.AddRange(line); }
    }

    public class NewsIntro : NewsStory
    {
        public NewsIntro()
            : base()
        {
            AddLine("It's DUCK CHANNEL SPORTS! I'm your sports caster |EXCITED||RED|John Mallard|WHITE|!",
                "|RED|John Mallard|WHITE| here with another |EXCITED|exciting Duck Game recap!");
        }

    }
}
