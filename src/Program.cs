/*
 * Console entry point that loads plugins from a plugins folder beside the executable, prints a
 * numbered menu of their names and runs the Action of the one the user picks. Main fills
 * OptionDict with zero-based keys while the menu shows one-based numbers, and SelectOption reads
 * one line and maps it back. TypeExtensions supplies the interface check that Loader uses to
 * choose plugin types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Synthetic.MicroApps.Framework;

namespace Synthetic.MicroApps.Loader
{
    public static class TypeExtensions
    {
        public static bool ImplementsInterface(this Type type, Type interfaceType)
        {
            // GetInterfaces also returns interfaces inherited from base types and other
            // interfaces.
            return type.GetInterfaces().Contains(interfaceType);
        }
    }

    class Program
    {
        private static Dictionary<int, IMAFramework> OptionDict = new Dictionary<int, IMAFramework>(255);

        static void Main(string[] args)
        {
            Console.Title = "Synthetic.MicroApps.Loader";

            try
            {
                // If the folder is missing, GetPlugins returns null, and reading Length throws
                // into the catch below.
                IMAFramework[] Plugins = Loader.GetPlugins(AppDomain.CurrentDomain.BaseDirectory + "plugins");
                // Check for plugins
                if (Plugins.Length == 0)
                {
                    Write(ConsoleColor.Red, "Loader: No plugins were found!");
                }
                else if (Plugins.Length > 1 && Plugins.Length < 0xFF)
                {
                    Write(ConsoleColor.Green, "Loader: {0} plugin(s) were found.", Plugins.Length);
                }
                else if (Plugins.Length == 0xFF || Plugins.Length > 0xFF)
                {
                    Write(ConsoleColor.Red, "Loader: Too many plugins to read!");
                    return;
                }

                // Start making the menu
                for (var i = 0; i < Plugins.Length; i++)
                {
                    // Key i matches menu number i + 1, so the third plugin is stored under key 2
                    // and shown as 3.
                    OptionDict.Add(i, Plugins[i]);
                    Console.WriteLine("\t" + (i + 1) + ". " + Plugins[i].Name);
                }
                Console.Write("\nSelect an option: ");
                SelectOption();
            }
            catch (Exception e)
            {
                Write(ConsoleColor.Red, "Oh Noes, A wild error appeared!");
                Write(ConsoleColor.Red, e.ToString());
            }
        }

        private static void Write(ConsoleColor c, string data)
        {
            Console.ForegroundColor = c;
            Console.WriteLine(data);
            Console.ResetColor();
        }

        private static void Write(ConsoleColor c, string data, object arg0)
        {
            Console.ForegroundColor = c;
            Console.WriteLine(data, arg0);
            Console.ResetColor();
        }

        private static void WriteOption(string data)
        {
            Console.ResetColor();
            Console.WriteLine(data);
        }

        private static void SelectOption()
        {
            int result;
            var optionString = Console.ReadLine();
            // A failed parse leaves result at 0, which gives key -1; no entry has that key, so the
            // lookup throws and the catch reports it. Typing 2 runs key 1.
            int.TryParse(optionString, out result);

            try
            {
                OptionDict[result - 1].Action();
            }
            catch
            {
                Console.WriteLine("A wild error appeared!");
            }
        }
    }
}
