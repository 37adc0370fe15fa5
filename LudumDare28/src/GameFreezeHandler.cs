/*
 * Counts freezeTime down once per Update; Scene.Update holds entities still while it stays
 * positive.
 */
namespace LudumDare28
{
    class GameFreezeHandler
    {
        public static float freezeTime = 0;


        public static void Update()
        {
            if (freezeTime > 0)
            {
                freezeTime--;
            }
        }
    }
}
