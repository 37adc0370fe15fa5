/*
 * Scene tests walk through the scene flow: title to weapon choice, weapon choice into the dungeon,
 * win and death back to the weapon scene at floor one, and pausing with Start. Each sets
 * Global.currentScene itself, since the game is shared.
 */
using LudumDare28;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public class SceneTests
{
    [Fact]
    public void TitleLeadsToTheWeaponSceneAfterTheArrowsThenC()
    {
        Global.currentScene = new TitleScene();
        // A alone keeps the title scene, even after 70 frames.
        Play.Press(Buttons.A);
        Play.Steps(70);
        Assert.IsType<TitleScene>(Global.currentScene);

        // Up, down, left, right and then A lead to the weapon scene within 60 frames.
        foreach (Buttons button in new[] { Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.A })
            Play.Press(button);
        Assert.IsType<TitleScene>(Global.currentScene);
        Play.Steps(60);
        Assert.IsType<WeaponScene>(Global.currentScene);
    }

    [Fact]
    public void WeaponWheelTurnsAndWrapsAndStartsTheDungeonWithACopy()
    {
        Global.currentScene = new WeaponScene();
        // One press left from the start wraps around to Spoon, and four presses right reach Fork.
        // The player holds a weapon object different from the one the manager returns.
        Play.Press(Buttons.DPadLeft);
        Play.Press(Buttons.A);
        Assert.IsType<GameScene>(Global.currentScene);
        Assert.Equal("Spoon", Global.player.Weapon.Name);
        Assert.NotSame(Global.weaponManager.Get("spoon"), Global.player.Weapon);

        Global.currentScene = new WeaponScene();
        for (int i = 0; i < 4; i++)
            Play.Press(Buttons.DPadRight);
        Play.Press(Buttons.A);
        Assert.Equal("Fork", Global.player.Weapon.Name);
    }

    [Fact]
    public void WinSceneRestartsAtTheWeaponSceneOnR()
    {
        Global.random = new System.Random(1);
        Global.currentFloor = Constants.finalFloor;
        Global.currentScene = new WinScene();
        Play.Steps(10);
        Assert.IsType<WinScene>(Global.currentScene);
        // Y leads to the weapon scene within 120 frames and resets the floor to 1.
        Play.Press(Buttons.Y);
        Play.Steps(120);
        Assert.IsType<WeaponScene>(Global.currentScene);
        Assert.Equal(1, Global.currentFloor);
    }

    [Fact]
    public void PlayerAtNoHealthDiesAndTheWeaponSceneReturnsAtFloorOne()
    {
        Play.Arena(4, 4);
        Global.currentFloor = 7;
        Global.player.Health = 1;
        // A candle 4 pixels from a player with 1 health kills it on the next frame.
        Play.Candle(Play.TileCentre(4, 4) + new Vector3(4, 0, 0));
        Play.Step();
        Assert.False(Global.player.Alive);
        Assert.True(DeathHandler.hasPlayerDied);

        // After 300 frames the death leads back to the weapon scene, with the floor reset from 7
        // to 1.
        Play.Steps(300);
        Assert.IsType<WeaponScene>(Global.currentScene);
        Assert.Equal(1, Global.currentFloor);
    }

    [Fact]
    public void StartPausesAndUnpausesAndNothingMovesWhilePaused()
    {
        Play.Arena(2, 2);
        Enemy enemy = Play.Candle(Play.TileCentre(6, 6));
        // Start reaches the pause toggle through the P key check in Play.Step. While paused, the
        // enemy's position must not change over 10 frames.
        Play.Press(Buttons.Start);
        Assert.True(Global.isGamePaused);
        Vector3 at = enemy.Position;
        Play.Steps(10);
        Assert.Equal(at, enemy.Position);

        Play.Press(Buttons.Start);
        Assert.False(Global.isGamePaused);
        Play.Steps(10);
        Assert.NotEqual(at, enemy.Position);
    }
}
