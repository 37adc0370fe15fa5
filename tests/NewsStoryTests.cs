/*
 * Checks the mod's news intro: it starts with exactly two fixed lines, and AddLine appends its
 * arguments after them in the order given.
 */
using DuckGameMod;
using Xunit;

public class NewsStoryTests
{
    [Fact]
    public void IntroLinesInOrderAndAddLineAppendsAllInOrder()
    {
        NewsIntro intro = new NewsIntro();
        Assert.Equal(2, intro.Lines.Count);
        Assert.Equal("It's DUCK CHANNEL SPORTS! I'm your sports caster |EXCITED||RED|John Mallard|WHITE|!", intro.Lines[0]);
        Assert.Equal("|RED|John Mallard|WHITE| here with another |EXCITED|exciting Duck Game recap!", intro.Lines[1]);

        intro.AddLine("one", "two", "three");
        // GetRange(2, 3) takes the three lines that follow the two intro lines.
        Assert.Equal(new[] { "one", "two", "three" }, intro.Lines.GetRange(2, 3));
    }
}
