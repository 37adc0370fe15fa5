/*
 * Fixed-size grid of floor tiles, all created with type 0. Draw renders each tile as a tileSize
 * square on the back layer, using floor2 for type 1 and floor1 for any other type.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class Tilemap
    {
        Tile[,] _tiles;

        int _width, _height;

        public void SetTile(int x, int y, Tile tile)
        {
            // Indices are not checked; coordinates outside 0..width-1 or 0..height-1 throw
            // IndexOutOfRangeException.
            _tiles[x, y] = tile;
        }

        public Tile GetTile(int x, int y)
        {
            return _tiles[x, y];
        }

        public Tilemap(int width, int height)
        {
            _tiles = new Tile[width, height];
            _width = width;
            _height = height;

            for (int x = 0; x < _width; x++)
            {
                for (int y = 0; y < _height; y++)
                {
                    _tiles[x, y] = new Tile(0);
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int x = 0; x < _width; x++)
            {
                for (int y = 0; y < _height; y++)
                {
                    // For example, tile (3, 2) with a tileSize of 32 covers pixels 96 to 127
                    // across and 64 to 95 down.
                    Rectangle tileRect = new Rectangle(x * Global.tileSize, y * Global.tileSize, Global.tileSize, Global.tileSize);

                    Texture2D texture = Global.spriteManager.Get("floor1");

                    if (_tiles[x, y].Type == 1)
                    {
                        texture = Global.spriteManager.Get("floor2");
                    }

                    spriteBatch.Draw(texture, tileRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0);
                }
            }
        }
    }
}
