/*
 * Name-keyed store of loaded content of one type T, filled by Add, AddFromFile or
 * AddFolderContents and read back with Get.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using System.IO;

namespace LudumDare28
{
    class ResourceManager<T>
    {
        private Dictionary<string, T> _dict = new Dictionary<string, T>();

        public ResourceManager()
        {
            _dict = new Dictionary<string, T>();
        }

        public void Add(string key, T resource)
        {
            // Dictionary.Add throws on a key that is already present, so each name can be added
            // only once, including the extensionless names from folder loads.
            _dict.Add(key, resource);
        }

        public void AddFromFile(string filename, ContentManager content)
        {
            _dict.Add(filename, content.Load<T>(filename));
        }

        public void AddFolderContents(ContentManager contentManager, string contentFolder)
        {
            string[] resourcePaths = ResourceTools.GetFiles(contentManager.RootDirectory + "/" + contentFolder);
            foreach (string path in resourcePaths)
            {
                string name = Path.GetFileNameWithoutExtension(path);
                string loadPath = path;
                // Turns a listed file into a content name: "Content/Sprites/hero.xnb" loses the
                // 8-character "Content/" prefix and its last 4 characters, giving "Sprites/hero",
                // while the key is just "hero".
                if (loadPath.StartsWith("Content/")) loadPath = loadPath.Substring(8);
                loadPath = loadPath.Substring(0, loadPath.Length - 4);
                _dict.Add(name, contentManager.Load<T>(loadPath));
                Console.WriteLine("Loaded {0}/{1} as \"{2}\"", contentFolder, name, name);
            }
        }

        public T Get(string key)
        {
            T resource;
            if (_dict.TryGetValue(key, out resource))
            {
                return resource;
            }

            Console.WriteLine("Can't find {0}", key);
            // A missing key is logged and yields default(T), which is null for reference types.
            return default(T);
        }
    }
}
