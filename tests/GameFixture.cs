using System;
using Android.Content.Res;
using LudumDare28;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One game, started headless as OuyaProgram starts it, shared by every test of the game
public class GameFixture : IDisposable
{
    public Game1 Game { get; } = Start();

    static Game1 Start()
    {
        OuyaProgram.assets = new AssetManager();
        Game1 game = new Game1();
        game.RunOneFrame();
        return game;
    }

    public void Dispose()
    {
        Game.Dispose();
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

static class Play
{
    static int _frame;

    public static GamePadState Pad(params Buttons[] buttons)
    {
        return new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, buttons);
    }

    // One frame of Game1.Update, with the controller's state handed in
    public static void Step(GamePadState pad)
    {
        _frame++;
        GameTime gameTime = new GameTime(TimeSpan.FromSeconds(_frame / 60.0), TimeSpan.FromSeconds(1 / 60.0));
        Input.keystate = pad;
        Input.Update();
        Global.currentScene.Update(gameTime);
        Music.Update();
        GameFreezeHandler.Update();
        Global.camera.Update(gameTime);
        DeathHandler.Update();
        if (!Global.isGamePaused)
            ScreenEffectHandler.Update(gameTime);
        if (Input.GetKeyPress(Keys.P))
            Global.isGamePaused = !Global.isGamePaused;
        Input.oldKeystate = Input.keystate;
    }

    public static void Step(params Buttons[] buttons)
    {
        Step(Pad(buttons));
    }

    public static void Steps(int count, params Buttons[] buttons)
    {
        for (int i = 0; i < count; i++)
            Step(buttons);
    }

    // Presses a button for one frame and lets it go
    public static void Press(Buttons button)
    {
        Step(button);
        Step();
    }

    // A dungeon floor with the chosen weapon, generated from a fixed seed, ready to play
    public static GameScene Dungeon(int floor, string weapon = "knife", int seed = 1)
    {
        Global.random = new Random(seed);
        Global.currentFloor = floor;
        GameScene scene = new GameScene(Global.weaponManager.Get(weapon));
        Global.currentScene = scene;
        GameFreezeHandler.freezeTime = 0;
        Global.isGamePaused = false;
        DeathHandler.hasPlayerDied = false;
        return scene;
    }

    // A floor with border walls only and the player standing at the centre of tile (x, y)
    public static GameScene Arena(int x, int y, string weapon = "knife")
    {
        GameScene scene = Dungeon(1, weapon);
        scene.Entities.Clear();
        new MapGenerator().GenerateEmptyMap(scene);
        scene.SpawnEntity(Global.player, TileCentre(x, y));
        return scene;
    }

    // A candle enemy spawned into the current scene
    public static Enemy Candle(Vector3 position)
    {
        Enemy enemy = new Enemy(Global.enemyManager.Get("Candle"));
        Global.currentScene.SpawnEntity(enemy, position);
        return enemy;
    }

    public static Vector3 TileCentre(int x, int y)
    {
        return new Vector3(x * Global.tileSize + Global.tileSize / 2, y * Global.tileSize + Global.tileSize / 2, 0);
    }
}
