/*
 * Tile-sized floor trap that flips between raised and lowered on a fixed timer. While raised, it
 * hits every overlapping actor, player and enemies alike, for 999 damage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class SpikeTrap : Entity
    {
        private float _activateTime;
        private bool _isActivated = false;

        public SpikeTrap(int x, int y)
        {
            _position = new Vector3(Global.tileSize * x, Global.tileSize * y, 0);
            _position += new Vector3((float)Global.tileSize / 2, (float)Global.tileSize / 2, 0);
            // The hit box is the tile shrunk by 8 pixels on every side, so only a step onto its
            // middle counts.
            _collisionRect = new FloatRect(Global.tileSize * x, Global.tileSize * y, Global.tileSize, Global.tileSize);
            _collisionRect.Left += 8;
            _collisionRect.Top += 8;
            _collisionRect.Width -= 16;
            _collisionRect.Height -= 16;

            _activateTime = Constants.spikeTrapInterval;

            _drawShadow = false;
        }

        public override void Update(GameTime gameTime)
        {
            // The timer counts down from the interval to 0 and toggles on the following update, so
            // each state lasts spikeTrapInterval + 1 updates.
            if (_activateTime > 0)
            {
                _activateTime--;
            }
            else
            {
                _isActivated = !_isActivated;
                _activateTime = Constants.spikeTrapInterval;
                // Widens the sprite by half on each toggle.
                _spriteScaleMultiplier.X = 1.5f;

                Global.soundManager.Get("step").Play(0.5f, -0.9f, 0);
            }

            if (_isActivated)
            {
                // Each overlapping Actor is hurt on every update the trap stays raised, not just
                // once.
                for (int i = 0; i < Global.currentScene.Entities.Count; i++)
                {
                    Entity e = Global.currentScene.Entities[i];

                    if (e is Actor)
                    {
                        if (e.CollisionRect.Intersects(_collisionRect))
                        {
                            ((Actor)e).Hurt(999, Vector3.Zero, 0);
                        }
                    }
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The collision rect's left edge is the tile's left plus 8, so adding 16 puts the
            // destination 24 pixels into the tile, which the (24, 24) origin then shifts back.
            Rectangle spriteRect = new Rectangle((int)_collisionRect.Left + 16, (int)_collisionRect.Top + 16, (int)(Global.tileSize * _spriteScaleMultiplier.X), (int)(Global.tileSize * _spriteScaleMultiplier.Y));
            Color color = Color.White; 
            Rectangle sourceRectangle = new Rectangle(0, 0, Global.tileSize, Global.tileSize);

            // Raised spikes use the first cell of the sprite, and lowered ones use the cell one
            // tile to the right.
            if (!_isActivated) { sourceRectangle.X = Global.tileSize; }

            spriteBatch.Draw(Global.spriteManager.Get("SPIKIO"), spriteRect, sourceRectangle, color, 0, new Vector2(24, 24), SpriteEffects.None, 0.05f);
            base.Draw(spriteBatch);
        }
    }
}
