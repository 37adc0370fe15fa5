using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace LudumDare28
{
    class Global
    {

        // Resources
        public static ResourceManager<Texture2D> spriteManager;
        public static ResourceManager<SpriteFont> fontManager;
        public static ResourceManager<Weapon> weaponManager;
        public static ResourceManager<Enemy> enemyManager;
        public static ResourceManager<SoundEffect> soundManager;

        // Universal constants
        public static int tileSize = 48;
        public static float timeScale = 1;
        public static int currentFloor = 1;

        // The pixel texture
        public static Texture2D pixel;

        // The game's current HUD
        public static GameHUD currentHUD;

        // The game's camera
        public static Camera camera;

        // The game's current scene
        public static Scene currentScene;

        // Boid boi
        public static Player player;

        // Random of life
        public static Random random;

        // Is the game active / not paused?
        public static bool isGameActive = true;
        public static bool isGamePaused = false;
    }
}
