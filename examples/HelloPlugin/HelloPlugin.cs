/*
 * Sample plug-in named Hello Plugin whose action prints a greeting to the console.
 */
using System;
using Synthetic.MicroApps.Framework;

namespace HelloPlugin
{
    public class HelloPlugin : IMAFramework
    {
        public string Name
        {
            get { return "Hello Plugin"; }
        }

        public void Action()
        {
            Console.WriteLine("Hello from a plug-in!");
        }
    }
}
