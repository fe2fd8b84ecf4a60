using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using EditorDotNet;
using SnagitCommonDotNet.Utilities;
using TechSmith.DependencyInjection;
using Unity;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>The editor tests share the program's one container: they run in 007's "Container" collection, alone.</summary>
    public static class EditorContainerCollection
    {
        /// <summary>
        /// Every test class that replaces Dependency.DependencyContainer must carry this
        /// collection, because xunit runs different collections in parallel.
        /// </summary>
        public const string Name = "Container";
    }

    /// <summary>A host-side interface (a *Controller) faked: records the calls and answers through a function.</summary>
    public sealed class HostFake : RealProxy
    {
        private readonly Func<MethodInfo, object[], object> _answer;

        /// <summary>
        /// When answer is null, every call returns null or the default of its return type.
        /// </summary>
        public HostFake(Type type, Func<MethodInfo, object[], object> answer = null) : base(type) => _answer = answer;

        public List<(string Method, object[] Args)> Calls { get; } = new List<(string, object[])>();

        /// <summary>
        /// The proxy comes back typed as T. The fake itself comes out through the out parameter, so
        /// a test can read its Calls.
        /// </summary>
        public static T Of<T>(out HostFake fake, Func<MethodInfo, object[], object> answer = null)
        {
            fake = new HostFake(typeof(T), answer);
            return (T)fake.GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            // The call is recorded before answering, including calls the answer function does not
            // handle.
            Calls.Add((method.Name, call.Args));
            var result = _answer?.Invoke(method, call.Args);
            // A null answer for a value-type return is replaced by the type's default: false, 0,
            // or the enum's zero value.
            if (result == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
            {
                result = Activator.CreateInstance(method.ReturnType);
            }

            // No out arguments are given back (null, count 0).
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        /// <summary>The host's enum/string mappers (CrossPlat…StringFromDotNetInterop, …EnumFromString) by enum name.</summary>
        public static object EnumsByName(MethodInfo method, object[] args)
        {
            if (method.ReturnType == typeof(string) && args.Length == 1 && args[0] is Enum value)
            {
                return value.ToString();
            }

            if (method.ReturnType.IsEnum && args.Length == 1 && args[0] is string text)
            {
                // An undefined name gives null, which Invoke turns into the enum's default.
                return Enum.IsDefined(method.ReturnType, text) ? Enum.Parse(method.ReturnType, text) : null;
            }

            return null;
        }
    }

    internal static class EditorTestHost
    {
        /// <summary>The calls to the logger of the container made by the last <see cref="Start"/>.</summary>
        public static HostFake Log { get; private set; }

        /// <summary>007's and the editor's registrations in a new container, with every host controller faked.</summary>
        public static SnagitDependencyContainerAdapter Start(Func<MethodInfo, object[], object> answer = null)
        {
            var container = new SnagitDependencyContainerAdapter();
            // Each Start replaces the program-wide container, which is why these tests share one
            // collection.
            Dependency.DependencyContainer = container;
            DependencyInjection.RegisterCommon(container);
            EditorDependencyInjection.RegisterEditor(container);

            // 007's logger shows its errors in a WPF window; here the log is kept by a fake.
            container.RegisterInstance(HostFake.Of<SnagitCommonDotNet.Logging.ICommonMessageLogger>(out var logger));
            // Log keeps only the fake from the latest Start.
            Log = logger;

            // The editor's host controllers (007's types are not scanned: loading its WPF types here would change the
            // errors its own tests expect).
            var controllers = LoadableTypes(typeof(EditorDependencyInjection).Assembly)
                .Where(t => t.IsInterface && t.Name.EndsWith("Controller") && !container.UnityContainer.IsRegistered(t));
            foreach (var controller in controllers)
            {
                // A given answer replaces EnumsByName entirely; a caller that wants both has to
                // call EnumsByName itself.
                container.UnityContainer.RegisterInstance(controller, new HostFake(controller, answer ?? HostFake.EnumsByName).GetTransparentProxy());
            }

            // 007's host controllers that the editor's classes take (feature switches, outputs, program outputs).
            foreach (var controller in new[] { typeof(SnagitCommonDotNet.FeatureSwitch.IFeatureSwitchController), typeof(SnagitCommonDotNet.Outputs.IOutputController), typeof(SnagitCommonDotNet.ProgramOutput.IProgramOutputManagerController), typeof(SnagitCommonDotNet.Utilities.IAppUtilsController) })
            {
                // These are registered unconditionally, over any registration that RegisterCommon
                // made.
                container.UnityContainer.RegisterInstance(controller, new HostFake(controller, answer ?? HostFake.EnumsByName).GetTransparentProxy());
            }

            // The host's services from 007 that the editor's classes take (tool themes, favourites): faked too.
            foreach (var service in new[] { typeof(SnagitCommonDotNet.Trackerbird.ITrackerbirdController), typeof(SnagitCommonDotNet.Utilities.IRedirect) })
            {
                // A registration that already exists is kept.
                if (!container.UnityContainer.IsRegistered(service))
                {
                    container.UnityContainer.RegisterInstance(service, new HostFake(service, answer ?? HostFake.EnumsByName).GetTransparentProxy());
                }
            }

            // The host's services the menu and the top panel take (OCR, licensing, account, the host's library converter).
            foreach (var service in new[] { typeof(SnagitCommonDotNet.OCR.IOcr), typeof(SnagitCommonDotNet.OfflineActivation.IOfflineActivation), typeof(SnagitCommonDotNet.OfflineActivation.IRegistrationManager), typeof(SnagitCommonDotNet.IdentityIntegration.IIdentityService), typeof(Identity.Product.UI.Interfaces.IUserAction), typeof(EditorDotNet.TopPanel.LibraryConversion.ILibraryConverterInterop) })
            {
                // These are registered unconditionally.
                container.UnityContainer.RegisterInstance(service, new HostFake(service, answer ?? HostFake.EnumsByName).GetTransparentProxy());
            }

            return container;
        }

        public static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // When some types fail to load, the ones that loaded are kept; null entries stand
                // for the types that failed.
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>True when resolving failed only because the WPF assemblies are absent (Mono).</summary>
        public static bool NeedsWpf(Exception e)
        {
            // It walks the inner exceptions, so a WPF load failure wrapped in the container's
            // resolution error still counts.
            for (; e != null; e = e.InnerException)
            {
                if (e is TypeLoadException || e.Message.Contains("PresentationCore") || e.Message.Contains("PresentationFramework"))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
