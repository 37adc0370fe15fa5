/*
 * Builds a floor's contents in a scene. The map edge gets a ring of wall entities and wall tiles.
 * On normal floors the interior gets random walls, enemies, breakables, bombs and spike traps,
 * then stairs and sometimes a special wall on free cells. The final floor gets no interior
 * content, only a boss and the boss music. Rates and floor thresholds come from Constants, and
 * Global.currentFloor decides which content is allowed.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace LudumDare28
{
    internal class MapGenerator
    {
        /// <summary>
        /// Collects the interior cells whose coordinates match no entity's Coords and picks one
        /// uniformly; the local flag is set when a cell is occupied. With no free cell the list is
        /// empty and indexing it throws. Cost is width times height times entity count.
        /// </summary>
        private Point FindRandomEmptySpace(Scene currentScene)
        {
            List<Point> emptySpaces = new List<Point>();
            for (int x = 1; x < Constants.mapWidth - 1; x++)
            {
                for (int y = 1; y < Constants.mapHeight - 1; y++)
                {
                    bool empty = false;
                    for (int i = 0; i < currentScene.Entities.Count; i++)
                    {
                        Entity entity = currentScene.Entities[i];
                        if (entity.Coords == new Point(x, y))
                        {
                            empty = true;
                            break;
                        }
                    }
                    if (!empty)
                    {
                        emptySpaces.Add(new Point(x, y));
                    }
                }
            }
            int random = Global.random.Next(0, emptySpaces.Count);
            return emptySpaces[random];
        }

        /// <summary>
        /// Builds only the border, wall entities with 1000 health and a false final flag plus wall
        /// tiles, and floor tiles everywhere inside.
        /// </summary>
        public void GenerateEmptyMap(Scene currentScene)
        {
            for (int x = 0; x < Constants.mapWidth; x++)
            {
                for (int y = 0; y < Constants.mapHeight; y++)
                {
                    if (x == 0 || y == 0 || x == Constants.mapWidth - 1 || y == Constants.mapHeight - 1)
                    {
                        currentScene.SpawnEntity(new Wall(x, y, currentScene, 1000, false));
                        currentScene.Tilemap.SetTile(x, y, new Tile(1));
                    }
                }
            }
            for (int x = 1; x < Constants.mapWidth - 1; x++)
            {
                for (int y = 1; y < Constants.mapHeight - 1; y++)
                {
                    currentScene.Tilemap.SetTile(x, y, new Tile(0));
                }
            }
        }

        public void GenerateMap(Scene currentScene)
        {
            // Every tile starts as floor, then the edge is overwritten with walls as in
            // GenerateEmptyMap.
            for (int x = 0; x < Constants.mapWidth; x++)
            {
                for (int y = 0; y < Constants.mapHeight; y++)
                {
                    currentScene.Tilemap.SetTile(x, y, new Tile(0));
                }
            }
            for (int x = 0; x < Constants.mapWidth; x++)
            {
                for (int y = 0; y < Constants.mapHeight; y++)
                {
                    if (x == 0 || y == 0 || x == Constants.mapWidth - 1 || y == Constants.mapHeight - 1)
                    {
                        currentScene.SpawnEntity(new Wall(x, y, currentScene, 1000, false));
                        currentScene.Tilemap.SetTile(x, y, new Tile(1));
                    }
                }
            }
            if (Global.currentFloor != Constants.finalFloor)
            {
                for (int x = 1; x < Constants.mapWidth - 1; x++)
                {
                    for (int y = 1; y < Constants.mapHeight - 1; y++)
                    {
                        currentScene.Tilemap.SetTile(x, y, new Tile(0));

                        // Nothing spawns on the player's cell, and no interior content spawns at
                        // all while Global.player is null.
                        if (Global.player != null && new Point(x, y) != Global.player.Coords)
                        {
                            // Each else-if draws its own roll, so an option is tried only when all
                            // earlier ones fail, and its real rate is below its constant. Example:
                            // wall amount 0.2 and enemy amount 0.1 give walls on 20% of cells and
                            // candles on 0.8*0.1 = 8%. Rates are cut to whole percent, so 0.155
                            // counts as 15.
                            if (Global.random.Next(0, 100) < (int) (Constants.dungeonWallAmount * 100))
                            {
                                currentScene.SpawnEntity(new Wall(x, y, currentScene, Constants.wallHealth, true));
                                currentScene.Tilemap.SetTile(x, y, new Tile(1));
                            }
                            else if (Global.random.Next(0, 100) < (int) (Constants.dungeonEnemyAmount*100))
                            {
                                // Enemies and pickups sit at the tile's centre: x times tileSize
                                // plus half a tile, in pixels.
                                Vector3 enemySpawn = new Vector3(x*Global.tileSize, y*Global.tileSize, 0);
                                enemySpawn += new Vector3(Global.tileSize/2f, Global.tileSize/2f, 0);
                                currentScene.SpawnEntity(new Enemy(Global.enemyManager.Get("Candle")), enemySpawn);
                            }
                            else if (Global.random.Next(0, 100) < (int) (Constants.dungeonHarderEnemyAmount*100) && Global.currentFloor > Constants.harderEnemiesFloor)
                            {
                                Vector3 enemySpawn = new Vector3(x*Global.tileSize, y*Global.tileSize, 0);
                                enemySpawn += new Vector3(Global.tileSize/2f, Global.tileSize/2f, 0);
                                currentScene.SpawnEntity(new Enemy(Global.enemyManager.Get("Baloon")), enemySpawn);
                            }
                            else if (Global.random.Next(0, 100) < (int) (Constants.dungeonBreakableAmount*100))
                            {
                                Vector3 breakableSpawn = new Vector3(x*Global.tileSize, y*Global.tileSize, 0);
                                breakableSpawn += new Vector3(Global.tileSize/2, Global.tileSize/2, 0);
                                currentScene.SpawnEntity(new Breakable(new WeaponRepairCollectible()), breakableSpawn);
                            }
                            else if (Global.random.Next(0, 100) < (int) (Constants.dungeonBombAmount*100) && Global.currentFloor > Constants.bombSpawnFloor)
                            {
                                Vector3 bombSpawn = new Vector3(x*Global.tileSize, y*Global.tileSize, 0);
                                bombSpawn += new Vector3(Global.tileSize/2, Global.tileSize/2, 0);
                                currentScene.SpawnEntity(new Bomb(true), bombSpawn);
                            }
                            else if (Global.random.Next(0, 100) < (int) (Constants.dungeonSpikeAmount * 100) && Global.currentFloor > Constants.spikeSpawnFloor)
                            {
                                // Spike traps take tile coordinates rather than a pixel position.
                                currentScene.SpawnEntity(new SpikeTrap(x, y));
                            }
                        }
                    }
                }
                // A special wall appears only on even floors from weaponRefineFloor on, after a
                // chance roll, and is spawned before the stairs are placed.
                if (Global.currentFloor%2 == 0 && Global.random.Next(0, 100) < (int) (Constants.dungeonSpecialWallChance*100) && Global.currentFloor >= Constants.weaponRefineFloor)
                {
                    Point randPoint = FindRandomEmptySpace(currentScene);
                    currentScene.SpawnEntity(new Wall(randPoint.X, randPoint.Y, currentScene, Constants.wallHealth,
                                                      true, true));
                }
                Point stairsPoint = FindRandomEmptySpace(currentScene);
                currentScene.SpawnEntity(new Stairs(stairsPoint.X, stairsPoint.Y, currentScene));
            }
            else
            {
                // The boss stands at the horizontal centre, a quarter of the way down; the integer
                // divisions happen before multiplying by tileSize.
                currentScene.SpawnEntity(new Boss(), new Vector3(Constants.mapWidth/2*Global.tileSize, Constants.mapHeight/4*Global.tileSize, 0));
                Music.StopSong();
                Music.PlaySong("boss");
            }
        }
    }
}
