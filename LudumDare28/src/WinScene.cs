/*
 * Shows the win screen over a live empty map. A balloon and twenty candles are spawned with 1000
 * health, the camera follows the balloon, and every 120 updates one or two bombs are dropped near
 * the map centre. R starts a fade-out and a 120-update countdown, after which the floor resets to
 * 1 and a new WeaponScene starts with the title song.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LudumDare28
{
    enum Side
    {
        None,
        Top,
        Bottom,
        Left,
        Right,
    };

    class WinScene : Scene
    {
        Enemy _balloon;
        Vector3 _mapCenter;
        bool _playerHitR;
        float _bombTimer = 120f;
        float _restartTimer = 120f;

        public WinScene() : base()
        {
            ScreenEffectHandler.FadeIn(Color.Black, 0.05f);

            _entities = new List<Entity>();
            _tilemap = new Tilemap(Constants.mapWidth, Constants.mapHeight);

            // The balloon, and each candle below, gets 1000 health, zero acceleration and 0.01
            // friction in place of its template values.
            _balloon = new Enemy(Global.enemyManager.Get("Baloon"));
            _balloon.MaxHealth = 1000;
            _balloon.Health = 1000;
            _balloon.Friction = 0.01f;
            _balloon.Acceleration = 0f;
            // Map centre in pixels: half the tile count times the tile size on each axis.
            _mapCenter = new Vector3((Constants.mapWidth * Global.tileSize) / 2f, (Constants.mapHeight * Global.tileSize) / 2f, 0f);
            SpawnEntity(_balloon, _mapCenter);

            for (int i = 0; i < 20; i++)
            {
                Enemy c = new Enemy(Global.enemyManager.Get("Candle"));
                c.MaxHealth = 1000;
                c.Health = 1000;
                c.Acceleration = 0f;
                c.Friction = 0.01f;
                // Next(-150, 150) places each candle between -150 and 149 pixels from the balloon
                // on each axis.
                SpawnEntity(c, _balloon.Position + new Vector3(Global.random.Next(-150, 150), Global.random.Next(-150, 150), 0f));
            }

            Global.camera.TargetPos = new Vector3(200f, 200f, 0f);
            Global.camera.Position = new Vector3(200, 0, 0);

            MapGenerator map = new MapGenerator();
            map.GenerateEmptyMap(this);
        }

        public override void Update(GameTime gameTime)
        {
            // Reassigned on every update, so the fixed target set in the constructor lasts only
            // until the first update.
            Global.camera.TargetPos = _balloon.Position;


            if (_bombTimer > 0f)
            {
                _bombTimer -= 1f;
            }
            else
            {
                // Next(1, 3) returns 1 or 2, so each volley has one or two bombs.
                int r = Global.random.Next(1, 3);
                for (int i = 0; i < r; i++)
                {
                    Bomb b = new Bomb(false);
                    // Dividing the offset by 100 keeps each bomb within about 2 pixels of the map
                    // centre.
                    SpawnEntity(b, _mapCenter + new Vector3(Global.random.Next(-200, 200), Global.random.Next(-200, 200), 0f) / 100f);
                    // The first bomb of a volley is hurt for 1 and the rest for -1, each with
                    // knockback components between -1 and 0.99 at multiplier 0.5.
                    b.Hurt(i == 0 ? 1 : -1, new Vector3(Global.random.Next(-100, 100), Global.random.Next(-100, 100), 0f) / 100f, 0.5f);
                }

                _bombTimer = 120f;
            }

            if (Input.GetKeyPress(Keys.R))
            {
                _playerHitR = true;
                ScreenEffectHandler.FadeOut(Color.Black, 0.05f);
            }

            // Once R sets the flag it stays true, so the countdown keeps running; pressing R again
            // only restarts the fade-out.
            if (_playerHitR)
            {
                _restartTimer -= 1f;
            }

            if (_restartTimer <= 0f)
            {
                // Set before leaving, so the next run begins at floor 1.
                Global.currentFloor = 1;
                _playerHitR = false;
                Global.currentScene = new WeaponScene();
                ScreenEffectHandler.FadeIn(Color.Black, 0.05f);

                Music.PlaySong("boid");
            }

            base.Update(gameTime);
        }

        public override void DrawScreen(SpriteBatch spriteBatch)
        {
            // A 2000x2000 rectangle from -10,-10 darkens the view with black at alpha 180 out of
            // 255.
            spriteBatch.Draw(Global.pixel, new Rectangle(-10, -10, 2000, 2000), new Color(0, 0, 0, 180));
            
            Vector2 text1 = new Vector2(Game1.halfWidth, Game1.halfHeight) / 2f;
            text1.Y -= 20f;
            float text1W = Global.fontManager.Get("font_Font1").MeasureString("YOU WIN!").X;
            text1.X -= text1W / 2f;
            // Each line is drawn first in black one pixel down and right, then in white, which
            // gives a drop shadow.
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "YOU WIN!", text1 + new Vector2(1, 1), Color.Black);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "YOU WIN!", text1, Color.White);

            Vector2 text2 = new Vector2(Game1.halfWidth, Game1.halfHeight) / 2f;
            text2.Y += 20f;
            float text2W = Global.fontManager.Get("font_Font1").MeasureString("Press R to restart.").X;
            text2.X -= text2W / 2f;
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "Press R to restart.", text2 + new Vector2(1, 1), Color.Black);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "Press R to restart.", text2, Color.White);

            base.DrawScreen(spriteBatch);
        }
    }
}
