/*
 * Static tuning values for map size, render scale, dungeon fill fractions, the floors where
 * hazards start, and damage and health amounts.
 */
namespace LudumDare28
{
    class Constants
    {
        public static int mapWidth = 10;
        public static int mapHeight = 10;

        /// <summary>
        /// Game1 divides the 1280x720 back buffer by this to size its render targets, giving
        /// 640x360 at 2, and the camera centres on that smaller size.
        /// </summary>
        public static int gameZoom = 2;

        public static float dungeonWallAmount = 0.45f;
        public static float dungeonEnemyAmount = 0.10f;
        public static float dungeonHarderEnemyAmount = 0.04f;
        public static float dungeonBreakableAmount = 0.05f;
        public static float dungeonBombAmount = 0.05f;
        public static float dungeonSpikeAmount = 0.05f;

        public static float dungeonSpecialWallChance = 0.43f;

        public static float bombDropRepairChance = 0.05f;

        public static int bombSpawnFloor = 5;
        public static int weaponRefineFloor = 1;
        public static int spikeSpawnFloor = 10;
        public static int harderEnemiesFloor = 10;

        public static int finalFloor = 20;

        public static float spikeTrapInterval = 120f;

        public static int bombDamage = 5;

        public static int repairItemAmount = 50;

        public static int wallHealth = 10;

    }
}
