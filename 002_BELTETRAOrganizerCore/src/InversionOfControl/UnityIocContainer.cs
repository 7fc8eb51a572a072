/*
 * Adapts a Unity container to the IIocContainer interface. The RegisterType and RegisterInstance
 * methods use ContainerControlledLifetimeManager, so the container keeps one instance for each
 * registration. The Transient variants build a new object on every resolve. Each With method
 * starts a new UnityParamOverrideFactory over this container, so constructor arguments can be
 * supplied for a single resolve call.
 */
using System;
using System.Linq;
using BELTETRA.Core;
using Unity;
using Unity.Lifetime;

namespace BELTETRA.Organizer.Core.InversionOfControl
{
	public class UnityIocContainer : IIocContainer, IDisposable
	{
		private IUnityContainer unityContainer;

		public UnityIocContainer (IUnityContainer container)
		{
			// The wrapped container is disposed together with this object, including a container
			// created by CreateChildContainer.
			unityContainer = container;
		}

		public IUnityContainer UnityContainer {
			get {
				return unityContainer;
			}
		}

		public Type ResolveType<T> ()
		{
			return ResolveType (typeof (T));
		}

		public Type ResolveType (Type type)
		{
			// Fails through Check when the type has no registration, so the lookup below finds
			// one.
			Check.Require.IsTrue (IsRegistered (type), "Type must be registered");

			// Takes the first registration whose registered type matches and returns the concrete
			// type it maps to, which is the implementation Unity builds for that type.
			var registration = unityContainer.Registrations.Where (r => r.RegisteredType.Equals (type)).FirstOrDefault ();
			return registration.MappedToType;
		}

		public T Resolve<T> ()
		{
			return unityContainer.Resolve<T> ();
		}

		public T Resolve<T> (string name)
		{
			return unityContainer.Resolve<T> (name);
		}

		public void RegisterType<TInterface, TType> ()
			where TType:TInterface
		{
			unityContainer.RegisterType<TInterface, TType> (new ContainerControlledLifetimeManager ());
		}

		public void RegisterTransientType<TInterface, TType> ()
			where TType:TInterface
		{
			unityContainer.RegisterType<TInterface, TType> ();
		}

		public void RegisterType (Type from, Type to)
		{
			unityContainer.RegisterType (from, to, new ContainerControlledLifetimeManager ());
		}

		public void RegisterTransientType (Type from, Type to)
		{
			unityContainer.RegisterType (from, to);
		}

		public void RegisterInstance<T> (T instance)
		{
			unityContainer.RegisterInstance (instance, new ContainerControlledLifetimeManager ());
		}

		public void RegisterInstance<T> (string name, T instance)
		{
			unityContainer.RegisterInstance (name, instance, new ContainerControlledLifetimeManager ());
		}

		public bool IsRegistered<T> ()
		{
			return unityContainer.IsRegistered<T> ();
		}

		public bool IsRegistered<T> (string name)
		{
			return unityContainer.IsRegistered<T> (name);
		}

		public bool IsRegistered(Type t)
		{
			return unityContainer.IsRegistered (t);
		}

		#region IDisposable implementation

		public void Dispose()
		{
			unityContainer.Dispose ();
		}

		#endregion

		#region IParamOverrideFactory implementation

		public IIocContainer CreateChildContainer ()
		{
			// The child container sees the parent's registrations, while registrations made on the
			// child stay local to the child.
			return new UnityIocContainer (unityContainer.CreateChildContainer ());
		}

		public IParamOverrideFactory With<TParameter> (TParameter value)
		{
			// Each call starts a new factory, so overrides never carry over from one resolve chain
			// to another.
			return new UnityParamOverrideFactory (this).With (value);
		}

		public IParamOverrideFactory With<TParameter> (string name, TParameter value)
		{
			return new UnityParamOverrideFactory (this).With (name, value);
		}

		public IParamOverrideFactory With (params ParameterOverride[] parameterOverrides)
		{
			return new UnityParamOverrideFactory (this).With (parameterOverrides);
		}

		#endregion
	}
}
