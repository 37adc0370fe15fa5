/*
 * An enemy that wanders along its look direction, bounces off walls, pushes away from one nearby
 * enemy or player, and chases the player for up to 300 updates after coming within 100 units.
 * Timers here count Update calls. Dig damage only lowers health when the enemy was built with
 * hurtByDig, and a death sound plays on Destroy if health has run out.
 */
using LudumDare28;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace LudumDare28
{
    class Enemy : Actor
    {
        #region Fields

        /// <summary>
        /// Updates left to keep chasing; reset to 300 whenever the player is within 100 units.
        /// </summary>
        private float _hostileTimer;
        /// <summary>
        /// Cool-down after a bounce so one wall contact does not flip the direction again on the
        /// following updates.
        /// </summary>
        private float _wallBounceTimer = 10;
        private float _attackTimer = 120;
        protected bool _hurtByDig;
        protected float _attackDelay = 1.0f;

        protected SoundEffect _deathSound;

        #endregion

        #region Getters and setters
        public SoundEffect DeathSound
        {
            get { return _deathSound; }
            set { _deathSound = value; }
        }
        #endregion
        #region Constructors
        public Enemy(int health, int damage, Texture2D sprite, bool hurtByDig = false, SoundEffect deathSound = null)
        {
            this._health = health;
            this._sprite = sprite;
            this._moveSpeed = 4f;
            this.Acceleration = 0.18f;
            this._colRectHeight = 24;
            this._colRectWidth = 24;
            _damage = damage;
            _hurtByDig = hurtByDig;
            _deathSound = deathSound;
        }

        /// <summary>
        /// Copies health, sprite, damage, death sound and dig flag from another enemy, but sets a
        /// 20x16 collision box where the main constructor uses 24x24.
        /// </summary>
        public Enemy(Enemy enemy)
        {
            this._health = enemy._health;
            this._sprite = enemy._sprite;
            this.Damage = enemy.Damage;
            this._moveSpeed = 4f;
            this.Acceleration = 0.18f;
            this._colRectHeight = 16;
            this._colRectWidth = 20;
            this._deathSound = enemy.DeathSound;
            this._hurtByDig = enemy._hurtByDig;
        }
        #endregion
        #region Methods
        public override void Initialize()
        {
            this._debugColor = new Color(Global.random.Next(190, 255), Global.random.Next(190, 255), Global.random.Next(190, 255));
            _lookDirection = Vector2.Normalize(new Vector2(Global.random.Next(-100, 100),Global.random.Next(-100, 100))/100f);
            base.Initialize();
        }

        public override void OnHitWall(Side wallSide)
        {
            // Bounce the enemy off the wall if it's not chasing the player.
            if (_hostileTimer <= 0 && _wallBounceTimer <= 0)
            {
                // Reflect flips the component along the wall normal: a direction of (0.6, 0.8)
                // hitting the left side becomes (-0.6, 0.8).
                if (wallSide == Side.Left)
                    this._lookDirection = Vector2.Reflect(_lookDirection, new Vector2(-1, 0));
                if (wallSide == Side.Right)
                    this._lookDirection = Vector2.Reflect(_lookDirection, new Vector2(1, 0));
                if (wallSide == Side.Top)
                    this._lookDirection = Vector2.Reflect(_lookDirection, new Vector2(0, -1));
                if (wallSide == Side.Bottom)
                    this._lookDirection = Vector2.Reflect(_lookDirection, new Vector2(0, 1));
                this._wallBounceTimer = 10f;
            }

            base.OnHitWall(wallSide);
        }

        public override void Update(GameTime gameTime)
        {
            // Position
            Vector2 pos = new Vector2(_position.X, _position.Y);

            // Track
            Vector2 playerPos = pos;
            if (Global.player != null)
            {
                playerPos = new Vector2(Global.player.Position.X, Global.player.Position.Y);
            }
            else
                _lookDirection = Vector2.Zero;

            // Check pack
            List<Entity> pack = new List<Entity>();
            // The break keeps only the first enemy or player found within 16 units, so at most one
            // neighbour pushes this enemy.
            for (int i = 0; i < Global.currentScene.Entities.Count; i++)
            {
                Entity ent = Global.currentScene.Entities[i];
                if (ent is Enemy || ent is Player)
                {
                    if (ent != this && Vector3.Distance(ent.Position, Position) < 16)
                    {
                        pack.Add(ent);
                        break;
                    }
                }
            }


            // Update
            Walk(_lookDirection);
            
            for (int i = 0; i < pack.Count; i++)
            {
                Vector2 diff = new Vector2(pack[i].Position.X, pack[i].Position.Y);
                float distance = Vector2.Distance(pos, diff);
                if (distance == 0)
                    continue;
                // The push grows as the neighbour gets closer: at 8 units apart velocity gains 5/8
                // = 0.625 per update, away from it; exact overlap is skipped to avoid dividing by
                // zero.
                Vector2 dir = Vector2.Normalize(pos - diff) / distance;
                this._velocity += new Vector3(dir.X, dir.Y, 0) * 5;
            }


            // If you're tracking the player, continue to seek them out
            if (_hostileTimer > 0 && pos != playerPos)
            {
                // Point straight at the player. When there is no player, playerPos equals pos, so
                // the chase is skipped and the timer cleared.
                _lookDirection = -Vector2.Normalize(pos - playerPos);
                _hostileTimer--;
            }
            else
                _hostileTimer = 0;


            // If you hit a wall, reduce it
            if (_wallBounceTimer > 0)
                _wallBounceTimer--;
            else
                _wallBounceTimer = 0;

            // Attack
            if (this._attackTimer > 0)
                this._attackTimer--;
            else
            {
                this._attackTimer = 60;
            }

            // If close to player, become angry and hostile
            if (Global.player != null && Vector2.Distance(playerPos, pos) < 100)
            {
                // Set after the chase step, so chasing starts on the next update and lasts 300
                // updates after the player leaves range.
                _hostileTimer = 300;
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public override void OnHurt(int damage, int digDamage, Vector3 knockback, float knockbackMultiplier = 1f)
        {
            // Every hit stuns for 30 updates whether or not health changes here.
            this._stunTimer = 30;
            if (_hurtByDig)
            {
                this._health -= digDamage;
                if (this._health <= 0)
                {
                    Destroy();
                }
            }
            base.OnHurt(damage, digDamage, knockback, knockbackMultiplier);
        }

        public override void Destroy()
        {
            base.Destroy();
            // Plays only when death came from health running out, at half volume with a random
            // pitch from -0.5 to 0.49.
            if (this._health <= 0 && _deathSound != null)
            {
                _deathSound.Play(0.5f, (Global.random.Next(-50, 50)) / 100f, 0.0f);
            }
        }
        #endregion
    }
}
