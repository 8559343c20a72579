/*
 * Entry point that runs ApplicationLauncher.StartApplication on a single-threaded apartment
 * thread.
 */
using System;

namespace AppLauncher
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            ApplicationLauncher.StartApplication();
        }
    }
}
