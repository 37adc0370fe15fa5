/*
 * A pickup that moves by its velocity, then after 30 updates is pulled toward the player and fires
 * OnPickup on touching the player's box; by default OnPickup destroys it.
 */
using LudumDare28;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class Collectible : Entity
    {
        #region Fields

        private float _spriteRotation;
        protected Texture2D _sprite;
        /// <summary>
        /// Updates left before the player starts pulling this item in.
        /// </summary>
        protected float _magnetTimer = 30.0f;

        #endregion
        #region Constructors
        public Collectible()
        {

        }
        #endregion
        #region Methods
        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            _position += Velocity;
            // A 16x16 box centred on the position.
            _collisionRect = new FloatRect(_position.X - 8, _position.Y - 8, 16, 16);

            if (_magnetTimer > 0)
            {
                _magnetTimer--;
            }
            else if (Global.player != null)
            {
                float distance = Vector3.Distance(_position, Global.player.Position);
                // Dividing by distance and then multiplying by it cancel out, so dir is a quarter
                // of the unit vector toward the player: velocity gains 0.25 per update and
                // position moves a further 2.5 units.
                Vector3 dir = -Vector3.Normalize(_position - Global.player.Position) / distance * distance / 4f;
                _velocity += dir;
                _position += dir * 10;

                if (_collisionRect.Intersects(Global.player.CollisionRect))
                    OnPickup();
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {


            Rectangle rect = new Rectangle((int)_collisionRect.Left + 8, (int)_collisionRect.Top + 4, 16, 16);
            spriteBatch.Draw(this._sprite, rect, null, Color.White, 0, new Vector2(8, 8), SpriteEffects.None, this._depth);
            base.Draw(spriteBatch);

        }

        public virtual void OnPickup()
        {
            Destroy();
        }
        #endregion
    }
}
