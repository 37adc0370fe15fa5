/*
 * Android entry activity: it keeps the activity's AssetManager in a static field for the rest of
 * the game, then creates the game, runs it and disposes it when Run returns.
 */
using Android.App;
using Android.Content.Res;
using Android.OS;

namespace LudumDare28
{
    public class OuyaProgram : Activity
    {
        public static AssetManager assets;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            assets = Assets;

            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
