/*
 * Wraps a Unity container behind the IDependencyContainer interface. The adapter's own methods
 * pass resolves straight to Unity and accept only plain or named registrations. The extension
 * class adds lifetime-aware registration by reaching through to the wrapped UnityContainer. The
 * extensions work only when the container is this adapter; any other implementation makes them
 * return null and register nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using TechSmith.DependencyInjection;
using Unity.Lifetime;
using Unity.Registration;
using Unity.Resolution;
using Unity.Injection;
using UnityContainerExtensions = Unity.UnityContainerExtensions;

namespace SnagitCommonDotNet.Utilities
{
	public static class DependencyContainerExtensions
	{
		public static UnityContainer UnityContainer(this IDependencyContainer container)
		{
			if (container is SnagitDependencyContainerAdapter unityContainer)
			{
				return unityContainer.UnityContainer;
			}
			return null;
		}

		/// <summary>
		/// The LifetimeManager is cast to ITypeLifetimeManager, so a manager that does not
		/// implement it throws InvalidCastException; a null manager passes through as null.
		/// </summary>
		public static IUnityContainer RegisterType<TFrom, TTo>(this IDependencyContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
		{
			if (!(container is SnagitDependencyContainerAdapter unityContainer))
			{
				return null;
			}
			return UnityContainerExtensions.RegisterType<TFrom, TTo>(unityContainer.UnityContainer, (ITypeLifetimeManager)lifetimeManager, injectionMembers);
		}

		/// <summary>
		/// A missing lifetime becomes a TransientLifetimeManager, giving a new instance per
		/// resolve.
		/// </summary>
		public static IUnityContainer RegisterType<T>(this IDependencyContainer container, LifetimeManager lifetimeManager = null, params InjectionMember[] injectionMembers)
		{
			if (lifetimeManager == null)
			{
				lifetimeManager = new TransientLifetimeManager();
			}
			if (!(container is SnagitDependencyContainerAdapter unityContainer))
			{
				return null;
			}
			return UnityContainerExtensions.RegisterType<T>(unityContainer.UnityContainer, (ITypeLifetimeManager)lifetimeManager, injectionMembers);
		}

		/// <summary>
		/// Unlike the generic overload, this one passes a null lifetime on as null and leaves Unity
		/// to apply its default.
		/// </summary>
		public static IUnityContainer RegisterType(this IDependencyContainer container, Type from, Type to, LifetimeManager lifetimeManager = null, params InjectionMember[] injectionMembers)
		{
			if (!(container is SnagitDependencyContainerAdapter unityContainer))
			{
				return null;
			}
			return UnityContainerExtensions.RegisterType(unityContainer.UnityContainer, from, to, (ITypeLifetimeManager)lifetimeManager, injectionMembers);
		}
	}

	public class SnagitDependencyContainerAdapter : IDependencyContainer, IDisposable
	{
		public UnityContainer UnityContainer { get; private set; }

		public SnagitDependencyContainerAdapter()
		{
			UnityContainer = new UnityContainer();
		}
			
		/// <summary>
		/// Dispose(false) does nothing, since the container is released only on the disposing path,
		/// so the finalizer never touches the managed container.
		/// </summary>
		~SnagitDependencyContainerAdapter()
		{
			Dispose(false);
		}

		/// <summary>
		/// Dispose still disposes the container passed in here, so disposing the adapter disposes
		/// that container too.
		/// </summary>
		public SnagitDependencyContainerAdapter(UnityContainer container)
		{
			UnityContainer = container;
		}

		public void RegisterInstance<T>(T instance)
		{
			UnityContainerExtensions.RegisterInstance(UnityContainer, instance);
		}

		public void RegisterInstance<T>(T instance, string name)
		{
			UnityContainerExtensions.RegisterInstance(UnityContainer, typeof (T), name, instance);
		}
		
		/// <summary>
		/// Only an empty injection list is accepted: null or any member throws
		/// NotImplementedException, so callers can register names here but not injection members.
		/// </summary>
		public void RegisterType<TFrom, TTo>(string name, params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
		{
			if (injectionMembers == null || injectionMembers.Any())
			{
				throw new NotImplementedException();
			}
			UnityContainerExtensions.RegisterType<TFrom, TTo>(UnityContainer, name);
		}

		public void RegisterType<TFrom, TTo>(params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
		{
			if (injectionMembers == null || injectionMembers.Any())
			{
				throw new NotImplementedException();
			}
			UnityContainerExtensions.RegisterType<TFrom, TTo>(UnityContainer);
		}

		/// <summary>
		/// Both lifetime-adapter overloads always throw; lifetime registrations go through the
		/// RegisterType extensions above.
		/// </summary>
		public void RegisterType<TFrom, TTo>(UnityLifetimeManagerAdapter lifetimeManager, params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
		{
			throw new NotImplementedException();
		}
		
		public void RegisterType<TFrom, TTo>(string name, UnityLifetimeManagerAdapter lifetimeManager,
			params UnityInjectionMemberAdapter[] injectionMembers) 
			where TTo : TFrom
		{
			throw new System.NotImplementedException();
		}
		
		public T Resolve<T>()
		{
			return UnityContainerExtensions.Resolve<T>(UnityContainer);
		}

		public object Resolve(Type t)
		{
			return UnityContainerExtensions.Resolve(UnityContainer, t);
		}

		public T Resolve<T>(string name)
		{
			return UnityContainerExtensions.Resolve<T>(UnityContainer, name);
		}

		/// <summary>
		/// Casts to IUnityContainer to call its own Resolve(Type, string) directly.
		/// </summary>
		public object Resolve(Type t, string name)
		{
			return ((IUnityContainer)UnityContainer).Resolve(t, name);
		}

		public IEnumerable<object> ResolveAll(Type t)
		{
			return UnityContainerExtensions.ResolveAll(UnityContainer, t);
		}

		/// <summary>
		/// Standard dispose pattern: disposes the container, then suppresses the finalizer since
		/// nothing is left for it to do.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && UnityContainer != null)
			{
				UnityContainer.Dispose();
			}
		}
	}
}
