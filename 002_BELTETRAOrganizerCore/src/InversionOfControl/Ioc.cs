namespace BELTETRA.Organizer.Core.InversionOfControl
{
    using System.Collections.Generic;
    using Unity;

    /// <summary>
    /// Wrapper class for service location and registration.
    /// </summary>
    public class Ioc
    {
        #region member vars

        private Stack<UnityIocContainer> containerStack;

        // container instance
        private static Ioc instance;

        #endregion

        #region ctors

        /// <summary>
        /// constructor..
        /// using a protected ctor prevents unrelated classes from creating instances of the class.
        /// </summary>
        protected Ioc()
        {
            Reset();
        }

        #endregion

        #region registration and resolution functions

        /// <summary>
        /// Configure the container with the provided service registry.
        /// </summary>
        /// <param name="registry">The service registry used to configure the container.</param>
        public void Configure(IServiceRegistry registry)
        {
            // Registrations go into the innermost level only, so ones made after CreateLevel are
            // gone once that level is disposed.
            registry.Configure(CurrentContainer);
        }

        /// <summary>
        /// Resets the ioc - clears down the container stack and re-creates an empty root container.
        /// </summary>
        public void Reset()
        {
            // The stack always starts with exactly one root container, so LevelCount is 1 after
            // Reset and 3 after two CreateLevel calls. Existing levels are disposed first.
            while (containerStack != null && containerStack.Count > 0)
                containerStack.Pop().Dispose();
            containerStack = new Stack<UnityIocContainer>();
            containerStack.Push(new UnityIocContainer(new UnityContainer()));
        }

        /// <summary>
        /// Creates the level.
        /// </summary>
        public void CreateLevel()
        {
            // The child must come back as a UnityIocContainer, or this cast throws
            // InvalidCastException and no level is added. Each CreateLevel should be paired with
            // one DisposeLevel.
            containerStack.Push((UnityIocContainer)CurrentContainer.CreateChildContainer());
        }

        /// <summary>
        /// Disposes the level.
        /// </summary>
        public void DisposeLevel()
        {
            // The root counts as a level, so popping it leaves the stack empty and every later
            // CurrentContainer access throws InvalidOperationException until Reset is called. An
            // empty stack makes this Pop throw.
            UnityIocContainer poppedContainer = containerStack.Pop();
            poppedContainer.Dispose();
        }

        /// <summary>
        /// Gets the current level count - this tells how many levels deep the container is.
        /// </summary>
        public int LevelCount { get { return containerStack.Count; } }

        /// <summary>
        /// Gets the current container.
        /// </summary>
        public IIocContainer CurrentContainer { get { return containerStack.Peek(); } }

        #endregion

        #region public static fuctions

        /// <summary>
        /// Gets the container instance.
        /// </summary>
        /// <value>The instance.</value>
        public static Ioc Instance
        {
            get
            {
                // Created lazily on first access; the constructor's Reset supplies the root
                // container.
                if (instance == null)
                {
                    instance = new Ioc();
                }
                return instance;
            }
        }

        /// <summary>
        /// Gets the IOC container.
        /// </summary>
        /// <value>The container.</value>
        public static IIocContainer Container { get { return Instance.CurrentContainer; } }

        /// <summary>
        /// Resolves an instance of the requested type from the container.
        /// </summary>
        /// <typeparam name="T">The type of object requested.</typeparam>
        /// <returns>The requested object.</returns>
        public static T Resolve<T>()
        {
            // Resolves against whichever level is innermost at call time, not when the caller was
            // set up.
            return Container.Resolve<T>();
        }

        /// <summary>
        /// Creates a factory that resolves from the container with the given parameter overridden.
        /// </summary>
        /// <typeparam name="TParameter">The type of parameter to override.</typeparam>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// The parameter override factory.
        /// </returns>
        public static IParamOverrideFactory With<TParameter>(TParameter parameter)
        {
            return Container.With(parameter);
        }

        /// <summary>
        /// Creates a factory that resolves from the container with the named parameter overridden.
        /// </summary>
        /// <typeparam name="TParameter">The type of parameter to override.</typeparam>
        /// <param name="name">The name.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns>
        /// The parameter override factory.
        /// </returns>
        public static IParamOverrideFactory With<TParameter>(string name, TParameter parameter)
        {
            return Container.With(name, parameter);
        }

        /// <summary>
        /// Creates a factory that resolves from the container with the given parameters overridden.
        /// </summary>
        /// <param name="parameterOverrides">The parameter overrides.</param>
        /// <returns>
        /// The parameter override factory.
        /// </returns>
        public static IParamOverrideFactory With(params ParameterOverride[] parameterOverrides)
        {
            return Container.With(parameterOverrides);
        }

        #endregion
    }
}
