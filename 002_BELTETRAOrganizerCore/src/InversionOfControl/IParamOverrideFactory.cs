
/*
 * Fluent resolve step: each With adds parameter overrides and returns a factory, and Resolve<T>
 * ends the chain.
 */
namespace BELTETRA.Organizer.Core.InversionOfControl
{
    public interface IParamOverrideFactory
    {
        T Resolve<T>();
        IParamOverrideFactory With(params ParameterOverride[] parameterOverrides);
        IParamOverrideFactory With<TParameter>(TParameter value);
        IParamOverrideFactory With<TParameter>(string name, TParameter value);
    }
}
