/*
 * Sets up a 1280x720 window, loads every asset into the global managers, and drives the game loop.
 * Each Update reads input, updates the scene, music, freeze timer, camera, death countdown and
 * screen effects, then stores the key state as the old one. Each Draw renders the world through
 * the camera into one half-size target and the HUD into another, then scales both onto the window
 * with point sampling before drawing screen effects on top.
 */
using LudumDare28;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace LudumDare28
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public static float halfWidth = 1280 / 2;
        public static float halfHeight = 720 / 2;

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        /// <summary>
        /// Both are half the back buffer size at gameZoom 2, so each pixel drawn into them becomes
        /// a 2x2 block on screen when stretched back to 1280x720.
        /// </summary>
        private RenderTarget2D mainTarget;
        private RenderTarget2D screenTarget;

        private bool musicPaused = false;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // PIXELS
            Global.pixel = new Texture2D(GraphicsDevice, 1, 1);
            // A 1x1 white texture that can be stretched and tinted to draw solid rectangles.
            Global.pixel.SetData(new[] { Color.White });

            // ASSETS //////
            // Sprites
            Global.spriteManager = new ResourceManager<Texture2D>();
            // Sprites must load before the weapon and enemy entries below, which fetch their
            // textures by name.
            Global.spriteManager.AddFolderContents(Content, "UI");
            Global.spriteManager.AddFolderContents(Content, "Entities");
            Global.spriteManager.AddFolderContents(Content, "Tiles");
            Global.spriteManager.AddFolderContents(Content, "Actors");
            Global.spriteManager.AddFolderContents(Content, "Etc");

            // Weapon handling
            Global.weaponManager = new ResourceManager<Weapon>();
            // Weapons are built once here; GameScene gives the player a new Weapon made from the
            // chosen one.
            Global.weaponManager.Add("knife", new Weapon(100, 15, 2, 3, 32, 1.2f, Global.spriteManager.Get("knife"), "Knife", "Light and pointy"));
            Global.weaponManager.Add("fork", new Weapon(100, 50, 6, 5, 32, 0.75f, Global.spriteManager.Get("fork"), "Fork", "Almost too heavy for your lil bird arms"));
            Global.weaponManager.Add("spoon", new Weapon(100, 30, 2, 10, 32, 1f, Global.spriteManager.Get("spoon"), "Spoon", "Good at scooping"));

            // Sounds
            Global.soundManager = new ResourceManager<SoundEffect>();
            Global.soundManager.AddFolderContents(Content, "Audio/SFX");

            // Enemies
            Global.enemyManager = new ResourceManager<Enemy>();
            // Enemy(Enemy) copies health, sprite, damage, death sound and dig flag, so these
            // entries can serve as templates for spawned enemies.
            Global.enemyManager.Add("Candle", new Enemy(10, 1, Global.spriteManager.Get("WAXIO"), false, Global.soundManager.Get("bighurt")));
            Global.enemyManager.Add("Baloon", new Enemy(15, 2, Global.spriteManager.Get("LATEXIO"), false, Global.soundManager.Get("lilhurt")));

            // Fonts
            Global.fontManager = new ResourceManager<SpriteFont>();
            Global.fontManager.AddFolderContents(Content, "Fonts");

            // Music
            Music.Initialize();
        }

        /// <summary>
        /// XNA's base Initialize calls LoadContent, so the managers exist before the camera and
        /// title scene are created below, and the back buffer size is applied first so the render
        /// targets and camera read 1280x720.
        /// </summary>
        protected override void Initialize()
        {
            Window.Title = "BOIDCAK";

            this.graphics.PreferredBackBufferWidth = 1280;
            this.graphics.PreferredBackBufferHeight = 720;
            this.graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;
            graphics.ApplyChanges();

            // 1280/2 by 720/2 gives 640x360.
            mainTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth / Constants.gameZoom, graphics.PreferredBackBufferHeight / Constants.gameZoom);
            screenTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth / Constants.gameZoom, graphics.PreferredBackBufferHeight / Constants.gameZoom);

            base.Initialize();

            // Random
            Global.random = new System.Random();

            // Camera
            Global.camera = new Camera(graphics, 1, new Vector3(Global.tileSize * Constants.mapWidth * 2, Global.tileSize * Constants.mapHeight * 2, 0), 0);

            // Scene
            Global.currentScene = new TitleScene();
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            // Get the gamepad for global input control
            Input.keystate = GamePad.GetState(0);

            // Update the screen and input
            Input.Update();

            // UPdate the current scene
            Global.currentScene.Update(gameTime);

            // Update the music
            Music.Update();

            // Count down the freeze time
            GameFreezeHandler.Update();

            // Update the camera
            Global.camera.Update(gameTime);

            // Runs whether or not the game is paused, so the death countdown keeps going.
            DeathHandler.Update();

            // Fading in and fading out
            if (!Global.isGamePaused)
            {
                // Fades only advance while unpaused.
                ScreenEffectHandler.Update(gameTime);
            }

            // Check to see if pause was pressed
            if (Input.GetKeyPress(Keys.P))
                Global.isGamePaused = !Global.isGamePaused;

            // Check to see if the game is in focus or not
            Global.isGameActive = this.IsActive;

            // Copied after every reader of input this update has run, so the next update compares
            // against this frame's state.
            Input.oldKeystate = Input.keystate;
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.SetRenderTarget(mainTarget);
            GraphicsDevice.Clear(new Color(0, 0, 0));
            // FrontToBack orders sprites by their layer depth, and the camera matrix moves world
            // positions into view.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, null, null, Global.camera.GetTransformation());

            // Call all global scene things
            Global.currentScene.Draw(spriteBatch);

            spriteBatch.End();

            GraphicsDevice.SetRenderTarget(screenTarget);
            // Cleared to transparent so the main target shows through wherever the HUD draws
            // nothing.
            GraphicsDevice.Clear(new Color(0, 0, 0, 0));
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, null, null);
            Global.currentScene.DrawScreen(spriteBatch);
            spriteBatch.End();

            GraphicsDevice.SetRenderTarget(null);

            // Clear the target
            GraphicsDevice.Clear(new Color(0, 0, 0));

            // Draw the main target

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone);
            // Both half-size targets are stretched over the full back buffer; point clamp sampling
            // keeps the pixels hard-edged.
            spriteBatch.Draw(mainTarget, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
            spriteBatch.Draw(screenTarget, new Rectangle(0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), Color.White);
            ScreenEffectHandler.Draw(spriteBatch);
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
