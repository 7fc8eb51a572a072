/*
 * Dependency-injection container: types and instances are registered, optionally by name or as
 * transient, and then resolved by type or name. It can be disposed and can create child
 * containers. Its With overloads return an IParamOverrideFactory, which carries parameter override
 * values into a later Resolve call.
 */
using System;

namespace BELTETRA.Organizer.Core.InversionOfControl
{
    public interface IIocContainer : IDisposable
    {
        T Resolve<T>();
        T Resolve<T>(string name);
        Type ResolveType<T>();
        Type ResolveType(Type t);
        void RegisterType<TInterface, TType>() where TType : TInterface;
        void RegisterTransientType<TInterface, TType>() where TType : TInterface;
        void RegisterType(Type from, Type to);
        void RegisterTransientType(Type from, Type to);
        void RegisterInstance<T>(T instance);
        void RegisterInstance<T>(string name, T instance);
        bool IsRegistered<T>();
        bool IsRegistered<T>(string name);
        bool IsRegistered(Type t);
        IIocContainer CreateChildContainer();
        IParamOverrideFactory With<TParameter>(TParameter value);
        IParamOverrideFactory With<TParameter>(string name, TParameter value);
        IParamOverrideFactory With(params ParameterOverride[] overrides);
    }
}
