/*
 * An actor that sits idle until a hit with non-negative damage arms it, then counts down and
 * explodes. The explosion damages neighbours and spawns effects. Its health of 1000 means ordinary
 * hits mostly just push it around, and because the explosion lives in Destroy, running out of
 * health also sets it off.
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
    class Bomb : Actor
    {
        /// <summary>
        /// Set by OnHurt and never cleared here; the countdown runs only while it is true.
        /// </summary>
        bool _active = false;
        /// <summary>
        /// Update calls between arming and explosion.
        /// </summary>
        float _explodeTimer = 120;
        bool _canDropRepair = true;

        public Bomb(bool canDropRepair = true)
        {
            _sprite = Global.spriteManager.Get("BOMBIO");

            _colRectWidth = 16;
            _colRectHeight = 16;
            // Low friction lets a struck bomb slide far, keeping 97% of knockback per update, and
            // weight 1.5 divides incoming pushes.
            this.Friction = 0.03f;
            this._weightMultiplier = 1.5f;
            _health = 1000;
            _canDropRepair = canDropRepair;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void OnHurt(int damage, int digDamage, Vector3 knockback, float knockbackMultiplier = 1)
        {
            // Negative damage, as Boss gives its extra bombs, pushes the bomb without arming it.
            if (damage >= 0)
                _active = true;

            base.OnHurt(damage, digDamage, knockback, knockbackMultiplier);
        }

        public override void Destroy()
        {
            if (Global.currentScene != null)
            {
                // Scans the 3x3 block of tiles around the bomb's tile. Actors other than Boss take
                // bombDamage with double knockback pointing away from the bomb; hurtable walls are
                // destroyed outright.
                for (int x = -1; x <= 1; x++)
                {
                    for (int y = -1; y <= 1; y++)
                    {
                        for (int i = 0; i < Global.currentScene.Entities.Count; i++)
                        {
                            Entity entity = Global.currentScene.Entities[i];
                            if (entity.Coords == new Point(this.Coords.X + x, this.Coords.Y + y) && entity != this)
                            {
                                if (entity is Actor)
                                {
                                    if (!(entity is Boss))
                                    {
                                        Actor actor = (Actor)entity;
                                        // Negating the bomb-minus-target vector gives the unit
                                        // direction from bomb to target.
                                        actor.Hurt(Constants.bombDamage, -Vector3.Normalize(_position - entity.Position), 2);
                                    }
                                }
                                else if (entity is Wall && entity.IsHurtable)
                                    entity.Destroy();
                            }
                        }
                    }
                }
            }

            // The chance is read as a fraction: 0.25 becomes 25, so rolls 0 to 24 out of 0 to 99
            // drop a repair item, and only when _canDropRepair allows it.
            if (Global.random.Next(0, 100) < (int)(Constants.bombDropRepairChance * 100) && _canDropRepair)
                Global.currentScene.SpawnEntity(new WeaponRepairCollectible(), _position);

            // Nine explosion sprites on a 38-pixel grid, each with a few pixels of jitter, cover
            // the blast area.
            for (int x = -1; x <= 1; x++)
                for (int y = -1; y <= 1; y++)
                    Global.currentScene.SpawnEntity(new Particle(Global.spriteManager.Get("explosion"), new Point(32, 32), 3, Vector3.Zero, 60, Global.random.Next(-300, 300) / 100f, 0, 2, 0, 0, Color.White, Particle.AnimateType.DestroyOnFinish), _position + new Vector3(x*38,y*38,0) + new Vector3(Global.random.Next(-6,6), Global.random.Next(-6,6), 0));


            // Pitch is randomised between -0.5 and 0.49.
            Global.soundManager.Get("explosion").Play(0.5f, Global.random.Next(-50, 50) / 100f, 0);
            Global.camera.Shake(9);
            base.Destroy();
        }

        public override void Update(GameTime gameTime)
        {
            if (_active)
            {
                _explodeTimer--;
                if (_explodeTimer <= 0)
                    Destroy();

                // Armed bombs jitter their scale between 0.8 and 1.09, widening to 1.0 to 1.49 in
                // the last 15 updates as a warning.
                _spriteScaleMultiplier.X = Global.random.Next(80, 110) / 100f;
                _spriteScaleMultiplier.Y = Global.random.Next(80, 110) / 100f;

                if (_explodeTimer < 15)
                {
                    _spriteScaleMultiplier.X = Global.random.Next(100, 150) / 100f;
                    _spriteScaleMultiplier.Y = Global.random.Next(100, 150) / 100f;
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
    }
}
