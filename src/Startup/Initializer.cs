/*
 * Hooks assembly resolution so that any load the runtime cannot satisfy is retried from a
 * same-named .dll in the program's base folder; the hook only helps loads that happen after it is
 * activated.
 */
using System;
using System.IO;
using System.Reflection;

namespace Startup
{
    internal static class Initializer
    {
        /// <summary>
        /// Resolves the program's own assemblies from the program's folder.
        /// </summary>
        internal static void ActivateAssemblyResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                // Only the simple name is kept, so the version, culture and key token of the
                // request do not matter; without the file, returning null lets the load fail as
                // before.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
        }
    }
}
