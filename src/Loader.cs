/*
 * Scans a directory for DLL files, loads each one as an assembly and creates an instance of every
 * concrete type that implements IMAFramework. The instances come back as an array, but an empty or
 * missing directory path gives null instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Synthetic.MicroApps.Framework;

namespace Synthetic.MicroApps.Loader
{
    class Loader
    {
        public static IMAFramework[] GetPlugins(string directory)
        {
            // Check the directory
            if (String.IsNullOrEmpty(directory))
            {
                return null;
            }

            // Check if the directory exists
            var dirInfo = new DirectoryInfo(directory);
            if (!dirInfo.Exists)
            {
                return null;
            }

            // Only the top level of the directory is searched; DLLs in subfolders are ignored.
            var fileInfos = dirInfo.GetFiles("*.dll");
            var pluginCollection = new List<IMAFramework>();

            // Start loading assemblies
            foreach (var fileInfo in fileInfos)
            {
                var assembly = Assembly.LoadFile(fileInfo.FullName);
                foreach (var t in assembly.GetTypes())
                {
                    // Interfaces count as abstract, so this also skips the IMAFramework interface
                    // itself if a scanned assembly declares it.
                    if (t.ImplementsInterface(typeof(IMAFramework)) && !t.IsAbstract)
                    {
                        // CreateInstance needs a parameterless constructor; if it throws, the
                        // exception leaves the whole scan and no plugins are returned.
                        var plugin = (IMAFramework)Activator.CreateInstance(t);
                        pluginCollection.Add(plugin);
                    }
                }

            }
            return pluginCollection.ToArray();
        }
    }
}
