/*
 * Lists the files or subfolders under a path. Both methods first turn backslashes into slashes and
 * trim leading and trailing slashes. A path containing "Content" is then listed through
 * OuyaProgram.assets, and anything else through System.IO.Directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace LudumDare28
{
    class ResourceTools
    {
        public static string[] GetFiles(string path, string filter = "*.*")
        {
            path = path.Replace('\\', '/');
            while (path.EndsWith("/"))
            {
                path = path.Substring(0, path.Length - 1);
            }

            while (path.StartsWith("/"))
            {
                path = path.Substring(1, path.Length - 1);
            }

            // The asset listing is not split into files and folders, so an entry with an extension
            // counts as a file. The filter argument is not applied on this branch, and each result
            // is path + "/" + name.
            if (path.Contains("Content"))
            {
                string[] files = OuyaProgram.assets.List(path);
                List<string> assetPaths = new List<string>();

                foreach (string file in files)
                {
                    if (Path.GetExtension(file) != "")
                    {
                        assetPaths.Add(path + "/" + file);
                    }
                }

                return assetPaths.ToArray();

            }

            List<string> paths = new List<string>();

            foreach (string file in Directory.GetFiles(path, filter))
            {
                // Disk results get forward slashes, matching the asset branch.
                string filteredPath = file.Replace('\\', '/');
                paths.Add(filteredPath);
            }

            return paths.ToArray();
        }

        public static string[] GetDirectories(string path, string filter = "*.*")
        {
            path = path.Replace('\\', '/');
            while (path.EndsWith("/"))
            {
                path = path.Substring(0, path.Length - 1);
            }

            while (path.StartsWith("/"))
            {
                path = path.Substring(1, path.Length - 1);
            }

            if (path.Contains("Content"))
            {
                string[] files = OuyaProgram.assets.List(path);
                List<string> assetPaths = new List<string>();

                foreach (string file in files)
                {
                    // The reverse of GetFiles: only extensionless entries count as folders, so a
                    // folder name containing a dot is left out and a file without an extension is
                    // included.
                    if (Path.GetExtension(file) == "")
                    {
                        assetPaths.Add(path + "/" + file);
                    }
                }

                return assetPaths.ToArray();

            }

            List<string> paths = new List<string>();

            foreach (string file in Directory.GetDirectories(path, filter))
            {
                paths.Add(file);
            }

            return paths.ToArray();
        }
    }
}
