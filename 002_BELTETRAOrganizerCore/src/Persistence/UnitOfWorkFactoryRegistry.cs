namespace BELTETRA.Organizer.Core.Persistence
{
    using BELTETRA.Organizer.Core.InversionOfControl;
    using BELTETRA.Core;
    
    /// <summary>
    ///		Holds the registration for a given unit of <see cref="IUnitOfWork"/>
    /// </summary>
    public class UnitOfWorkFactoryRegistry : IServiceRegistry
    {
        private IUnitOfWorkFactory unitOfWorkFactory;
        private string context;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitOfWorkFactoryRegistry"/> class.
        /// </summary>
        /// <param name="unitOfWorkFactory">The unit of work factory.</param>
        public UnitOfWorkFactoryRegistry(IUnitOfWorkFactory unitOfWorkFactory) : this(unitOfWorkFactory, string.Empty) { }   

        /// <summary>
        /// Initializes a new instance of the <see cref="UnitOfWorkFactoryRegistry"/> class.
        /// </summary>
        /// <param name="unitOfWorkFactory">The unit of work factory.</param>
        /// <param name="context">The context.</param>
        public UnitOfWorkFactoryRegistry(IUnitOfWorkFactory unitOfWorkFactory, string context)
        {
            // Rejecting a null factory here means Configure never registers a null instance.
            Check.Require.IsNotNull(unitOfWorkFactory, "unitOfWorkFactory");
            this.unitOfWorkFactory = unitOfWorkFactory;
            this.context = context;
        }
        
        /// <summary>
        /// Configures the specified container.
        /// </summary>
        /// <param name="container">The container.</param>
        public void Configure(IIocContainer container)
        {
            // A null or empty context takes the unnamed registration, which is what the
            // one-argument constructor produces. Any other value becomes the registration name, so
            // factories for several contexts can sit in one container side by side.
            if (string.IsNullOrEmpty(context))
            {
                container.RegisterInstance(unitOfWorkFactory);
            }
            else
            {
                container.RegisterInstance(context, unitOfWorkFactory);
            }
        }
    }
}
