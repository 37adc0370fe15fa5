/*
 * After hasPlayerDied is set, counts deathTime down by one per Update and returns to the weapon
 * scene on floor 1 when it reaches zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace LudumDare28
{
    class DeathHandler
    {
        public static float deathTime = 300;
        public static bool hasPlayerDied = false;

        public static void Update()
        {
            if (hasPlayerDied)
            {
                deathTime--;
                // At the halfway point of 300 the white fade-out starts, so the screen is covered
                // before the scene swap.
                if (deathTime == 150)
                    ScreenEffectHandler.FadeOut(Color.White, 0.05f);
                if (deathTime <= 0)
                {
                    hasPlayerDied = false;
                    Global.currentScene = new WeaponScene();
                    Music.PlaySong("boid");
                    Global.currentFloor = 1;
                    ScreenEffectHandler.FadeIn(Color.White, 0.05f);
                }
            }
        }
    }
}
