// Example of the native host's part (the C++ host is not in this repository): start the .NET side through 008 as the
// host does (then the editor's registration), register the host's controllers and services, resolve each *Interop the host calls, create what the
// native capture and recorder create directly (006's region selection, 005's windows), and run the jobs that need no WPF on the files given on the
// command line (.tscplugin: install the output package). Results are printed plainly.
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
        // The services the .NET side takes from the host besides its controllers; a proxy answers each (unregistered, refused).
        private static readonly Type[] HostServices =
        {
            typeof(SnagitCommonDotNet.Utilities.IIPCNotifyController), typeof(SnagitCommonDotNet.OCR.IOcr),
            typeof(SnagitCommonDotNet.OfflineActivation.IOfflineActivation), typeof(SnagitCommonDotNet.OfflineActivation.IRegistrationManager),
            typeof(SnagitCommonDotNet.IdentityIntegration.IIdentityService), typeof(Identity.Product.UI.Interfaces.IUserAction),
            typeof(EditorDotNet.TopPanel.LibraryConversion.ILibraryConverterInterop)
        };

        [STAThread]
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
            HostControllerProxy.Register(DependencyContainer, HostServices);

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

            // 4. The native capture and recorder create their .NET classes directly, not through 008 or the container.
            Console.WriteLine("Created by the native capture and recorder:");
            int failures = 0;
            failures += Create("006 region selection", () => { new Selection.RegionSelectionProvider().StartSelection(); return "selection started"; });
            failures += Create("005 recorder HUD", () =>
            {
                new RecorderUI.HudWindowWrapper().Show(new WPFCommonControls.ViewModels.RectangleViewModel(new System.Windows.Rect(0, 0, 640, 480)));
                return "shown";
            });
            failures += Create("005 recording window", () => { new RecorderUI.RecordingWindowWrapper().Show(); return "shown"; });

            // 5. The jobs on the files given: hold the installer in a native auto_gcroot slot and call it through 008.
            var installerSlot = (msclr.OutputInstallerAutoHandle*)Marshal.AllocHGlobal(sizeof(msclr.OutputInstallerAutoHandle));
            installerSlot->Handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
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
                .Where(t => t.IsPublic && t.IsInterface && t.Name.EndsWith("Interop", StringComparison.Ordinal)).ToList();
            // A base interface (IPanelInterop, IPaintPropertiesInterop) is called through the interfaces that derive from it.
            var bases = hosted.SelectMany(t => t.GetInterfaces());
            return hosted.Except(bases).Except(HostServices).Concat(others).Distinct().OrderBy(t => t.FullName);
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

        // Creates and starts one of the classes the native side creates itself; 1 when it fails for another reason than what this machine lacks.
        private static int Create(string what, Func<string> create)
        {
            try
            {
                Console.WriteLine($"  {what}: {create()}");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"  {what}: failed: {Reason(ex, null)}");
                return MissingHere(ex) != null ? 0 : 1;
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
                var stagedBefore = StagedOutputs();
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
                var staged = StagedOutputs().Except(stagedBefore).Select(x => x.Id).ToList();
                if (host.InstalledOutputs.Count == 0 && staged.Count > 0)
                {
                    Console.WriteLine("  staged for the next start: " + string.Join(", ", staged));
                    return true;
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

        // An output already installed is replaced at the next start: its package waits in PendingInstall\<id> with a marker.
        private static List<(string Id, DateTime Staged)> StagedOutputs()
        {
            string pending = Path.Combine(DependencyContainer.Resolve<SnagitCommonDotNet.Utilities.ISnagitPaths>().OutputInstallDirectory, "PendingInstall");
            return (Directory.Exists(pending) ? Directory.GetDirectories(pending) : new string[0])
                .Select(d => Path.Combine(d, "pending.install")).Where(File.Exists)
                .Select(marker => (Path.GetFileName(Path.GetDirectoryName(marker)), File.GetLastWriteTimeUtc(marker))).ToList();
        }

        private static string Reason(Exception ex, Type contract)
        {
            for (Exception e = ex; e != null; e = e.InnerException)
            {
                var missing = System.Text.RegularExpressions.Regex.Match(e.Message, @"No public constructor is available for type ([^\s]+?)\.(\s|$)");
                if (missing.Success)
                {
                    return missing.Groups[1].Value == contract?.FullName
                        ? "not registered"
                        : $"needs {missing.Groups[1].Value}, which is not registered";
                }
            }
            string lacking = MissingHere(ex);
            return ex.GetBaseException().Message + (lacking != null ? $" (needs {lacking})" : "");
        }

        // What this machine lacks for the call: WPF (Mono has none) or the Windows API; null for any other failure.
        private static string MissingHere(Exception ex)
        {
            ex = ex.GetBaseException();
            if (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                return Environment.OSVersion.Platform == PlatformID.Win32NT ? null : "the Windows API, which this system lacks";
            }
            return Type.GetType("Mono.Runtime") != null && (ex.Message.Contains("PresentationCore") || ex.Message.Contains("PresentationFramework") ||
                                                             ex is TypeLoadException || ex is MissingMethodException)
                ? "WPF, which Mono lacks" : null;
        }
    }
}
