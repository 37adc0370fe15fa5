/*
 * Dungeon tests generate floors from fixed seeds and check their layout, then walk the player onto
 * stairs and face the boss, stepping frames through Play.
 */
using System.Linq;
using LudumDare28;
using Microsoft.Xna.Framework;
using Xunit;

[Collection("Game")]
public class DungeonTests
{
    [Fact]
    public void FloorsHaveUnhurtableBordersAFreePlayerTileAndStairsAndBombsAndSpikesOnlyDeeper()
    {
        int bombs = 0, spikes = 0;
        // Covers every floor before the final one, with three seeds each. Bombs and spikes are
        // totalled across all of them, so each must appear on at least one deeper floor.
        for (int floor = 1; floor < Constants.finalFloor; floor++)
        {
            for (int seed = 1; seed <= 3; seed++)
            {
                GameScene scene = Play.Dungeon(floor, "knife", seed);
                Wall[] walls = scene.Entities.OfType<Wall>().Where(w => w.Alive).ToArray();
                Wall[] border = walls.Where(w => w.Coords.X == 0 || w.Coords.Y == 0
                    || w.Coords.X == Constants.mapWidth - 1 || w.Coords.Y == Constants.mapHeight - 1).ToArray();
                // Both edge rows and both edge columns, with the four corners subtracted because
                // they are counted twice.
                Assert.Equal(2 * (Constants.mapWidth + Constants.mapHeight) - 4, border.Length);
                Assert.All(border, w => Assert.False(w.IsHurtable));
                // The tile the player starts on must not be a wall.
                Assert.DoesNotContain(walls, w => w.Coords == Global.player.Coords);
                Assert.Single(scene.Entities.OfType<Stairs>());
                Assert.Empty(scene.Entities.OfType<Boss>());

                int floorBombs = scene.Entities.OfType<Bomb>().Count();
                int floorSpikes = scene.Entities.OfType<SpikeTrap>().Count();
                // Up to the spawn floors none of that kind is allowed; deeper floors may have some
                // or none.
                if (floor <= Constants.bombSpawnFloor)
                    Assert.Equal(0, floorBombs);
                if (floor <= Constants.spikeSpawnFloor)
                    Assert.Equal(0, floorSpikes);
                bombs += floorBombs;
                spikes += floorSpikes;
            }
        }
        Assert.True(bombs > 0);
        Assert.True(spikes > 0);
    }

    [Fact]
    public void StairsFreezeThenLeadToTheNextFloorAndFromTheFinalFloorToTheWin()
    {
        GameScene scene = Play.Dungeon(Constants.finalFloor - 1);
        OggPlayer dungeonSong = Music.currentCue;
        // Stairs under the player act on the next frame: a freeze starts and the floor number does
        // not change yet.
        scene.SpawnEntity(new Stairs(Global.player.Coords.X, Global.player.Coords.Y, scene));
        Play.Step();
        Assert.True(GameFreezeHandler.freezeTime > 0);
        Assert.Equal(Constants.finalFloor - 1, Global.currentFloor);

        // After 75 frames the floor advances within the same scene object, which now holds a boss,
        // no live stairs and a newly playing song cue.
        Play.Steps(75);
        Assert.Equal(Constants.finalFloor, Global.currentFloor);
        Assert.Same(scene, Global.currentScene);
        Assert.Single(scene.Entities.OfType<Boss>());
        Assert.DoesNotContain(scene.Entities, e => e is Stairs && e.Alive);
        Assert.NotSame(dungeonSong, Music.currentCue);
        Assert.Equal(Microsoft.Xna.Framework.Audio.SoundState.Playing, Music.currentCue.state);

        // Stairs on the final floor lead to the win scene within 150 frames.
        scene.SpawnEntity(new Stairs(Global.player.Coords.X, Global.player.Coords.Y, scene));
        Play.Steps(150);
        Assert.IsType<WinScene>(Global.currentScene);
    }

    [Fact]
    public void BossDiesInItsExplosionsAtTenHealthAndLeavesStairs()
    {
        GameScene scene = Play.Arena(1, 8);
        Boss boss = new Boss();
        scene.SpawnEntity(boss, Play.TileCentre(5, 2));
        // Above 10 health the boss can be hurt. At 10 it becomes unhurtable and is expected to die
        // from its own explosions, leaving a single stairs.
        boss.Health = 11;
        Play.Step();
        Assert.True(boss.IsHurtable);

        boss.Health = 10;
        Play.Step();
        Assert.False(boss.IsHurtable);
        Assert.True(boss.Alive);
        // The loop stops as soon as the boss dies, with 310 frames as the limit.
        for (int i = 0; i < 310 && boss.Alive; i++)
            Play.Step();
        Assert.False(boss.Alive);
        Assert.Single(scene.Entities.OfType<Stairs>());
    }
}
