/*
 * Shows a wheel of three weapons around a swaying player sprite so one can be picked before play.
 * Left and Right step the selected index with wrap-around and turn the target wheel angle by a
 * third of a turn. Each update eases the drawn angle, wheel radius, text fade and sway toward
 * their targets. C starts a GameScene with the selected weapon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LudumDare28
{
    class WeaponScene : Scene
    {
        /// <summary>
        /// Index in _weaponList of the weapon that sits at the bottom of the wheel once the angle
        /// settles.
        /// </summary>
        int _weaponIndex = 0;
        /// <summary>
        /// Never wrapped: each step adds or subtracts 2π/count, and the value only feeds sin and
        /// cos.
        /// </summary>
        float _weaponWheelAngle = 0;
        float _smoothWeaponWheelAngle = 0;
        List<Weapon> _weaponList;
        /// <summary>
        /// Starts at 0 and eases out to 64, so the wheel expands on entry.
        /// </summary>
        float _weaponWheelRadius = 0;
        float _targetWeaponWheelRadius = 64f;
        float _playerSpriteAngle = 0f;
        float _textOpacity = 0f;

        public WeaponScene() : base()
        {
            _entities = new List<Entity>();
            _weaponList = new List<Weapon>();
            _weaponList.Add(Global.weaponManager.Get("knife"));
            _weaponList.Add(Global.weaponManager.Get("fork"));
            _weaponList.Add(Global.weaponManager.Get("spoon"));
        }

        public override void Initialize()
        {
            base.Initialize();

            // Cleared after base initialisation, so this scene runs even if the pause flag was
            // left set.
            Global.isGamePaused = false;
        }

        public override void Update(GameTime gameTime)
        {
            // Handled before the arrow keys, so an arrow pressed in the same update does not
            // change which weapon is passed on.
            if (Input.GetKeyPress(Keys.C))
            {
                Global.currentScene = new GameScene(_weaponList[_weaponIndex]);
                Global.soundManager.Get("arpthing").Play(0.5f, 0f, 0f);
            }

            if (Input.GetKeyPress(Keys.Left))
            {
                // Turns the wheel by +2π/3 and steps the index down. From 0 this gives index 2,
                // whose drawn angle 2π/3 + 4π/3 = 2π again puts it at the bottom.
                _weaponWheelAngle += (float)(Math.PI * 2) / _weaponList.Count;
                _weaponIndex -= 1;
                if (_weaponIndex < 0)
                {
                    _weaponIndex = _weaponList.Count - 1;
                }
                // Reset to 0 so the name and description fade in again for the new pick.
                _textOpacity = 0f;

                Global.soundManager.Get("select").Play(0.5f, 0f, 0f);
            }
            if (Input.GetKeyPress(Keys.Right))
            {
                _weaponWheelAngle -= (float)(Math.PI * 2) / _weaponList.Count;
                _weaponIndex += 1;
                if (_weaponIndex > _weaponList.Count - 1)
                {
                    _weaponIndex = 0;
                }
                _textOpacity = 0f;

                Global.soundManager.Get("select").Play(0.5f, 0f, 0f);
            }

            _smoothWeaponWheelAngle = MathHelper.Lerp(_smoothWeaponWheelAngle, _weaponWheelAngle, 0.1f);
            _weaponWheelRadius = MathHelper.Lerp(_weaponWheelRadius, _targetWeaponWheelRadius, 0.05f);
            _textOpacity = MathHelper.Lerp(_textOpacity, 1f, 0.05f);

            // The target sway is cos(ms/200)/6, about ±0.17 radians with a period near 1.26
            // seconds, smoothed further by a 10% lerp.
            _playerSpriteAngle = MathHelper.Lerp(_playerSpriteAngle, (float)Math.Cos(gameTime.TotalGameTime.TotalMilliseconds / 200d) / 6f, 0.1f);

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public override void DrawScreen(SpriteBatch spriteBatch)
        {
            Vector2 screenMiddle = new Vector2(Game1.halfWidth, Game1.halfHeight) / 2f;

            spriteBatch.Draw(Global.spriteManager.Get("player"), new Rectangle((int)screenMiddle.X, (int)screenMiddle.Y, 32, 32), new Rectangle(0, 0, 32, 32), Color.White, _playerSpriteAngle, new Vector2(16f), SpriteEffects.None, 0f);
            
            for (int i = 0; i < _weaponList.Count; i++)
            {
                float weaponAngle = _smoothWeaponWheelAngle + ((float)Math.PI * 2f * i / _weaponList.Count);
                // Using sin for X and cos for Y puts angle 0 straight below the centre, since
                // screen Y grows downward.
                Vector2 weaponPos = new Vector2((float)Math.Sin(weaponAngle), (float)Math.Cos(weaponAngle));
                weaponPos *= _weaponWheelRadius;
                weaponPos += new Vector2(Game1.halfWidth, Game1.halfHeight) / 2f;

                Rectangle weaponRect = new Rectangle((int)weaponPos.X, (int)weaponPos.Y, 32, 32);

                // Layer depth grows with Y, so weapons lower on the wheel get a larger depth
                // value.
                spriteBatch.Draw(_weaponList[i].Sprite, weaponRect, new Rectangle(0, 0, 32, 32), Color.White, 0f, new Vector2(16f), SpriteEffects.None, weaponPos.Y / 1000f);
            }

            Vector2 weaponName = new Vector2(Game1.halfWidth, Game1.halfHeight) / 2;
            // Placed from the target radius, not the eased one, so the text stays fixed while the
            // wheel expands.
            weaponName.Y += _targetWeaponWheelRadius + 19f;
            float weaponTextWidth = Global.fontManager.Get("font_Font1").MeasureString(_weaponList[_weaponIndex].Name).X;
            weaponName.X -= weaponTextWidth / 2f;
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), _weaponList[_weaponIndex].Name, weaponName, new Color(125, 125, 255, (int)(255f * _textOpacity)));
            
            Vector2 weaponDescription = new Vector2(Game1.halfWidth, Game1.halfHeight) / 2;
            weaponDescription.Y += _targetWeaponWheelRadius + 27f;
            float weaponTextWidth2 = Global.fontManager.Get("font_Font1").MeasureString(_weaponList[_weaponIndex].Description).X;
            weaponDescription.X -= weaponTextWidth2 / 2f;
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), _weaponList[_weaponIndex].Description, weaponDescription, new Color(255, 255, 255, (int)(255f * _textOpacity)));



            string text = "Pick a weapon. Don't let it break!";
            Vector2 textPos = new Vector2(Game1.halfWidth, 0f) / 2f;
            Vector2 realSize = Global.fontManager.Get("font_Font1").MeasureString(text);
            textPos.X -= realSize.X / 2f;
            // Centred on the same middle X, one text height plus 32 pixels down from the top.
            textPos.Y += realSize.Y + 32f;

            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), text, textPos, Color.White);

            base.DrawScreen(spriteBatch);
        }
    }
}
