/*
 * Builds one dungeon floor: a tilemap, the player with a copy of the chosen weapon, generated map
 * contents and the game HUD, then fades in and freezes entities for 100 updates.
 */
using LudumDare28;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace LudumDare28
{
    class GameScene : Scene
    {
        #region Fields
        private MapGenerator _generator;
        #endregion
        #region Constructors
        public GameScene(Weapon chosenWeapon)
        {
            this._tilemap = new Tilemap(Constants.mapWidth, Constants.mapHeight);
            this._entities = new List<Entity>();

            // Spawn in the entities
            Vector3 spawnpoint = new Vector3(Global.random.Next(1, Constants.mapWidth - 1), Global.random.Next(1, Constants.mapHeight - 1), 0);
            Global.player = new Player(Global.spriteManager.Get("player"), new Weapon(chosenWeapon));
            this.SpawnEntity(Global.player, spawnpoint * Global.tileSize + new Vector3(16, 16, 0));

            Music.PlaySong("birdthday");
            _generator = new MapGenerator();
            _generator.GenerateMap(this);

            // Spawn HUD
            this._hud = new GameHUD();
            Global.currentHUD = (GameHUD)this._hud;

            // Fade In
            ScreenEffectHandler.FadeIn(Color.Black, 0.05f);
            GameFreezeHandler.freezeTime = 100f;
            Global.isGamePaused = false;

            if (Global.player != null)
                Global.camera.Position = Global.player.Position + new Vector3(0, -1000, 0);
        }
        #endregion
        #region Methods
        public override void Update(GameTime gameTime)
        {
            // Losing window focus forces a pause; regaining it does not unpause.
            if (!Global.isGameActive)
                Global.isGamePaused = true;
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }
        #endregion
    }
}
