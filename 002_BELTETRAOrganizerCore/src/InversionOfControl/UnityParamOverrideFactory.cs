/*
 * Collects constructor arguments for a single resolve and passes them to Unity as named parameter
 * overrides. An argument given without a name gets one at Resolve time. The name comes from
 * searching the public constructors of the type T is mapped to, or of T itself when T is
 * unregistered, for a parameter that fits the value's runtime type. The With methods return the
 * same instance, so calls can be chained before Resolve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BELTETRA.Core;
using Unity;

namespace BELTETRA.Organizer.Core.InversionOfControl
{
	public class UnityParamOverrideFactory : IParamOverrideFactory
	{
		private UnityIocContainer container;
		private IList<ParameterOverride> overrides;

		public UnityParamOverrideFactory(UnityIocContainer container)
		{
			this.container = container;
			overrides = new List<ParameterOverride> ();
		}

		public T Resolve<T> ()
		{
			// ToList copies the list but not the override objects, so names filled in here stay
			// set for later Resolve calls on this factory.
			var unityOverrides = PrepareOverrides<T> (overrides.ToList ()).ToArray ();

			return container.UnityContainer.Resolve<T> (unityOverrides);
		}

		public IParamOverrideFactory With<TParameter> (TParameter value)
		{
			overrides.Add (new ParameterOverride (string.Empty, value));

			return this;
		}

		public IParamOverrideFactory With<TParameter> (string name, TParameter value)
		{
			overrides.Add (new ParameterOverride (name, value));

			return this;
		}

		public IParamOverrideFactory With (params ParameterOverride[] parameterOverrides)
		{
			foreach (ParameterOverride parameterOverride in parameterOverrides)
			{
				overrides.Add (parameterOverride);
			}

			return this;
		}

		/// <summary>
		/// A parameter whose type equals the value's type is preferred over any parameter accepted
		/// by IsOfType, whatever their order in the constructor.
		/// </summary>
		private ParameterInfo FindParameter (ConstructorInfo constructor, Type valueType)
		{
			var exactParameter = constructor.GetParameters ().Where (p => p.ParameterType.Equals (valueType)).FirstOrDefault ();
			if (exactParameter != null) return exactParameter;

			return constructor.GetParameters ().Where (p => p.ParameterType.IsOfType (valueType)).FirstOrDefault ();
		}

		private IList<Unity.Resolution.ParameterOverride> PrepareOverrides<T>(IList<ParameterOverride> overrides)
		{
			// make sure to resolve parameters before doing any resolving or calls to "GetConstructors" will fail
			foreach (var parameterOverride in overrides.Where (o => string.IsNullOrEmpty (o.Parameter)))
			{
				FindParameterName<T> (parameterOverride);
			}

			return overrides.Select (o => new Unity.Resolution.ParameterOverride (o.Parameter, o.Value)).ToList ();
		}

		private void FindParameterName<T>(ParameterOverride paramOverride)
		{
			string paramName = null;

			// A registered type is searched through its mapped implementation, because an
			// interface has no constructors to inspect.
			Type searchType;
			if (container.IsRegistered<T> ())
			{
				searchType = container.ResolveType<T> ();
			}
			else
			{
				searchType = typeof (T);
				Check.Require.IsTrue (searchType.IsClass && ! searchType.IsAbstract, "Type must be a concrete class.");
			}

			// Constructors are tried in the order reflection returns them, and the first one with
			// a fitting parameter decides the name.
			var cons = searchType.GetConstructors ();
			foreach (var con in cons)
			{
				var param = FindParameter (con, paramOverride.Value.GetType ());
				if (param != null)
				{
					paramName = param.Name;
					break;
				}
			}

			if (string.IsNullOrEmpty (paramName))
			{
				// An unnamed value that fits no parameter in any constructor stops the resolve
				// with an IocException.
				throw new IocException (string.Format ("Could not find a matching constructor parameter for type: {0} (Value: {1})", searchType.FullName, paramOverride.Value.ToString ()));
			}

			// Writes the name back into the caller's override object, so later calls skip the
			// search for this override.
			paramOverride.Parameter = paramName;
		}
	}
}
