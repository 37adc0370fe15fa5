/*
 * A pickup showing the cakeslice sprite that restores one health to the player when collected.
 */
using Microsoft.Xna.Framework;

namespace LudumDare28
{
    class HealCollectible : Collectible
    {
        #region Fields

        #endregion
        #region Constructors
        public HealCollectible()
        {
            this._sprite = Global.spriteManager.Get("cakeslice");
        }
        #endregion
        #region Methods
        public override void OnPickup()
        {
            if (Global.player != null)
            {
                // Heal and sound only when a player exists; base.OnPickup still destroys the item
                // either way.
                Global.player.Health += 1;
                // Pitch is random from -0.5 to 0.49 so repeated pickups sound slightly different.
                Global.soundManager.Get("heal").Play(0.5f, (Global.random.Next(-50, 50)) / 100f, 0.0f);
            }
            base.OnPickup();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
        #endregion
    }
}
