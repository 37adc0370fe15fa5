/*
 * A cupcake pickup that acts only when the player holds a weapon. It then plays a chime, sets
 * GameFreezeHandler.freezeTime to 180, levels up the HUD and calls LevelUp on the weapon, which
 * only repairs a broken weapon.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class WeaponRefineCollectible : Collectible
    {
        public WeaponRefineCollectible()
        {
            _sprite = Global.spriteManager.Get("cupcake");
        }

        public override void OnPickup()
        {
            if (Global.player != null && Global.player.Weapon != null)
            {
                Global.soundManager.Get("arpthing").Play(0.5f, Global.random.Next(-50, 50) / 100f, 0f);
                GameFreezeHandler.freezeTime = 180f;

                if (Global.currentHUD != null)
                {
                    Global.currentHUD.LevelUp();
                }

                Global.player.Weapon.LevelUp();
            }

            // Runs even when there is no player or weapon.
            base.OnPickup();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
