/*
 * Start tests check what the fixture's first frame loaded: each listed sprite, sound, font, weapon
 * and enemy name resolves, the title scene is current, and each song plays. They then check song
 * switching and pausing while the game is inactive.
 */
using LudumDare28;
using Microsoft.Xna.Framework.Audio;
using Xunit;

[Collection("Game")]
public class StartTests
{
    [Fact]
    public void StartLoadsEveryContentNameIndexesTheSongsAndShowsTheTitle()
    {
        string[] sprites = { "player", "WAXIO", "LATEXIO", "BOXIO", "knife", "fork", "spoon", "BOX", "BOMBIO", "SPIKIO",
            "cakeslice", "cakeslice2", "cupcake", "floor1", "floor2", "wall1", "wall2", "left", "up", "down", "right", "c",
            "uibacking", "Shadow", "puff", "explosion", "slice" };
        foreach (string name in sprites)
            Assert.NotNull(Global.spriteManager.Get(name));
        string[] sounds = { "arpthing", "bighurt", "chord", "die", "explosion", "fart", "getthing", "heal", "hit", "lilhurt",
            "playerhurt", "select", "step", "swing", "tele1", "tele2", "weaponbreak" };
        foreach (string name in sounds)
            Assert.NotNull(Global.soundManager.Get(name));
        Assert.NotNull(Global.fontManager.Get("font_Font1"));
        Assert.NotNull(Global.fontManager.Get("font_Font2"));
        Assert.NotNull(Global.weaponManager.Get("spoon"));
        Assert.NotNull(Global.enemyManager.Get("Baloon"));
        // The SPIKIO texture must be 48 pixels tall, the size of one tile.
        Assert.Equal(48, Global.spriteManager.Get("SPIKIO").Height);

        Assert.IsType<TitleScene>(Global.currentScene);
        foreach (string song in new[] { "boss", "birdthday", "boid" })
        {
            // Each song name must be playing as soon as PlaySong returns.
            Music.PlaySong(song);
            Assert.Equal(SoundState.Playing, Music.currentCue.state);
        }
    }

    [Fact]
    public void MusicPlaysAndPausesWhileTheGameIsNotActive()
    {
        Music.PlaySong("boid");
        OggPlayer first = Music.currentCue;
        // Switching songs stops the previous cue.
        Music.PlaySong("boss");
        Assert.Equal(SoundState.Stopped, first.state);
        Assert.Equal(SoundState.Playing, Music.currentCue.state);

        // Music.Update pauses the cue while the game is inactive and resumes it once the game is
        // active again.
        Global.isGameActive = false;
        Music.Update();
        Assert.Equal(SoundState.Paused, Music.currentCue.state);
        Global.isGameActive = true;
        Music.Update();
        Assert.Equal(SoundState.Playing, Music.currentCue.state);
    }
}
