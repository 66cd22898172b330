/*
 * Finds the game's install folder, either from one of two vendor registry keys or from a given
 * path that is then stored in the registry, and builds resource paths under it. GetResourcePath
 * prefers a file inside a mod folder and falls back to the base folder. GetResource loads image
 * files from the base folder and caches them by name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;
using System.Drawing;

namespace Genesis.SE5
{
	/// <summary>
	/// Helper functions for accessing resources.
	/// </summary>
	internal class SE5Resources
	{
        /// <summary>
        /// Install folder on which every resource path is built; set by either constructor.
        /// </summary>
        private String _root;

        // Cache of resources
        private Hashtable _cache = new Hashtable();

		public SE5Resources()
		{
            // Figure out where the Space Empire installation is located
            RegistryKey key;		
            // Tries the first vendor key, then the second; only a missing key moves on, so if the
            // first key exists without an "Install Path" string the constructor throws without
            // trying the second.
            key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Strategy First\Space Empires V");
            if (key == null)
                key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\malfador machinations\Space Empires V");
            if (key != null)
            {
                _root = key.GetValue("Install Path") as String;
                key.Close();
            }

            // An empty or missing value and a folder that does not exist both throw
            // ApplicationException, so this constructor only finishes with an existing folder.
            if (_root == null || _root == "")
                throw new ApplicationException("Failed to load resources because the Space Empires V installation folder could not be found in the registry.");

            if (!Directory.Exists(_root))
                throw new ApplicationException("Failed to load resources because the Space Empires V installation folder does not exist");
		}

        public SE5Resources(String installPath)
        {
            RegistryKey key;
            // Writes the path under the first vendor key, which is created when missing, and needs
            // write access to LocalMachine.
            key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Strategy First\Space Empires V");
            try
            {
                key.SetValue("Install Path", installPath, RegistryValueKind.String);
            }
            finally
            {
                key.Close();
            }
            _root = installPath;
        }

        public String GetResourcePath(String resourceName)
        {
            String path = Path.Combine(_root, resourceName);
            return path;
        }

        public String GetResourcePath(String modFolder, String resourceName)
        {
            // For example, modFolder "Mods\A" and resource "Pictures\x.bmp" try
            // root\Mods\A\Pictures\x.bmp first and root\Pictures\x.bmp if that file is absent; the
            // fallback path is returned even if it does not exist either.
            String path = GetResourcePath(Path.Combine(modFolder, resourceName));
            if (!File.Exists(path))
                path = GetResourcePath(resourceName);

            return path;
        }

        public Object GetResource(String resourceName)
        {
            // Keys are lower-cased, so names that differ only in case share one cache entry; only
            // the base folder is searched, never a mod folder.
            String cacheKey = resourceName.ToLower();
            Object resource = _cache[cacheKey];

            if (resource != null)
                return resource;

            String path = GetResourcePath(resourceName);
            if (!File.Exists(path))
                throw new FileNotFoundException("The specified resource could not be found");

            String ext = Path.GetExtension(path).ToLower();

            // Only .bmp, .png and .jpg files load, compared without case; any other extension
            // throws and nothing is cached.
            switch (ext)
            {
                case ".bmp":
                case ".png":
                case ".jpg":
                    resource = Image.FromStream(File.OpenRead(path));
                    break;
                default:
                    throw new ApplicationException("The specified resource could not be loaded because its file type was unrecognized.");
            }

            _cache[cacheKey] = resource;            
            
            return resource;
        }


    }
}
