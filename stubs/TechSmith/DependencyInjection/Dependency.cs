// Stand-in for the maker's TechSmith.DependencyInjection (≡ ObsaDex.DependencyInjection): the one shared
// container of the program and the container interface that 007's SnagitDependencyContainerAdapter implements.
using System;
using System.Collections.Generic;

namespace TechSmith.DependencyInjection
{
    /// <summary>Holds the program's one container; 007's DependencyInjection.Initialize sets it.</summary>
    public static class Dependency
    {
        public static IDependencyContainer DependencyContainer { get; set; }
    }

    public interface IDependencyContainer
    {
        void RegisterInstance<T>(T instance);
        void RegisterInstance<T>(T instance, string name);
        void RegisterType<TFrom, TTo>(params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom;
        void RegisterType<TFrom, TTo>(string name, params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom;
        void RegisterType<TFrom, TTo>(UnityLifetimeManagerAdapter lifetimeManager, params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom;
        void RegisterType<TFrom, TTo>(string name, UnityLifetimeManagerAdapter lifetimeManager, params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom;
        T Resolve<T>();
        object Resolve(Type t);
        T Resolve<T>(string name);
        object Resolve(Type t, string name);
        IEnumerable<object> ResolveAll(Type t);
    }

    /// <summary>Wraps a container-specific injection member (no implicit conversions, so that the
    /// container's own overloads stay distinct).</summary>
    public class UnityInjectionMemberAdapter
    {
        public UnityInjectionMemberAdapter(object injectionMember) => InjectionMember = injectionMember;

        public object InjectionMember { get; }
    }

    /// <summary>Wraps a container-specific lifetime manager (no implicit conversions).</summary>
    public class UnityLifetimeManagerAdapter
    {
        public UnityLifetimeManagerAdapter(object lifetimeManager) => LifetimeManager = lifetimeManager;

        public object LifetimeManager { get; }
    }
}
