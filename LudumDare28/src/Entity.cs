/*
 * Base for every scene object. It holds position, velocity and collision rectangle, and derives a
 * tile coordinate and a Y-based draw depth. It eases sprite squash back to normal, draws a shadow,
 * and marks itself dead for the scene to clean up. Subclasses override Update, Draw, OnHurt and
 * Destroy and call back into these.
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
    class Entity
    {
        /// <summary>
        /// Integer division by tileSize; e.g. with a tileSize of 32, position (70, 40) is tile (2,
        /// 1).
        /// </summary>
        public Point Coords { get { return new Point((int)_position.X / Global.tileSize, (int)_position.Y / Global.tileSize); } }
        public bool IsSolid { get { return _isSolid; } set { _isSolid = value; } }
        public bool Alive { get { return _alive; } set { _alive = value; } }
        public FloatRect CollisionRect { get { return _collisionRect; } }
        public bool IsHurtable { get { return _isHurtable; } set { _isHurtable = value; } }
        public Vector3 Position { get { return _position; } set { _position = value; } }
        public Vector3 Velocity { get { return _velocity; } set { _velocity = value; } }

        protected Vector3 _position = Vector3.Zero;
        protected Vector3 _velocity = Vector3.Zero;
        protected FloatRect _collisionRect;
        protected float _depth;

        protected bool _isSolid;
        protected bool _isHurtable = true;

        Point _coords = new Point(0, 0);

        bool _alive = true;
        protected bool _drawShadow = true;
        protected Vector2 _spriteScaleMultiplier = new Vector2(1, 1);

        void UpdateDepth()
        {
            // Depth grows with Y, so y 200 gives 0.3; the shadow's fixed 0.05 stays below any
            // entity at non-negative Y.
            _depth = ((_position.Y) / 1000f) + 0.1f;
        }

        public virtual void Initialize()
        {
            UpdateDepth();
        }

        public virtual void Update(GameTime gameTime)
        {
            // Moves scale 25% of the way back to 1 per update and snaps once within 0.02; e.g. a Y
            // of 0.5 goes to 0.625, then 0.72, then 0.79.
            _spriteScaleMultiplier = Vector2.Lerp(_spriteScaleMultiplier, new Vector2(1, 1), 0.25f);
            if (_spriteScaleMultiplier.X >= 0.98f && _spriteScaleMultiplier.X <= 1.02f)
                _spriteScaleMultiplier.X = 1;
            if (_spriteScaleMultiplier.Y >= 0.98f && _spriteScaleMultiplier.Y <= 1.02f)
                _spriteScaleMultiplier.Y = 1;
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Refreshed every draw because position keeps changing after Initialize.
            UpdateDepth();

            if (_drawShadow)
            {
                Rectangle shadowArea = new Rectangle((int)_position.X, (int)_position.Y + 6, 32, 32);
                spriteBatch.Draw(Global.spriteManager.Get("Shadow"), shadowArea, null, new Color(0, 0, 0, 80), 0, new Vector2(16, 16), SpriteEffects.None, 0.05f);
            }
        }

        public virtual void OnHurt(int damage, int digDamage, Vector3 knockback, float knockbackMultiplier = 1)
        {

        }

        public virtual void Delete()
        {
            // Delete and Destroy act alike here; the shown subclasses put their death effects in
            // Destroy overrides, so Delete removes without them.
            _alive = false;
            if (Global.currentScene != null)
                Global.currentScene.CleanEntities();
        }

        public virtual void Destroy()
        {
            _alive = false;
            if (Global.currentScene != null)
                Global.currentScene.CleanEntities();
        }
    }
}
