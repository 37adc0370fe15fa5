/*
 * Defines a solid tile block that loses health to dig damage and squashes when hit. When
 * destroyed, it drops a weapon-refine cupcake if it carries one, and otherwise drops a heal pickup
 * about half the time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class Wall : Entity
    {
        private int _health = 3;
        public int Health
        {
            get { return _health; }
            set { _health = value; }
        }
        Texture2D _sprite;
        bool _hasRefineItem;

        public Wall(int x, int y, Scene currentScene, int health, bool hurtable = true, bool hasRefineItem = false)
        {
            // x and y are tile coordinates, and the collision rectangle covers exactly that tile
            // in pixels.
            _collisionRect = new FloatRect(x * Global.tileSize, y * Global.tileSize, Global.tileSize, Global.tileSize);
            // The position sits at the tile's horizontal centre and one pixel above its bottom
            // edge.
            _position = new Vector3(_collisionRect.Left + Global.tileSize / 2, _collisionRect.Top + Global.tileSize - 1f, 0f);
            _isSolid = true;

            _hasRefineItem = hasRefineItem;

            // A wall created on a Player's tile is destroyed at once. That still runs Destroy, so
            // it can spawn a drop.
            for (int i = 0; i < currentScene.Entities.Count; i++)
            {
                if (currentScene.Entities[i].Coords == new Point(x, y) && currentScene.Entities[i] is Player)
                {
                    Destroy();
                }
            }
            
            _drawShadow = false;
            _isHurtable = hurtable;
            // Assigned last, replacing the field default of 3.
            _health = health;
        }

        public override void Destroy()
        {
            if (_hasRefineItem)
            {
                WeaponRefineCollectible cookie = new WeaponRefineCollectible();
                Global.currentScene.SpawnEntity(cookie);
                cookie.Position = Position + new Vector3(0f, -24f, 0f);
            }
            else if (Global.random.Next(0, 100) <= 50)
            {
                Global.currentScene.SpawnEntity(new HealCollectible(), _position + new Vector3(0f, -24f, 0f));
            }

            base.Destroy();
        }

        public override void OnHurt(int damage, int digDamage, Vector3 knockback, float knockbackMultiplier = 1)
        {
            // Only digDamage lowers a wall's health; damage is passed to the base class untouched.
            _health -= digDamage;
            // Halves the drawn height on every hit, which gives the squash.
            _spriteScaleMultiplier = new Vector2(1f, 0.5f);

            if (_health <= 0)
            {
                Destroy();
            }
            base.OnHurt(damage, digDamage, knockback, knockbackMultiplier);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            var difColor = Color.White;

            if (!_hasRefineItem)
            {
                // Drawn at 48x64 around origin (24, 32), anchored 24 right of and 16 below the
                // tile's top-left, so the hit scaling shrinks the sprite about that point. wall2
                // marks a wall that holds the refine item.
                spriteBatch.Draw(Global.spriteManager.Get("wall1"), new Rectangle((int)_collisionRect.Left + 24, (int)(_collisionRect.Top + 16f), (int)(48f * _spriteScaleMultiplier.X), (int)(64f * _spriteScaleMultiplier.Y)), null, difColor, 0f, new Vector2(24f, 32f), SpriteEffects.None, _depth);
            }
            else
            {
                spriteBatch.Draw(Global.spriteManager.Get("wall2"), new Rectangle((int)_collisionRect.Left + 24, (int)(_collisionRect.Top + 16f), (int)(48f * _spriteScaleMultiplier.X), (int)(64f * _spriteScaleMultiplier.Y)), null, difColor, 0f, new Vector2(24f, 32f), SpriteEffects.None, _depth);

            }
            base.Draw(spriteBatch);
        }
    }
}
