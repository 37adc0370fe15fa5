/*
 * Floor exit placed at a tile's center. When the player touches it, it freezes the game, fades out
 * to a random light color and sets _hasEntered. On the next update it either builds the next floor
 * in the current scene or, on the last floor, switches to the win scene, and then fades back in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class Stairs : Entity
    {
        float _spriteRotation = 0;

        bool _hasEntered = false;
        Color _fadeColor;

        public Stairs(int x, int y, Scene currentScene)
        {
            _position = new Vector3(x * Global.tileSize, y * Global.tileSize, 0);
            _position += new Vector3(Global.tileSize / 2, Global.tileSize / 2, 0);
            // 16 by 16 hit box centered on the tile.
            _collisionRect = new FloatRect(_position.X - 8, _position.Y - 8, 16, 16);
            _isHurtable = false;

            // Deletes any Wall on the same tile, so no wall sits on the stairs.
            for (int i = 0; i < currentScene.Entities.Count; i++)
            {
                if (currentScene.Entities[i].Coords == this.Coords)
                {
                    if(currentScene.Entities[i] is Wall)
                    {
                        currentScene.Entities[i].Delete();
                    }
                }
            }

            // Each channel falls in [100, 255), which keeps the fade color light.
            _fadeColor = new Color(Global.random.Next(100, 255), Global.random.Next(100, 255), Global.random.Next(100, 255));
        }

        public override void Initialize()
        {
            _spriteScaleMultiplier = new Vector2(0, 0);

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Runs on the update after the touch that set the flag. The scene is cleared, this
            // entity deleted and the floor counter raised before a new map is generated into the
            // same scene.
            if (_hasEntered)
            {
                if (Global.currentFloor < Constants.finalFloor)
                {
                    Global.currentScene.ClearAll();
                    Delete();
                    Global.currentFloor++;
                    MapGenerator mapGenerator = new MapGenerator();
                    mapGenerator.GenerateMap(Global.currentScene);
                }
                else
                {
                    Global.currentScene = new WinScene();
                }

                Global.soundManager.Get("tele2").Play();
                ScreenEffectHandler.FadeIn(_fadeColor, 0.05f);

            }

            if (Global.player != null)
            {
                if (_collisionRect.Intersects(Global.player.CollisionRect))
                {
                    // Reset to 70 on every update the player overlaps, not only the first.
                    GameFreezeHandler.freezeTime = 70;

                    if (!_hasEntered)
                    {
                        Global.soundManager.Get("tele1").Play();
                        ScreenEffectHandler.FadeOut(_fadeColor ,0.08f);
                        _hasEntered = true;
                    }
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Rotation advances per draw call, not per update, and the square's color is re-rolled
            // on every draw.
            _spriteRotation += 0.1f;

            // The size follows _spriteScaleMultiplier, which Initialize sets to zero, and the
            // square is drawn 8 pixels above the position.
            spriteBatch.Draw(Global.pixel, new Rectangle((int)_position.X, (int)_position.Y - 8, (int)(32 * _spriteScaleMultiplier.X), (int)(32 * _spriteScaleMultiplier.Y)), null, new Color(Global.random.Next(100, 255), Global.random.Next(100, 255), Global.random.Next(100, 255)), _spriteRotation, new Vector2(0.5f, 0.5f), SpriteEffects.None, _depth);
       
            base.Draw(spriteBatch);
        }
    }
}
