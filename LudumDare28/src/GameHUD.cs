/*
 * Draws the in-game overlay: health and durability bars, weapon icon and level, floor counter, a
 * flashing level-up banner and a pause screen. Update eases both bar widths toward the player's
 * health and weapon durability and runs the countdown that LevelUp starts. Draw only reads those
 * fields, so a bar reaches its true length after several updates. Most text and shapes are drawn
 * more than once: dark and offset first as a shadow or outline, then in colour on top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    internal class GameHUD : HUD
    {
        /// <summary>
        /// Starts the banner countdown at 240 updates. It also records whether the weapon was
        /// broken at that moment, which later picks the message.
        /// </summary>
        public void LevelUp()
        {
            _levelUpTimer = 240f;
            _weaponWasBroken = Global.player.Weapon.IsBroken;
        }

        private int HPBarLength = 384;
        private int DurabilityBarLength = 375;
        /// <summary>
        /// Displayed widths are eased toward their targets rather than set, so bar changes slide
        /// instead of jumping.
        /// </summary>
        private float currentHPBarLength;
        private float currentDurabilityBarLength;
        private float _levelUpTimer;
        private float _levelUpOpacity;
        private bool _weaponWasBroken;

        public GameHUD()
        {
        }

        public override void Update(GameTime gameTime)
        {
            // Each update moves 10% of the remaining gap. Example: health 50 of 100 targets
            // 50/100*384 = 192; from 0 the width becomes 19.2, then 36.5. The float cast avoids
            // integer division, which would give 0 below full health.
            currentHPBarLength =
                MathHelper.Lerp(currentHPBarLength, (float) Global.player.Health/Global.player.MaxHealth*HPBarLength, 0.1f);
            // Durability is read as a 0 to 100 value, so durability 40 targets 0.4*375 = 150
            // pixels.
            currentDurabilityBarLength =
                MathHelper.Lerp(currentDurabilityBarLength, Global.player.Weapon.Durability/100f*DurabilityBarLength,
                                0.1f);
            // The timer starts at 240 and falls by exactly 1 per update, so this is hit once, on
            // the 41st update after LevelUp: the banner jumps to full opacity and the chord plays.
            if (_levelUpTimer == 200f)
            {
                _levelUpOpacity = 1f;
                Global.soundManager.Get("chord").Play();
            }
            if (_levelUpTimer > 0f)
            {
                _levelUpTimer--;
            }
            // Below 120, which includes an idle timer of 0, opacity eases 5% toward zero each
            // update, so the banner fades from about 80 updates after it appears.
            if (_levelUpTimer < 120f)
            {
                _levelUpOpacity = MathHelper.Lerp(_levelUpOpacity, 0f, 0.05f);
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            int xOffset = 30;
            int yOffset = 18;

            spriteBatch.Draw(Global.spriteManager.Get("uibacking"),
                             new Rectangle(xOffset, yOffset, 400, 21), new Color(255, 255, 255));
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "HP", new Vector2(3 + xOffset, 2 + yOffset),
                                   Color.Black);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "HP", new Vector2(2 + xOffset, 1 + yOffset),
                                   new Color(130, 200, 130));
            // Each bar is a near-black copy shifted 2 pixels right and down, then the coloured bar
            // over it, one pixel narrower than the eased length.
            spriteBatch.Draw(Global.pixel,
                             new Rectangle(17 + xOffset, 4 + yOffset, (int) (currentHPBarLength - 1), 3),
                             new Color(10, 10, 10));
            spriteBatch.Draw(Global.pixel, new Rectangle(15 + xOffset, 2 + yOffset, (int) (currentHPBarLength - 1), 3),
                             new Color(200, 0, 0));
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "DURA", new Vector2(3 + xOffset, 10 + yOffset),
                                   Color.Black);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "DURA", new Vector2(2 + xOffset, 9 + yOffset),
                                   new Color(130, 200, 130));
            spriteBatch.Draw(Global.pixel,
                             new Rectangle(26 + xOffset, 13 + yOffset, (int) (currentDurabilityBarLength - 1), 3),
                             new Color(0, 0, 0));
            spriteBatch.Draw(Global.pixel,
                             new Rectangle(24 + xOffset, 11 + yOffset, (int) (currentDurabilityBarLength - 1), 3),
                             new Color(255, 255,
                                                             0));
            spriteBatch.Draw(Global.pixel, new Rectangle(1 + xOffset, 22 + yOffset, 26, 40),
                             new Color(45, 42, 43));
            spriteBatch.Draw(Global.pixel, new Rectangle(2 + xOffset, 23 + yOffset, 24, 38),
                             Global.player.Weapon.IsBroken
                                 ? new Color(120, 120, 120)
                                 : new Color(155, 120, 230));
            Vector2 weaponIconPos = new Vector2(-4 + xOffset, 25 + yOffset);
            // The sprite sheet holds the intact frame at x 0 and the broken one at x 32; this
            // darkened copy is shifted 2 pixels as a shadow.
            spriteBatch.Draw(Global.player.Weapon.Sprite,
                             new Rectangle((int) weaponIconPos.X + 2, (int) weaponIconPos.Y + 2, 32, 32),
                             Global.player.Weapon.IsBroken
                                                ? new Rectangle(32, 0, 32, 32)
                                                : new Rectangle(0, 0, 32, 32),
                             new Color(65, 62, 63));
            spriteBatch.Draw(Global.player.Weapon.Sprite, new Rectangle((int) weaponIconPos.X, (int) weaponIconPos.Y, 32, 32),
                             Global.player.Weapon.IsBroken
                                                ? new Rectangle(32, 0, 32, 32)
                                                : new Rectangle(0, 0, 32, 32), Color.White);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "LV. " + Global.player.Weapon.Level,
                                   new Vector2(4 + 2 + xOffset, 52 + 2 + yOffset), Color.Black);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "LV. " + Global.player.Weapon.Level,
                                   new Vector2(4 + 1 + xOffset, 52 + 1 + yOffset), Color.White);
            // The four black copies one pixel up, down, left and right of the red text form an
            // outline.
            string floorText = "FLOOR " + Global.currentFloor + "/" + Constants.finalFloor;
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), floorText,
                                   new Vector2(1 + 30 + xOffset, 1 + 22 + yOffset), Color.Black);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), floorText,
                                   new Vector2(xOffset - 1 + 30, 1 + 22 + yOffset), Color.Black);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), floorText, new Vector2(1 + 29 + xOffset, 22 + yOffset),
                                   Color.Black);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), floorText, new Vector2(30 + xOffset, 2 + 22 + yOffset),
                                   Color.Black);
            spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), floorText, new Vector2(30 + xOffset, 1 + 22 + yOffset),
                                   Color.Red);
            string levelUpText = "WEAPON LEVEL UP!!";
            // Uses the state saved by LevelUp rather than the current one, so a repair still reads
            // as restored after the weapon is fixed.
            if (_weaponWasBroken)
                levelUpText = "WEAPON RESTORED!!";
            // Anchored at half of Game1.halfWidth and halfHeight, then centred horizontally by
            // subtracting half the text width measured in the banner font.
            Vector2 textPos = new Vector2(Game1.halfWidth, Game1.halfHeight)/2f;
            float length = Global.fontManager.Get("font_Font2").MeasureString(levelUpText).X;
            // Random.Next excludes its upper bound, so each frame moves the text -2 to 1 pixels in
            // X and -1 to 0 in Y, making it shake.
            textPos += new Vector2(Global.random.Next(-2, 2), Global.random.Next(-1, 1));
            textPos.X -= length/2f;
            spriteBatch.DrawString(Global.fontManager.Get("font_Font2"), levelUpText, textPos + new Vector2(1, 1),
                                   new Color(0, 0, 0, (int) (255 * _levelUpOpacity)));
            // Each colour channel is re-rolled every frame between 190 and 249 for a flicker.
            // Alpha follows the fade, so the banner, drawn every frame, is invisible at opacity 0.
            spriteBatch.DrawString(Global.fontManager.Get("font_Font2"), levelUpText, textPos,
                                   new Color(Global.random.Next(190, 250), Global.random.Next(190, 250),
                                                          Global.random.Next(190, 250),
                                                          (byte) (255*_levelUpOpacity)));
            // The rectangle reaches far past the screen, so it dims everything drawn before it in
            // this batch. The pause message is then centred like the banner.
            if (Global.isGamePaused)
            {
                spriteBatch.Draw(Global.pixel, new Rectangle(-100, -100, 10000, 10000), new Color(0, 0, 0, 210));
                Vector2 pausedPos = new Vector2(Game1.halfWidth, Game1.halfHeight)/2f;
                float pausedLength = Global.fontManager.Get("font_Font1").MeasureString("PAUSED (Press OUYA to unpause)").X;
                pausedPos.X -= pausedLength/2f;
                spriteBatch.DrawString(Global.fontManager.Get("font_Font1"), "PAUSED (Press OUYA to unpause)",
                                       pausedPos, new Color(200, 200, 200));
            }
            base.Draw(spriteBatch);
        }
    }
}
