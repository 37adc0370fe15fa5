/*
 * Holds a scene's tilemap, entity list and HUD. Update always runs the HUD, then updates entities
 * only while the game is neither paused nor frozen, dropping dead ones as it goes; Draw renders
 * the tilemap and then the entities in the world pass, and DrawScreen renders the HUD in the
 * screen pass.
 */
using LudumDare28;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace LudumDare28
{
    class Scene
    {
        #region Fields

        protected Tilemap _tilemap;

        protected List<Entity> _entities;

        protected HUD _hud;

        #endregion

        #region Getters and setters
        internal List<Entity> Entities
        {
            get { return _entities; }
        }

        internal Tilemap Tilemap
        {
            get { return _tilemap; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Position is set before Initialize so an entity's setup can use where it was placed.
        /// </summary>
        public virtual void SpawnEntity(Entity entity, Vector3 position)
        {
            this._entities.Add(entity);
            entity.Position = position;
            entity.Initialize();
        }

        public virtual void SpawnEntity(Entity entity)
        {
            this._entities.Add(entity);
            entity.Initialize();
        }

        public virtual void CleanEntities()
        {
            // Stepping i back after RemoveAt keeps the next entity, which slid into index i, from
            // being skipped.
            for (int i = 0; i < _entities.Count; i++)
            {
                if (!_entities[i].Alive)
                {
                    _entities.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// The first pass clears the whole list, ending the loop, so the scene keeps only
        /// Global.player afterwards.
        /// </summary>
        public virtual void ClearAll()
        {
            for (int i = 0; i < _entities.Count; i++)
            {
                _entities[i] = null;
                _entities.RemoveAt(i);
                _entities.Clear();
            }
            _entities.Add(Global.player);
        }

        public virtual void Initialize()
        {
            
        }

        public virtual void UpdateAlways()
        {
            if (_hud != null)
                _hud.Update(null);
        }

        public virtual void Update(GameTime gameTime)
        {
            UpdateAlways();
            // Paused or frozen scenes still update the HUD through UpdateAlways but leave entities
            // untouched.
            if (!Global.isGamePaused && GameFreezeHandler.freezeTime <= 0)
            {
                for (int i = 0; i < this._entities.Count; i++)
                {
                    if (!_entities[i].Alive)
                    {
                        _entities.RemoveAt(i);
                        i--;
                        continue;
                    }
                    else
                    {
                        // Entities spawned during an update are appended and reached later in the
                        // same loop, because Count is re-read on each pass.
                        _entities[i].Update(gameTime);
                    }
                }
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Draw the tilemap (always needed)
            if (_tilemap != null)
                this._tilemap.Draw(spriteBatch);

            // Draw the entities
            for (int i = 0; i < this._entities.Count; i++)
            {
                this._entities[i].Draw(spriteBatch);
            }
        }

        public virtual void DrawScreen(SpriteBatch spriteBatch)
        {
            if (_hud != null)
                _hud.Draw(spriteBatch);
        }
        #endregion
    }
}
