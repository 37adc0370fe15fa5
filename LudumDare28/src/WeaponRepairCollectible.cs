/*
 * A cake-slice pickup that adds Constants.repairItemAmount to the player's weapon durability. Any
 * excess above 100 is cut back on the weapon's next Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class WeaponRepairCollectible : Collectible
    {

        public WeaponRepairCollectible()
        {
            _sprite = Global.spriteManager.Get("cakeslice2");
        }

        public override void OnPickup()
        {
            if (Global.player != null && Global.player.Weapon != null)
            {
                Global.player.Weapon.Durability += Constants.repairItemAmount;
                Global.soundManager.Get("getthing").Play(0.5f, Global.random.Next(-50, 50) / 100f, 0f);
            }

            base.OnPickup();
        }

        public override void Update(GameTime gameTime)
        {
            // While the player's weapon is broken, sets _magnetTimer back to 30 on every update
            // before the base class runs.
            if (Global.player != null && Global.player.Weapon.IsBroken)
            {
                _magnetTimer = 30f;
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
