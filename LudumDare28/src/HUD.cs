/*
 * Empty base overlay: Scene updates it with a null GameTime and draws it in the screen pass.
 */
namespace LudumDare28
{
    class HUD
    {
        public HUD()
        {

        }

        public virtual void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {

        }

        public virtual void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch)
        {

        }
    }
}
