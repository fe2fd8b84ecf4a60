// Example of the native host's part (the C++ host is not in this repository): start the .NET side through 008 as the
// host does (then the editor's registration), register the host's controllers, resolve each *Interop the host calls, and run the jobs that need no WPF
// on the files given on the command line (.tscplugin: install the output package). Results are printed plainly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using SnagitCommonDotNet.Outputs;
using static TechSmith.DependencyInjection.Dependency;

namespace HostExample
{
    internal static unsafe class Program
    {
        private static int Main(string[] args)
        {
            // 1. The host's start: 008's InitializeDependencies (007's common registrations, then the editor's, into one container).
            Module1.InitializeDependencies();

            // 2. The host's own controllers, which the .NET classes call back.
            var host = new HostControllers();
            DependencyContainer.RegisterInstance<IOutputController>(host);
            DependencyContainer.RegisterInstance<IImportController>(host);
            DependencyContainer.RegisterInstance<IBuiltInOutputHandler>(host);
            DependencyContainer.RegisterInstance<SnagitCommonDotNet.ProgramOutput.IProgramOutputManagerController>(host);
            DependencyContainer.RegisterInstance<SnagitCommonDotNet.FeatureSwitch.IFeatureSwitchController>(host);
            DependencyContainer.RegisterInstance<SnagitCommonDotNet.About.IAboutDialogController>(host);
            DependencyContainer.RegisterInstance<SnagitCommonDotNet.Utilities.IAppUtilsController>(host);
            DependencyContainer.RegisterInstance<SnagitCommonDotNet.Utilities.IRedirect>(host);
            DependencyContainer.RegisterInstance<SnagitCommonDotNet.Trackerbird.ITrackerbirdController>(host);
            HostControllerProxy.RegisterAll(DependencyContainer, typeof(EditorDotNet.EditorDependencyInjection).Assembly);

            // 3. Resolve each interface the host calls: every *Interop of the hosted parts, and the others 008 holds for it.
            Console.WriteLine("Resolving the interfaces the host calls:");
            int resolved = 0, total = 0;
            foreach (Type contract in HostCalledInterfaces())
            {
                total++;
                try
                {
                    object instance = DependencyContainer.Resolve(contract);
                    resolved++;
                    Console.WriteLine($"  {contract.FullName} -> {instance?.GetType().FullName ?? "null"}");
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"  {contract.FullName} -> not resolved: {Reason(ex, contract)}");
                }
            }
            Console.WriteLine($"{resolved} of {total} resolved.");

            // 4. The jobs on the files given: hold the installer in a native auto_gcroot slot and call it through 008.
            var installerSlot = (msclr.OutputInstallerAutoHandle*)Marshal.AllocHGlobal(sizeof(msclr.OutputInstallerAutoHandle));
            installerSlot->Handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
            int failures = 0;
            try
            {
                foreach (string file in args)
                {
                    failures += RunJob(file, installerSlot, host) ? 0 : 1;
                }
            }
            finally
            {
                GCHandle.FromIntPtr(installerSlot->Handle).Free();
                Marshal.FreeHGlobal((IntPtr)installerSlot);
            }
            return failures == 0 ? 0 : 1;
        }

        private static IEnumerable<Type> HostCalledInterfaces()
        {
            var others = new[]
            {
                typeof(SnagitCommonDotNet.About.IAboutDialog), typeof(SnagitCommonDotNet.Registry.IRegistryConfig),
                typeof(SnagitCommonDotNet.FeatureSwitch.IFeatureSwitch), typeof(IOutputIdProvider),
                typeof(SnagitCommonDotNet.Utilities.IWindowUtil), typeof(SnagitCommonDotNet.Utilities.IDotNetAppUtils)
            };
            var hosted = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetName().Name == "SnagitCommonDotNet" || a.GetName().Name == "EditorDotNet")
                .SelectMany(LoadableTypes)
                .Where(t => t.IsPublic && t.IsInterface && t.Name.EndsWith("Interop", StringComparison.Ordinal));
            return hosted.Concat(others).Distinct().OrderBy(t => t.FullName);
        }

        // Without WPF some types of a part cannot load; the interfaces can.
        internal static IEnumerable<Type> LoadableTypes(System.Reflection.Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
        }

        private static bool RunJob(string file, msclr.OutputInstallerAutoHandle* installerSlot, HostControllers host)
        {
            Console.WriteLine($"{file}:");
            if (!File.Exists(file))
            {
                Console.WriteLine("  no such file");
                return false;
            }
            if (Path.GetExtension(file) != ".tscplugin")
            {
                Console.WriteLine("  no job without WPF for this kind of file");
                return true;
            }
            try
            {
                var installer = DependencyContainer.Resolve<IOutputInstaller>();
                Module1.ResetHandle(installerSlot, installer);
                using (var done = new ManualResetEventSlim())
                {
                    installer.InstallationComplete += (s, e) => done.Set();
                    Module1.GetHandleTarget((OutputInstallerHandleData*)installerSlot).InstallOutput(Path.GetFullPath(file), false);
                    if (!done.Wait(TimeSpan.FromSeconds(60)))
                    {
                        Console.WriteLine("  install did not finish in 60 s");
                        return false;
                    }
                }
                if (host.InstalledOutputs.Count == 0)
                {
                    Console.WriteLine("  not installed (not a valid output package, or it could not be moved into place)");
                    return false;
                }
                Console.WriteLine("  installed: " + string.Join(", ", host.InstalledOutputs));
                host.InstalledOutputs.Clear();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("  install failed: " + Reason(ex, typeof(IOutputInstaller)));
                return false;
            }
        }

        private static string Reason(Exception ex, Type contract)
        {
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                var missing = System.Text.RegularExpressions.Regex.Match(e.Message, @"No public constructor is available for type ([^\s]+?)\.(\s|$)");
                if (missing.Success)
                {
                    return missing.Groups[1].Value == contract.FullName
                        ? "not registered"
                        : $"needs {missing.Groups[1].Value}, which is not registered";
                }
            }
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            bool wpf = ex.Message.Contains("PresentationCore") || ex.Message.Contains("PresentationFramework") ||
                       ex is TypeLoadException || ex is MissingMethodException;
            return ex.Message + (wpf && Type.GetType("Mono.Runtime") != null ? " (needs WPF, which Mono lacks)" : "");
        }
    }
}
