// Stand-in for Android's AssetManager: the assets root is the program's own folder, where the built
// Content lands.
using System;
using System.IO;
using System.Linq;

namespace Android.Content.Res
{
    public class AssetManager
    {
        // The names of the files and folders in an assets folder; none where there is no such folder
        public string[] List(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, path);
            if (!Directory.Exists(folder))
                return new string[0];
            return Directory.GetFileSystemEntries(folder).Select(Path.GetFileName).ToArray();
        }
    }
}
