/*
 * Drives the boss, which always walks along its look direction. It bounces that direction off
 * walls, turns to follow any hit's knockback, and drops bombs on a random timer. Once health falls
 * to 10 or less it becomes unhurtable and plays a timed death sequence of spinning and explosions,
 * after which Destroy spawns stairs and stops the music. All timers count Update calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using NVorbis;
using Microsoft.Xna.Framework.Content;

namespace LudumDare28
{
    class Boss : Actor
    {
        float _lookAngle;
        float _deathTimer;
        bool _hasDied = false;

        /// <summary>
        /// Cooldown between heading flips, so staying against a wall does not flip the heading
        /// straight back.
        /// </summary>
        float _wallBounceTimer = 10;
        /// <summary>
        /// The first drop comes after 300 updates; later ones come after 200 to 299.
        /// </summary>
        float _bombDropTimer = 300;

        Vector2 _smoothLookDirection = Vector2.Zero;

        public Boss()
        {
            _colRectWidth = 24;
            _colRectHeight = 24;

            // Weight 2 halves knockback. Health 80 becomes the maximum in Initialize. Speed 8 with
            // acceleration 0.4 reaches full speed on an axis in 20 updates.
            _weightMultiplier = 2;

            _attackRange = 64;

            _sprite = Global.spriteManager.Get("BOXIO");

            this._health = 80;
            this._moveSpeed = 8;

            this.Acceleration = 0.4f;

            // Random starting heading, scaled to unit length.
            _lookDirection = Vector2.Normalize(new Vector2(Global.random.Next(-100, 100), Global.random.Next(-100, 100)) / 100);
        }

        public override void OnHitWall(Side wallSide)
        {
            // Reflects the heading about the struck face's normal; the knockback bounce in Actor
            // still applies below.
            if (_wallBounceTimer <= 0)
            {
                if (wallSide == Side.Left)
                    _lookDirection = Vector2.Reflect(_lookDirection, new Vector2(-1, 0));
                else if (wallSide == Side.Right)
                    _lookDirection = Vector2.Reflect(_lookDirection, new Vector2(1, 0));
                else if (wallSide == Side.Top)
                    _lookDirection = Vector2.Reflect(_lookDirection, new Vector2(0, -1));
                else if (wallSide == Side.Bottom)
                    _lookDirection = Vector2.Reflect(_lookDirection, new Vector2(0, 1));

                _wallBounceTimer = 10;
            }

            base.OnHitWall(wallSide);
        }

        public override void Update(GameTime gameTime)
        {
            if (_wallBounceTimer > 0)
                _wallBounceTimer--;

            if (_bombDropTimer > 0)
                _bombDropTimer--;
            else
            {
                // Drops 1 to 5 bombs.
                int bombCount = Global.random.Next(1, 6);
                if (!_hasDied)
                {
                    for (int i = 0; i < bombCount; i++)
                    {
                        // Only the first bomb gets positive damage and is armed; the rest get -1,
                        // which launches them without starting their fuse.
                        int damage = 1;
                        if (i > 0)
                            damage = -1;

                        for (int f = 0; f < 3; f++)
                            Global.currentScene.SpawnEntity(new Particle(Global.spriteManager.Get("puff"), new Point(16, 16), 1, new Vector3(Global.random.Next(-100, 100), Global.random.Next(-100, 100), 0) / 400, 120, 0, 0, 2f, -0.015f, 0, new Color(2, 255, 2), Particle.AnimateType.Static), _position - _velocity);

                        Global.soundManager.Get("fart").Play(0.8f, Global.random.Next(-50, 50) / 100f, 0);

                        // Stretches the sprite wide and flat; Entity.Update eases it back.
                        _spriteScaleMultiplier.X = 2;
                        _spriteScaleMultiplier.Y = 0.5f;

                        Bomb bomb = new Bomb();
                        // Hurting the bomb before spawning gives it its launch: knockback of 7.00
                        // to 8.99 times 0.12, divided by weight 1.5, is a speed of about 0.56 to
                        // 0.72 per update.
                        bomb.Hurt(damage, Vector3.Normalize(new Vector3(Global.random.Next(-100, 100), Global.random.Next(-100, 100), 0) / 100), 0.12f);
                        Global.currentScene.SpawnEntity(bomb, _position);

                        // Reset inside the loop, so the last roll decides the wait.
                        _bombDropTimer = Global.random.Next(200, 300);
                    }
                }
            }

            // Health of 10 or below starts the death sequence once. Health is pinned at 1 and
            // hurting is disabled so the sequence runs its full length, and lower acceleration
            // makes the boss drift.
            if (_health <= 10 && _deathTimer <= 0 && !_hasDied)
            {
                _health = 1;
                _deathTimer = 300;
                _hasDied = true;
                _isHurtable = false;
                _colRectWidth = 0;
                this.Acceleration = 0.05f;
            }

            if (_deathTimer > 0)
            {
                _deathTimer--;
                // Turning 0.1 radians per update spins the heading, so the boss circles as Walk
                // follows it.
                _lookAngle += 0.1f;
                _lookDirection = Vector2.Normalize(new Vector2((float)Math.Sin(_lookAngle), (float)Math.Cos(_lookAngle)));
                _spriteScaleMultiplier = new Vector2(Global.random.Next(80, 120), Global.random.Next(80, 120)) / 100;

                // An explosion spawns every third update within about 32 pixels and a sound plays
                // every sixth. At 1 comes a final burst of eight; the next update reaches 0 and
                // the check below calls Destroy.
                if ((int)_deathTimer % 3 == 0)
                    Global.currentScene.SpawnEntity(new Particle(Global.spriteManager.Get("explosion"), new Point(32, 32), 4, Vector3.Zero, 60, Global.random.Next(-300, 300) / 100f, 0, 1, 0, 0, Color.White, Particle.AnimateType.DestroyOnFinish), _position + new Vector3(Global.random.Next(-100, 100), Global.random.Next(-100, 100), 0) / 100 * 32);

                if ((int)_deathTimer % 6 == 0)
                    Global.soundManager.Get("explosion").Play(0.35f, Global.random.Next(-80, 0) / 100f, 0);

                if ((int)_deathTimer == 1)
                {
                    Global.soundManager.Get("die").Play(1, Global.random.Next(-80, 0) / 100f, 0);
                    Global.soundManager.Get("explosion").Play(1, -0.8f, 0);
                    for (int i = 0; i < 8; i++)
                        Global.currentScene.SpawnEntity(new Particle(Global.spriteManager.Get("explosion"), new Point(32, 32), 4, new Vector3(Global.random.Next(-200, 200), Global.random.Next(-200, 200), 0) / 100, 30, Global.random.Next(-300, 300) / 100f, 0, 2, -0.005f, 0, Color.White, Particle.AnimateType.DestroyOnFinish), _position - _velocity);
                }
            }

            if (_hasDied && _deathTimer <= 0)
                Destroy();

            // Runs every update, including while dying; Walk ignores it while stunned.
            Walk(_lookDirection);

            base.Update(gameTime);
        }

        public override void Destroy()
        {
            // Stairs appear on the boss's tile.
            Global.currentScene.SpawnEntity(new Stairs(this.Coords.X, this.Coords.Y, Global.currentScene));
            Music.StopSong();

            base.Destroy();
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public override void OnHurt(int damage, int digDamage, Vector3 knockback, float knockbackMultiplier = 1)
        {
            // A hit turns the boss to charge along the knockback's X and Y direction.
            _lookDirection = Vector2.Normalize(new Vector2(knockback.X, knockback.Y));
            base.OnHurt(damage, digDamage, knockback, knockbackMultiplier);
        }
    }
}
