/*
 * Looks for one plug-in assembly under the given folder and loads it into the default load
 * context. It then picks the first concrete type that implements IRemoteSign and has a public
 * parameterless constructor, creates it, and initializes it with a host context whose logging
 * forwards to Bootstrapper.Log. Module holds the created instance and is cleared again if anything
 * in the chain throws. Each early exit logs at Info level and leaves Module untouched.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Pairs;
using Resources.Strings;
using CymeLor.Globals.Enums;
using CymeLor.Globals.Interfaces.PlugIns;

namespace CymeLorApp
{
    public class RemoteModuleLoader
    {
        public IRemoteSign Module { get; private set; }
        public bool IsLoaded => Module != null;
        /// <summary>
        /// Returns void, so callers cannot await completion; Module is set before Initialize is
        /// awaited, so IsLoaded can already be true while initialization is still running.
        /// </summary>
        public async void Load(string basePath)
        {
            try
            {
                var dll = System.IO.Path.Combine(basePath,LazyStringTable.GetString469());
                if (!File.Exists(dll))
                {
					Bootstrapper.Log(LazyStringTable.GetString470(),LazyStringTable.GetString471()+dll,LogTypes.Info,null);
					return;
				}

                // The default context is not collectible, so the loaded assembly stays in memory
                // for the life of the process.
                var asm = AssemblyLoadContext.Default.LoadFromAssemblyPath(dll);
                Console.WriteLine(LazyStringTable.GetString472() + asm.FullName);
				Bootstrapper.Log(LazyStringTable.GetString470(),LazyStringTable.GetString473()+asm.FullName,LogTypes.Info,null);
				// GetTypes throws if any type in the assembly fails to load, which ends in the
				// catch block; GetConstructor with EmptyTypes only matches public parameterless
				// constructors.
				var type = asm.GetTypes().FirstOrDefault(t =>
                    typeof(IRemoteSign).IsAssignableFrom(t) &&
                    !t.IsAbstract &&
                    t.GetConstructor(Type.EmptyTypes) != null);

                if (type is null)
                {
					Bootstrapper.Log(LazyStringTable.GetString470(),LazyStringTable.GetString474() + asm.FullName,LogTypes.Info,null);
					return;
				}

                var instance = (IRemoteSign)Activator.CreateInstance(type);
                if (instance is null)
                {
					Bootstrapper.Log(LazyStringTable.GetString470(),LazyStringTable.GetString475() + type.FullName,LogTypes.Info,null);
					return;
				}

                var context = new HostContext();
                Module = instance;
                await instance.Initialize(context);
            }
            catch (Exception ex)
            {
				// The logged text is the outer message followed by the inner message when one
				// exists, and the inner exception is passed in preference to the outer one.
				Bootstrapper.Log(LazyStringTable.GetString470(),ex.Message + (ex.InnerException is null ? LazyStringTable.GetString75() : LazyStringTable.GetString313() + ex.InnerException.Message),LogTypes.Error,ex.InnerException ?? ex);
                Module = null;
            }
        }

		/// <summary>
		/// Gives the module a logging channel into the host without exposing Bootstrapper itself.
		/// </summary>
		private class HostContext : IRemoteHostContext
		{
			public void WriteLog(string hataYeri, string mesaj, LogTypes logType = LogTypes.Info, Exception exception = null)
			{
				Bootstrapper.Log(hataYeri, mesaj, logType, exception);
			}
		}
	}
}
