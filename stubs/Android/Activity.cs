// Stand-in for the Android host: the system's Activity, and the part of the system that launches the
// game's activity (Main). Android is not on these machines; the game runs on MonoGame's DesktopGL.
using Android.Content.Res;
using Android.OS;
using LudumDare28;
using Ouya;

namespace Android.App
{
    public class Activity
    {
        public AssetManager Assets { get; } = new AssetManager();

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        static void Main()
        {
            Controller.Attach();
            new OuyaProgram().OnCreate(new Bundle());
        }
    }
}
