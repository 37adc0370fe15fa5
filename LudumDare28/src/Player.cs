/*
 * Player-controlled actor driven by the arrow keys and C. Each update refreshes combat stats from
 * the equipped weapon, walks, aims the weapon sprite from the look direction and the attack timer,
 * and starts swings, including one buffered during the previous swing. It also spawns footstep
 * puffs and takes contact damage from enemies and bosses. Destroy plays the death effects and sets
 * DeathHandler's death flag and timer.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LudumDare28
{
    class Player : Actor
    {
        private Weapon _weapon;
        private float _weaponAngle;
        private float _attackDelay;
        /// <summary>
        /// Set when C is pressed with 10 or fewer updates left on the current swing, so the next
        /// swing starts when _attackTime reaches 0 without another press.
        /// </summary>
        private bool _hasBufferedAttack;

        internal Weapon Weapon
        {
            get { return _weapon; }
        }

        public Player(Texture2D sprite, Weapon weapon)
        {
            _sprite = sprite;
            Acceleration = 0.15f;
            _colRectWidth = 16;
            _colRectHeight = 16;
            _health = 20;
            _weightMultiplier = 0.8f;
            Friction = 0.1f;
            _weapon = weapon;

            UpdateWeaponStats();

            _moveSpeed = 2 * _weapon.MoveSpeedMultiplier;
        }

        /// <summary>
        /// With a broken weapon the stats fall back to damage 1, dig power 2 and delay 30, and
        /// _attackRange keeps its last value.
        /// </summary>
        private void UpdateWeaponStats()
        {
            if (!_weapon.IsBroken)
            {
                _damage = _weapon.AttackDamage;
                _digDamage = _weapon.DigPower;
                _attackRange = _weapon.Range;
                _attackDelay = _weapon.AttackDelay;
            }
            else
            {
                _damage = 1;
                _digDamage = 2;
                _attackDelay = 30;
            }
        }

        public override void OnHurt(int damage, int digDamage, Vector3 knockback, float knockbackMultiplier = 1)
        {
            Global.soundManager.Get("playerhurt").Play(0.5f, (float)Global.random.Next(-50,50)/100, 0);
            Global.camera.Shake(9);
            // A nonzero stun timer also skips the contact-damage loop in Update.
            _stunTimer = 15;
            _attackTime = 15;
            base.OnHurt(damage, digDamage, knockback, knockbackMultiplier);
        }

        Vector2 _smoothInput = Vector2.Zero;
        float _smokeTimer = 15;

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            UpdateWeaponStats();

            // Each axis is -1, 0 or 1, so holding opposite keys cancels to 0.
            _directionalInput = new Vector2(-Convert.ToInt32(Input.GetKeyHold(Keys.Left)) + Convert.ToInt32(Input.GetKeyHold(Keys.Right)), -Convert.ToInt32(Input.GetKeyHold(Keys.Up)) + Convert.ToInt32(Input.GetKeyHold(Keys.Down)));
            _smoothInput = Vector2.Lerp(_smoothInput, _directionalInput, 0.18f);

            Walk(_directionalInput);

            _weaponAngle = (float)Math.Atan2(_lookDirection.Y, _lookDirection.X) - (float)(Math.PI / 4);

            // At the start of a swing the offset is pi, and it eases to pi/2 as _attackTime nears
            // 0; with a delay of 20 and 10 left it is 3pi/4.
            float weaponRotationOffset = (_attackTime / _attackDelay * (float)(Math.PI / 2));
            weaponRotationOffset += (float)(Math.PI / 2);

            if (new Vector3(_velocity.X, _velocity.Y, 0).Length() > 0.5f && _smokeTimer <= 0) {
                for (int i = 0;i < 3; i++)
                Global.currentScene.SpawnEntity(new Particle(Global.spriteManager.Get("puff"), new Point(16, 16), 1, new Vector3(Global.random.Next(-100, 100), Global.random.Next(-100, 100), 0) / 200, 30, 0, 0, 1, -0.025f, 0, Color.White, Particle.AnimateType.Static), _position - _velocity);
                // Faster weapons step more often: a multiplier of 1.5 resets the timer to 10.
                _smokeTimer = 15 / _weapon.MoveSpeedMultiplier;
                Global.soundManager.Get("step").Play(0.5f, (float)Global.random.Next(-10, 10) / 100, 0);
                }

            _weaponAngle += weaponRotationOffset;

            if (_directionalInput != Vector2.Zero)
            {
                // Facing only changes while a key is held, so the player keeps the last direction.
                _lookDirection = Vector2.Normalize(_smoothInput);
            }

            if (_attackTime <= 10 && Input.GetKeyPress(Keys.C))
            {
                _hasBufferedAttack = true;
            }

            if (Input.GetKeyPress(Keys.C) || _hasBufferedAttack)
            {
                if (_attackTime <= 0)
                {
                    _hasBufferedAttack = false;
                    Global.soundManager.Get("swing").Play();

                    _attackTime = _attackDelay;

                    float sliceRotation = (float)Math.Atan2(_lookDirection.Y, _lookDirection.X);

                    // The slice sits 30 pixels along the look direction and 2 up, and loses 5
                    // alpha per update, so it is invisible after 51 updates although its life is
                    // 100.
                    Global.currentScene.SpawnEntity(new Particle(Global.spriteManager.Get("slice"), new Point(32, 32), 1, Vector3.Zero, 100, sliceRotation + ((float)Math.PI / 2), 0, 1, 0, 5, Microsoft.Xna.Framework.Color.White, Particle.AnimateType.Static), _position + new Vector3(_lookDirection.X * 30, _lookDirection.Y * 30, 0) + new Vector3(0, -2, 0));
                }
            }

            if (_smokeTimer > 0) { _smokeTimer--; }

            // True on the update the swing starts, since _attackTime was just set to _attackDelay
            // above, so the hit lands then.
            if (_attackTime == _attackDelay)
            {
                Attack(_weapon);
            }

            if (_weapon != null)
            {
                _weapon.Update();
            }

            if (_stunTimer <= 0)
            {
                for (int i = 0; i < Global.currentScene.Entities.Count; i++)
                {
                    Entity e = Global.currentScene.Entities[i];

                    if (e is Enemy || e is Boss)
                    {
                        if (_collisionRect.Intersects(e.CollisionRect))
                        {
                            if (e.IsHurtable)
                            {
                                // The player takes the enemy's Damage and is pushed away; the
                                // enemy takes 0 damage and half the knockback.
                                Hurt(((Actor)e).Damage, -Vector3.Normalize(e.Position - _position), 1);
                                ((Actor)e).Hurt(0, -Vector3.Normalize(e.Position - _position), 0.5f);
                            }
                        }
                    }
                }
            }

            base.Update(gameTime);
        }

        public override void Destroy()
        {
            Global.soundManager.Get("die").Play(0.5f, 0, 0);
            Global.soundManager.Get("hit").Play(0.5f, (float)Global.random.Next(-50, 50) / 100, 0);
            Global.soundManager.Get("explosion").Play(0.5f, (float)Global.random.Next(-50, 50) / 100, 0);
            DeathHandler.hasPlayerDied = true;
            DeathHandler.deathTime = 5 * 60;
            Global.camera.Shake(18);
            for (int i = 0; i < 8; i++)
            {
                // DestroyOnFinish replaces the given life of 30 with the length of the explosion
                // animation.
                Global.currentScene.SpawnEntity(new Particle(Global.spriteManager.Get("explosion"), new Point(32, 32), 4, new Vector3(Global.random.Next(-200, 200), Global.random.Next(-200, 200), 0) / 100, 30, (float)Global.random.Next(-300,300)/100, 0, 2, -0.005f, 0, Color.White, Particle.AnimateType.DestroyOnFinish), _position - _velocity);
            }
            base.Destroy();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            float weaponFake3DDepth = _depth + 0.005f;
            // Flipping the depth offset when facing up changes which side of the body the weapon
            // is layered on.
            if(_lookDirection.Y < 0)
            {
                weaponFake3DDepth -= 0.01f;
            }

            Rectangle spriteRect = Weapon.IsBroken ? new Rectangle(32, 0, 32, 32) : new Rectangle(0,0,32,32);
            Rectangle weaponRect = new Rectangle((int)(_lookDirection.X * 8), (int)(_lookDirection.Y * 4) - 4, 32, 32);
            weaponRect.X += (int)_position.X;
            weaponRect.Y += (int)_position.Y;
            // A broken weapon uses the second 32 by 32 cell. The sprite turns about (16, 28), near
            // the cell's lower middle, and is mirrored unless the player faces right.
            spriteBatch.Draw(_weapon.Sprite, weaponRect, spriteRect, Color.White, _weaponAngle, new Vector2(16, 28), _lookDirection.X > 0 ? SpriteEffects.None : SpriteEffects.FlipHorizontally, weaponFake3DDepth);

            base.Draw(spriteBatch);
        }
    }
}
