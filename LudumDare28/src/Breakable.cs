/*
 * A crate-like actor with 2 health (which also becomes its maximum) that spawns the collectible
 * given to its constructor at its own position when destroyed. Its magenta debug colour is passed
 * as the draw tint, so it colours the sprite; apart from this, Actor supplies all of its
 * behaviour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using NVorbis;
using Microsoft.Xna.Framework.Content;

namespace LudumDare28
{
    class Breakable : Actor
    {
        Collectible _dropCollectible;

        public Breakable(Collectible dropCollectible)
        {
            _sprite = Global.spriteManager.Get("BOX");
            _debugColor = new Color(255, 0, 255);
            _health = 2;
            _dropCollectible = dropCollectible;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void OnHurt(int damage, int digDamage, Vector3 knockback, float knockbackMultiplier = 1)
        {
            base.OnHurt(damage, digDamage, knockback, knockbackMultiplier);
        }

        public override void Destroy()
        {
            Global.currentScene.SpawnEntity(_dropCollectible, _position);
            base.Destroy();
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
