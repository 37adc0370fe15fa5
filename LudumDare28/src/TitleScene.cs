/*
 * Runs the title screen as a short key tutorial. Up, Down, Left, Right and C must each be pressed
 * once; every first press plays a chime at a rising pitch and fades that key's icon, and C only
 * counts after all four arrows. That C press also starts a 60-update countdown while the text and
 * cake fade and the player sprite glides down to the middle, after which Update swaps
 * Global.currentScene for a WeaponScene. Update changes all of the state, and DrawScreen only
 * reads the eased positions and alphas.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LudumDare28
{
    class TitleScene : Scene
    {
        /// <summary>
        /// Set once by the confirming C press and never cleared; while it is true, the countdown
        /// and the text fade advance on every update.
        /// </summary>
        bool _hasPressedButton;
        /// <summary>
        /// Counted in updates, not seconds: Update subtracts 1 each call, so the scene switches 60
        /// updates after the C press.
        /// </summary>
        float _changeSceneTimer = 60f;
        float _textOpacity = 1f;

        Vector2 _playerTargetPos;
        Vector2 _playerPos;

        /// <summary>
        /// Latched key flags: once true they stay true, which stops repeat chimes and drives the
        /// icon fades.
        /// </summary>
        bool _pressedUp;
        bool _pressedDown;
        bool _pressedLeft;
        bool _pressedRight;
        bool _pressedC;

        float _upA = 1f;
        float _downA = 1f;
        float _leftA = 1f;
        float _rightA = 1f;
        float _cA = 1f;

        /// <summary>
        /// Raised by 0.15 after each chime, so the five first presses play at pitch 0, 0.15, 0.3,
        /// 0.45 and 0.6.
        /// </summary>
        float _soundPitch;

        public TitleScene()
        {
            ScreenEffectHandler.FadeIn(Color.Black, 0.05f);

            _entities = new List<Entity>();
            
            // Middle of the halved (Game1.halfWidth, Game1.halfHeight) area, lifted 50 pixels.
            // _playerPos starts here too, so there is no glide on entry.
            _playerTargetPos = new Vector2(Game1.halfWidth, Game1.halfHeight) / 2f;
            _playerTargetPos -= new Vector2(0f, 50f);
            _playerPos = _playerTargetPos;

            Music.PlaySong("boid");
        }

        public override void Update(GameTime gameTime)
        {
            // Reads the arrow flags left by earlier updates, because the arrow handlers run
            // further down. An arrow first pressed in the same update as C does not count yet.
            if (Input.GetKeyPress(Keys.C) && _pressedUp && _pressedDown && _pressedLeft && _pressedRight)
            {
                if (!_hasPressedButton)
                {
                    _hasPressedButton = true;
                    Global.soundManager.Get("arpthing").Play(0.5f, 0f, 0f);
                }
            }

            if (_hasPressedButton)
            {
                _changeSceneTimer -= 1f;
                // At 0.016 per update, opacity falls from 1 to about 0.04 by the time the
                // 60-update timer reaches zero.
                _textOpacity -= 0.016f;

                // Retargets to the exact middle without the 50-pixel lift, so the player glides
                // down while the text fades.
                _playerTargetPos = new Vector2(Game1.halfWidth, Game1.halfHeight) / 2f;
            }

            if (_changeSceneTimer <= 0f)
            {
                Global.currentScene = new WeaponScene();
            }

            if (Input.GetKeyPress(Keys.C))
            {
                // Same condition as the confirm block above, so one C press both confirms and
                // plays the chime that fades the C icon.
                if (!_pressedC && _pressedUp && _pressedDown && _pressedLeft && _pressedRight)
                {
                    _pressedC = true;
                    Global.soundManager.Get("getthing").Play(1f, _soundPitch, 0f);
                    _soundPitch += 0.15f;
                }
            }
            if (Input.GetKeyPress(Keys.Up))
            {
                if (!_pressedUp)
                {
                    _pressedUp = true;
                    Global.soundManager.Get("getthing").Play(1f, _soundPitch, 0f);
                    _soundPitch += 0.15f;
                }
            }
            if (Input.GetKeyPress(Keys.Down))
            {
                if (!_pressedDown)
                {
                    _pressedDown = true;
                    Global.soundManager.Get("getthing").Play(1f, _soundPitch, 0f);
                    _soundPitch += 0.15f;
                }
            }
            if (Input.GetKeyPress(Keys.Left))
            {
                if (!_pressedLeft)
                {
                    _pressedLeft = true;
                    Global.soundManager.Get("getthing").Play(1f, _soundPitch, 0f);
                    _soundPitch += 0.15f;
                }
            }
            if (Input.GetKeyPress(Keys.Right))
            {
                if (!_pressedRight)
                {
                    _pressedRight = true;
                    Global.soundManager.Get("getthing").Play(1f, _soundPitch, 0f);
                    _soundPitch += 0.15f;
                }
            }

            // Each update closes 10% of the gap: an alpha goes 1, 0.9, 0.81, and drops below 0.1
            // after about 22 updates.
            _leftA = MathHelper.Lerp(_leftA, _pressedLeft ? 0f : 1f, 0.1f);
            _rightA = MathHelper.Lerp(_rightA, _pressedRight ? 0f : 1f, 0.1f);
            _upA = MathHelper.Lerp(_upA, _pressedUp ? 0f : 1f, 0.1f);
            _downA = MathHelper.Lerp(_downA, _pressedDown ? 0f : 1f, 0.1f);
            _cA = MathHelper.Lerp(_cA, _pressedC ? 0f : 1f, 0.1f);

            // Moves 8% of the remaining distance per update, which gives an ease-out glide toward
            // the target.
            _playerPos = Vector2.Lerp(_playerPos, _playerTargetPos, 0.08f);

            base.Update(gameTime);
        }

        public override void DrawScreen(SpriteBatch spriteBatch)
        {
            Vector2 screenMiddle = new Vector2(Game1.halfWidth, Game1.halfHeight) / 2f;
            // The 32x32 source rectangle takes the sheet's first frame, and the 16,16 origin
            // centres it on _playerPos.
            spriteBatch.Draw(Global.spriteManager.Get("player"), new Rectangle((int)_playerPos.X, (int)_playerPos.Y, 32, 32), new Rectangle(0, 0, 32, 32), Color.White, 0f, new Vector2(16f), SpriteEffects.None, 0f);
            

            screenMiddle += new Vector2(0f, 32f);
            spriteBatch.Draw(Global.spriteManager.Get("cakeslice2"), new Rectangle((int)screenMiddle.X, (int)screenMiddle.Y, 16, 16), null, new Color(255, 255, 255, (int)(255f * _textOpacity)), 0f, new Vector2(8f, 8f), SpriteEffects.None, 0f);

            Vector2 boidPos = _playerPos;
            // The label follows the moving player and sits 28 pixels below it. It is centred by
            // subtracting half its measured width.
            boidPos.Y += 28f;
            float boidWidth = Global.fontManager.Get("font_Font2").MeasureString("BOID").X;
            boidPos.X -= boidWidth / 2f;
            spriteBatch.DrawString(Global.fontManager.Get("font_Font2"), "BOID", boidPos, new Color(255, 255, 255, (int)(255f * _textOpacity)));

            Vector2 cakPos = screenMiddle;
            cakPos.Y += 14f;
            float cakeWidth = Global.fontManager.Get("font_Font2").MeasureString("CAK").X;
            cakPos.X -= cakeWidth / 2f;
            spriteBatch.DrawString(Global.fontManager.Get("font_Font2"), "CAK", cakPos, new Color(255, 255, 255, (int)(255f * _textOpacity)));

            // Key icons sit in a row at y 240, 38 pixels apart, running from 90 left of the middle
            // to 62 right of it; only the C icon is tinted blue.
            spriteBatch.Draw(Global.spriteManager.Get("left"), new Rectangle((int)screenMiddle.X - 90, 240, 32, 32), new Color(255, 255, 255, (int)(255f * _leftA)));
            spriteBatch.Draw(Global.spriteManager.Get("up"), new Rectangle((int)screenMiddle.X - 52, 240, 32, 32), new Color(255, 255, 255, (int)(255f * _upA)));
            spriteBatch.Draw(Global.spriteManager.Get("down"), new Rectangle((int)screenMiddle.X - 14, 240, 32, 32), new Color(255, 255, 255, (int)(255f * _downA)));
            spriteBatch.Draw(Global.spriteManager.Get("right"), new Rectangle((int)screenMiddle.X + 24, 240, 32, 32), new Color(255, 255, 255, (int)(255f * _rightA)));
            spriteBatch.Draw(Global.spriteManager.Get("c"), new Rectangle((int)screenMiddle.X + 62, 240, 32, 32), new Color(155, 155, 255, (int)(255f * _cA)));

            base.DrawScreen(spriteBatch);
        }
    }
}
