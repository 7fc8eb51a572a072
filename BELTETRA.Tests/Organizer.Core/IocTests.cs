/*
 * Tests the Unity-backed container wrapper and the static Ioc levels. RegisterType yields one
 * shared instance per container, while RegisterTransientType builds a new object on each resolve.
 * Child containers see their parent's registrations, but named instances added to a child stay
 * local to it. With supplies constructor values for a single Resolve. Ioc.Instance stacks levels,
 * so registrations made after CreateLevel disappear with DisposeLevel.
 */
using System.Data;
using BELTETRA.Core;
using BELTETRA.Organizer.Core.InversionOfControl;
using BELTETRA.Organizer.Core.Persistence;
using Unity;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class IocTests
    {
        public interface IService { }
        public class Service : IService { }

        public class Greeter
        {
            public Greeter(IService service, string greeting) { Service = service; Greeting = greeting; }
            public IService Service { get; }
            public string Greeting { get; }
        }

        public class UowFactory : IUnitOfWorkFactory
        {
            public IDbConnection GetConnection() { return null; }
            public IUnitOfWork CreateUnitOfWork() { return null; }
            public void ConfigureContainer(IIocContainer container) { }
            public void Dispose() { }
        }

        [Fact]
        public void RegistersResolvesOverridesAndConfiguresLevels()
        {
            IIocContainer container = new UnityIocContainer(new UnityContainer());
            container.RegisterType<IService, Service>();
            Assert.Same(container.Resolve<IService>(), container.Resolve<IService>());
            Assert.Equal(typeof(Service), container.ResolveType<IService>());
            container.RegisterTransientType<Greeter, Greeter>();

            IIocContainer child = container.CreateChildContainer();
            child.RegisterInstance("other", (IService)new Service());
            Assert.Same(container.Resolve<IService>(), child.Resolve<IService>());
            Assert.NotSame(child.Resolve<IService>(), child.Resolve<IService>("other"));
            Assert.False(container.IsRegistered<IService>("other"));

            // Unnamed values find their parameter by type, named ones by name; each resolve is fresh.
            Greeter greeter = child.With("hello").Resolve<Greeter>();
            Assert.Equal("hello", greeter.Greeting);
            Assert.Same(container.Resolve<IService>(), greeter.Service);
            var other = new Service();
            greeter = child.With("greeting", "hi").With<IService>(other).Resolve<Greeter>();
            Assert.Equal("hi", greeter.Greeting);
            Assert.Same(other, greeter.Service);
            Assert.NotSame(greeter, child.With("hi").Resolve<Greeter>());
            // An int matches neither constructor parameter of Greeter, so the resolve fails with
            // IocException.
            Assert.Throws<IocException>(() => child.With(42).Resolve<Greeter>());
            // Resolving an IService that was never registered while an override is supplied fails
            // a precondition rather than raising IocException.
            Assert.Throws<PreConditionException>(() => new UnityIocContainer(new UnityContainer()).With("x").Resolve<IService>());

            Ioc.Instance.CreateLevel();
            // The count is read after CreateLevel so the final check can confirm that DisposeLevel
            // removed exactly this level.
            int levels = Ioc.Instance.LevelCount;
            try
            {
                var factory = new UowFactory();
                Ioc.Instance.Configure(new UnitOfWorkFactoryRegistry(factory));
                // The second registry names its factory Backup, so the unnamed registration still
                // resolves to the first factory.
                Ioc.Instance.Configure(new UnitOfWorkFactoryRegistry(new UowFactory(), "Backup"));
                Assert.Same(factory, Ioc.Resolve<IUnitOfWorkFactory>());
                Assert.NotSame(factory, Ioc.Container.Resolve<IUnitOfWorkFactory>("Backup"));
                Ioc.Container.RegisterType<IService, Service>();
                Assert.Equal("hey", Ioc.With("hey").Resolve<Greeter>().Greeting);
            }
            finally
            {
                // Disposing in finally keeps this test's registrations out of the shared Ioc
                // singleton even when an assertion fails.
                Ioc.Instance.DisposeLevel();
            }
            Assert.Equal(levels - 1, Ioc.Instance.LevelCount);
            // The factory registration lived only in the level that was just disposed.
            Assert.False(Ioc.Container.IsRegistered<IUnitOfWorkFactory>());
            Assert.Throws<PreConditionException>(() => new UnitOfWorkFactoryRegistry(null));
        }
    }
}
