// Stand-in for the rest of the native host's controllers and services (the C++ host is not in this repository): for each
// interface a hosted part marks [GenerateInteropController] (the host implements it), and each service it takes from the host, a proxy that logs the call and returns the
// default value, as a host with nothing to do for that call would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using TechSmith.DependencyInjection;

namespace HostExample
{
    internal sealed class HostControllerProxy : RealProxy
    {
        private readonly Type _contract;

        private HostControllerProxy(Type contract) : base(contract) => _contract = contract;

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            var method = (MethodInfo)call.MethodBase;
            Console.WriteLine($"  host: {_contract.Name}.{method.Name}");
            object result = method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        /// <summary>Registers a proxy for each host controller interface of the assembly.</summary>
        public static void RegisterAll(IDependencyContainer container, Assembly assembly) =>
            Register(container, Program.LoadableTypes(assembly).Where(IsHostController));

        /// <summary>Registers a proxy for each of the host's interfaces given.</summary>
        public static void Register(IDependencyContainer container, IEnumerable<Type> contracts)
        {
            MethodInfo register = typeof(IDependencyContainer).GetMethods()
                .Single(m => m.Name == nameof(IDependencyContainer.RegisterInstance) && m.GetParameters().Length == 1);
            foreach (Type contract in contracts)
            {
                register.MakeGenericMethod(contract).Invoke(container, new[] { new HostControllerProxy(contract).GetTransparentProxy() });
            }
        }

        private static bool IsHostController(Type type) =>
            type.IsInterface && type.GetCustomAttributesData().Any(a => a.AttributeType.Name == "GenerateInteropControllerAttribute"
                || (a.AttributeType.Name == "GenerateInteropAttribute" && a.ConstructorArguments.Count > 0
                    && a.ConstructorArguments[0].Value is int wrappers && wrappers == 0 /* GenerateWrappers.Controller */));
    }
}
