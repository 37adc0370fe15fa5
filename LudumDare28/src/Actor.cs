/*
 * Gives living scene objects shared movement, combat and drawing. Initialize fits the collision
 * rectangle around the position. Each Update moves that rectangle by walk velocity plus knockback,
 * resolves it against solid entities one axis at a time, then rebuilds the position from the
 * rectangle's centre. Damage flows from Hurt into OnHurt, which lowers health, squashes the
 * sprite, launches knockback and may call Destroy, while OnHitWall bounces that knockback off
 * walls. Walk and Attack feed velocity and a HurtBox, and counters that drop once per update block
 * walking after an attack.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;
using NVorbis;
using Microsoft.Xna.Framework.Content;

namespace LudumDare28
{
    class Actor : Entity
    {
        public float Acceleration { get { return _acceleration; } set { _acceleration = value; } }
        public float Friction { get { return _friction; } set { _friction = value; } }
        public int MaxHealth { get { return _maxHealth; } set { _maxHealth = value; } }
        public int Damage { get { return _damage; } set { _damage = value; } }
        public Vector2 LookDirection { get { return _lookDirection; } set { _lookDirection = value; } }
        public int Health { get { return _health; } set { _health = value; } }
        public bool IsAlive { get { return _isAlive; } set { _isAlive = value; } }
        public float JumpStrength { get { return _jumpStrength; } set { _jumpStrength = value; } }

        protected bool _isAlive = true;
        protected float _moveSpeed = 1;
        protected float _acceleration = 0.1f;
        protected float _jumpStrength = 1;
        /// <summary>
        /// Only its zero test is read here: an axis left at zero makes Update damp that axis of
        /// velocity to 80% each update.
        /// </summary>
        protected Vector2 _directionalInput = Vector2.Zero;
        protected int _colRectWidth = 16;
        protected int _colRectHeight = 16;
        protected Vector2 _lookDirection = Vector2.Zero;
        /// <summary>
        /// Kept apart from _velocity so Walk's clamp never limits it; Update adds both but decays
        /// only this one, by friction.
        /// </summary>
        protected Vector3 _knockbackVelocity = Vector3.Zero;
        protected Color _debugColor = Color.White;
        protected float _friction = 0.2f;
        /// <summary>
        /// Divides incoming knockback, so a weight of 2 halves it.
        /// </summary>
        protected float _weightMultiplier = 1;

        protected Texture2D _sprite;
        /// <summary>
        /// _stunTimer and _attackTime count Update calls, not seconds; each call lowers them by
        /// one, stopping at zero.
        /// </summary>
        protected float _stunTimer;
        protected float _attackTime;
        protected float _spriteRotation;

        protected int _maxHealth = 3;
        protected int _health = 3;
        protected int _damage = 1;
        protected int _digDamage = 1;

        /// <summary>
        /// Distance in pixels from the centre to where Attack places its HurtBox.
        /// </summary>
        protected float _attackRange = 24;

        /// <summary>
        /// Entry point for outside damage; it passes zero dig damage into OnHurt, so any OnHurt
        /// override still runs.
        /// </summary>
        public void Hurt(int damage, Vector3 knockback, float knockbackMultiplier = 1)
        {
            OnHurt(damage, 0, knockback, knockbackMultiplier);
        }

        public override void Initialize()
        {
            // Centres the collision rectangle on the current position, so the position must be set
            // first; e.g. position (100, 50) with a 16x16 box gives Left 92, Top 42.
            _collisionRect.Width = _colRectWidth;
            _collisionRect.Height = _colRectHeight;
            _collisionRect.Left = _position.X - _collisionRect.Width / 2;
            _collisionRect.Top = _position.Y - _collisionRect.Height / 2;
            // Whatever health the constructor set becomes the maximum, so subclasses only set
            // _health.
            _maxHealth = this._health;

            base.Initialize();
        }

        public void Walk(Vector2 direction)
        {
            // Adds scaled input and clamps each axis on its own to plus or minus _moveSpeed, so
            // diagonal speed can exceed it; e.g. acceleration 0.1 from rest reaches 1 after ten
            // calls. Input is ignored while stunned.
            if (_stunTimer <= 0)
            {
                _velocity.X += direction.X * _acceleration;
                _velocity.Y += direction.Y * _acceleration;
                _velocity.X = MathHelper.Clamp(_velocity.X, -_moveSpeed, _moveSpeed);
                _velocity.Y = MathHelper.Clamp(_velocity.Y, -_moveSpeed, _moveSpeed);
            }
        }

        public void Jump()
        {
            _velocity.Z = _jumpStrength;
        }

        /// <summary>
        /// Sides name the face of the blocker that Move reports, so moving right into a block gives
        /// Left. Each case reflects knockback about that face's normal, flipping one axis, and
        /// keeps 60%; e.g. (5, 2, 0) hitting Left becomes (-3, 1.2, 0).
        /// </summary>
        public virtual void OnHitWall(Side wallSide)
        {
            if (wallSide == Side.Left)
            {
                _knockbackVelocity = Vector3.Reflect(_knockbackVelocity, new Vector3(-1, 0, 0));
                _knockbackVelocity *= 0.6f;
            }
            else if (wallSide == Side.Right)
            {
                _knockbackVelocity = Vector3.Reflect(_knockbackVelocity, new Vector3(1, 0, 0));
                _knockbackVelocity *= 0.6f;
            }
            else if (wallSide == Side.Top)
            {
                _knockbackVelocity = Vector3.Reflect(_knockbackVelocity, new Vector3(0, -1, 0));
                _knockbackVelocity *= 0.6f;
            }
            else if (wallSide == Side.Bottom)
            {
                _knockbackVelocity = Vector3.Reflect(_knockbackVelocity, new Vector3(0, 1, 0));
                _knockbackVelocity *= 0.6f;
            }
        }

        public void Attack(Weapon weapon = null)
        {
            // The HurtBox is placed _attackRange pixels along the look direction from the centre,
            // with size 48, knockback of the look direction with Z 1, and the attacker and
            // optional weapon passed in.
            Global.currentScene.SpawnEntity(new HurtBox(new Vector2(_position.X, _position.Y) + _lookDirection * _attackRange, 48, _damage, _digDamage, new Vector3(_lookDirection.X, _lookDirection.Y, 1), this, weapon));
            // Cutting velocity to a fifth and stunning for 15 updates roots the attacker briefly,
            // since Walk does nothing while _stunTimer is above zero.
            _velocity *= 0.2f;
            _stunTimer = 15;
        }

        public override void OnHurt(int damage, int digDamage, Vector3 knockback, float knockbackMultiplier = 1)
        {
            // Negative damage raises health; Update then clamps it to _maxHealth.
            _health -= damage;
            // Squashes the sprite to half height; Entity.Update eases it back to full size.
            _spriteScaleMultiplier = new Vector2(1, 0.5f);

            // Destroy does not end this method, so knockback and particles below still run on the
            // killing hit.
            if (_health <= 0)
                Destroy();

            // Knockback is scaled by a random 7.00 to 8.99 and the caller's multiplier, then
            // divided by weight; e.g. unit knockback, multiplier 1 and weight 1.5 give a length of
            // about 4.67 to 5.99.
            _knockbackVelocity = knockback * (Global.random.Next(700, 900) / 100f) * knockbackMultiplier / _weightMultiplier;
            // Walking velocity is dropped so the reaction is knockback alone.
            _velocity = Vector3.Zero;
            // Three one-pixel particles of random bright colour burst out in random directions,
            // biased by twice the knockback.
            for (int i = 0; i < 3; i++)
                Global.currentScene.SpawnEntity(new Particle(Global.pixel, new Point(1, 1), 1, Vector3.Normalize(new Vector3(Global.random.Next(-100, 100), Global.random.Next(-100, 100), 0)) * Global.random.Next(100, 200) / 100f + knockback * 2, 30, 0, 0.1f, 16, -1f, 0, new Color(Global.random.Next(100, 255), Global.random.Next(100, 255), Global.random.Next(100, 255), 255), Particle.AnimateType.Static), _position - _velocity);

            base.OnHurt(damage, digDamage, knockback, knockbackMultiplier);
        }

        /// <summary>
        /// Moves the collision rectangle by x, then by y, resolving each axis separately so
        /// blocking on one axis still lets the other move. Every solid entity except this one
        /// blocks, treated as a tileSize square at its rectangle's top-left whatever its real size.
        /// </summary>
        void Move(float x, float y)
        {
            List<Entity> collisionEntities = new List<Entity>();
            for (int i = 0; i < Global.currentScene.Entities.Count; i++)
                if (Global.currentScene.Entities[i] != this && Global.currentScene.Entities[i].IsSolid)
                    collisionEntities.Add(Global.currentScene.Entities[i]);

            _collisionRect.Left += x;
            for (int i = 0; i < collisionEntities.Count; i++)
            {
                FloatRect entityRect = new FloatRect(collisionEntities[i].CollisionRect.Left, collisionEntities[i].CollisionRect.Top, Global.tileSize, Global.tileSize);
                if (_collisionRect.Intersects(entityRect))
                {
                    // Moving right snaps flush against the blocker's left face; moving left snaps
                    // to its right face. Only the first overlapping blocker is resolved on this
                    // axis.
                    if (_collisionRect.Left + this.CollisionRect.Width > entityRect.Left && x > 0)
                    {
                        _collisionRect.Left = entityRect.Left - CollisionRect.Width;
                        this.OnHitWall(Side.Left);
                        break;
                    }
                    else if (_collisionRect.Left < entityRect.Left + entityRect.Width && x < 0)
                    {
                        _collisionRect.Left = entityRect.Left + entityRect.Width;
                        this.OnHitWall(Side.Right);
                        break;
                    }
                }
            }

            // Same resolution vertically: moving down stops on the blocker's top face, moving up
            // stops under its bottom face.
            _collisionRect.Top += y;
            for (int i = 0; i < collisionEntities.Count; i++)
            {
                FloatRect entityRect = new FloatRect(collisionEntities[i].CollisionRect.Left, collisionEntities[i].CollisionRect.Top, Global.tileSize, Global.tileSize);
                if (_collisionRect.Intersects(entityRect))
                {
                    if (_collisionRect.Top + this.CollisionRect.Height > entityRect.Top && y > 0)
                    {
                        _collisionRect.Top = entityRect.Top - _collisionRect.Height;
                        this.OnHitWall(Side.Top);
                        // return ends Move; the X axis was already handled, so only further
                        // vertical blockers go unchecked.
                        return;
                    }
                    else if (_collisionRect.Top < entityRect.Top + entityRect.Height && y < 0)
                    {
                        _collisionRect.Top = entityRect.Top + entityRect.Height;
                        this.OnHitWall(Side.Bottom);
                        return;
                    }
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (_health > _maxHealth)
                _health = _maxHealth;

            // Only X and Y are moved, as the sum of walk velocity and knockback.
            this.Move(_velocity.X + _knockbackVelocity.X, _velocity.Y + _knockbackVelocity.Y);

            // Position follows the resolved rectangle's centre using the configured box size, and
            // its Z is reset to 0 on every update.
            _position = new Vector3(this.CollisionRect.Left + _colRectWidth / 2f, this.CollisionRect.Top + _colRectHeight / 2f, 0);

            // Above a speed of 0.2 the sprite wobbles toward sin(ms/50)/4, up to 0.25 radians
            // either way, closing 20% of the gap per update; otherwise it eases back upright.
            if (_velocity.Length() > 0.2f)
                _spriteRotation = MathHelper.Lerp(_spriteRotation, (float)(Math.Sin(gameTime.TotalGameTime.TotalMilliseconds / 50)) / 4, 0.2f);
            else
                _spriteRotation = MathHelper.Lerp(_spriteRotation, 0, 0.2f);

            // Knockback keeps (1 - friction) per update: friction 0.2 leaves 80%, so a push of 5
            // falls to about 1.6 after five updates.
            _knockbackVelocity *= 1 - _friction;

            // With no input on an axis, walk velocity on it decays to 80% per update.
            if (_directionalInput.X == 0)
                _velocity.X *= 0.8f;
            if (_directionalInput.Y == 0)
                _velocity.Y *= 0.8f;

            if (_stunTimer > 0)
                _stunTimer--;
            else
                _stunTimer = 0;

            if (_attackTime > 0)
                _attackTime--;
            else
                _attackTime = 0;

            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // The sheet holds two 32x32 frames side by side; the one at x 32 is used while looking
            // up (negative Y).
            Rectangle sourceFrame = new Rectangle(0, 0, 32, 32);
            if (_lookDirection.Y < 0)
                sourceFrame = new Rectangle(32, 0, 32, 32);
            // The destination is 32 pixels scaled by the squash multiplier. The origin (16, 25)
            // below anchors the frame near its base at the position, so squashes shrink toward the
            // ground.
            Rectangle spriteArea = new Rectangle((int)_position.X, (int)_position.Y, (int)(32 * _spriteScaleMultiplier.X), (int)(32 * _spriteScaleMultiplier.Y));

            // Looking left mirrors the sprite; _debugColor tints it and _depth from Entity sorts
            // it.
            spriteBatch.Draw(_sprite, spriteArea, sourceFrame, _debugColor, _spriteRotation, new Vector2(16, 25), this._lookDirection.X < 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None, _depth);

            base.Draw(spriteBatch);
        }
    }
}
