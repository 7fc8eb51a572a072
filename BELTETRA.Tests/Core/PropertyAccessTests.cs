using System;
using System.Linq;
using System.Reflection;
using BELTETRA.Core;
using BELTETRA.Core.PropertyAccess;
using Xunit;

namespace BELTETRA.Tests.Core
{
    public interface IAddress
    {
        string Street { get; set; }
    }

    public class Address : IAddress
    {
        [Nullable("none")]
        public string Street { get; set; }

        public int No { get; set; }
    }

    public struct Position
    {
        public Address Address { get; set; }
    }

    public class Person
    {
        public Address Home { get; set; }

        public IAddress Work { get; set; }

        public Position Pos { get; set; }

        public int Id { get; private set; }
    }

    public class PropertyAccessTests
    {
        // LambdaPropertyAccessFactory is internal; its public static methods are reached by name.
        private static object Lambda<TValue>(string method, PropertyPath<Person> path)
        {
            var factory = typeof(PropertyPath).Assembly.GetType("BELTETRA.Core.PropertyAccess.LambdaPropertyAccessFactory");
            var m = factory.GetMethods().Single(x => x.Name == method && x.GetParameters().Length == 1);
            // A factory method with one generic argument is closed over Person alone; the others
            // also take the value type.
            return m.MakeGenericMethod(m.GetGenericArguments().Length == 1 ? new[] { typeof(Person) } : new[] { typeof(Person), typeof(TValue) }).Invoke(null, new object[] { path });
        }

        /// <summary>
        /// The string path converts implicitly to PropertyPath&lt;Person&gt;.
        /// </summary>
        private static bool HasValue(string path, Person p)
        {
            return ((Func<Person, bool>)Lambda<bool>("CreateHasValueFunc", path))(p);
        }

        [Fact]
        public void PathsFromStringAndLambdaValidateAppendAndPrepend()
        {
            var path = new PropertyPath<Person>("Home.Street");
            // A path parsed from a string equals the one built from a lambda over the same
            // members.
            Assert.Equal(path, PropertyPath<Person>.Create(p => p.Home.Street));
            Assert.Equal(new[] { "Home", "Street" }, path.PathParts);
            Assert.Equal(typeof(string), path.TargetType);
            Assert.True(path.CanRead && path.CanWrite);
            Assert.False(new PropertyPath<Person>("Id").CanWrite);
            // The alias joins the path parts with " > ".
            Assert.Equal("Home > Street", path.Alias);
            // NullValue comes from the Nullable attribute on the last property of the path.
            Assert.Equal("none", path.NullValue);
            Assert.False(new PropertyPath<Person>("Home.No").HasNullValue);
            // An unknown member throws ApplicationException, an empty path fails the precondition,
            // and a lambda ending in a method call fails the postcondition.
            Assert.Throws<ApplicationException>(() => new PropertyPath<Person>("Home.Nope"));
            Assert.Throws<PreConditionException>(() => new PropertyPath<Person>(""));
            Assert.Throws<PostConditionException>(() => PropertyPath<Person>.Create(p => p.Home.ToString()));

            Assert.True(PropertyPathFactory.IsValid<Person>("Pos.Address.No"));
            // Position has no No member, so the path is invalid even though Address has one.
            Assert.False(PropertyPathFactory.IsValid<Person>("Pos.No"));
            Assert.Equal(typeof(int), PropertyPathFactory.TargetType(typeof(Person), "Home.No"));
            // The message is checked word for word, including how the two parts are joined.
            Assert.Equal("The path 'Home.X' is invalid. can't be null.", Assert.Throws<PreConditionException>(() => PropertyPathFactory.TargetType(typeof(Person), "Home.X")).Message);

            var factory = new PropertyPathFactory();
            // The factory caches paths, so the lambda and the string give the same instance.
            Assert.Same(factory.For<Person>().Create(p => p.Home.No), factory.Create<Person>("Home.No"));
            Assert.IsType<PropertyPath<Address>>(factory.Create(typeof(Address), "No"));

            var home = new PropertyPath<Person>("Home");
            var street = new PropertyPath<Address>("Street");
            Assert.Equal("Home.Street", home.Append(street).Path);
            Assert.Equal("Home.Street", street.Prepend(home).Path);
            Assert.Equal("Pos.Address.Street", street.Prepend<Person>("Pos.Address").Path);
            // Work is typed IAddress while the appended path starts at Address; the types must
            // match exactly, so Append is refused.
            Assert.Throws<ArgumentException>(() => new PropertyPath<Person>("Work").Append(street));

            Assert.True(NullableAttribute.IsNullable<Address>("Street"));
            Assert.False(NullableAttribute.IsNullable<Address>("No"));
            Assert.Equal("none", NullableAttribute.GetNullValue<Address>("Street"));
            Assert.Null(NullableAttribute.GetNullValue<Address>("No"));
        }

        [Fact]
        public void GetSetAndHasValueThroughPath()
        {
            var person = new Person { Home = new Address { Street = "Main" } };
            Assert.Equal("Main", ((Func<Person, string>)Lambda<string>("CreateGetFunc", "Home.Street"))(person));
            ((Action<Person, int>)Lambda<int>("CreateSetAction", "Home.No"))(person, 7);
            Assert.Equal(7, person.Home.No);
            // A setter that isn't public is refused when the action is built; the error arrives
            // wrapped because the method is called through reflection.
            Assert.Throws<TargetInvocationException>(() => Lambda<int>("CreateSetAction", "Id"));

            Assert.True(HasValue("Home.Street", person));
            // A null link in the path gives false instead of a NullReferenceException.
            Assert.False(HasValue("Home.Street", new Person()));
            var noStreet = new Person { Home = new Address() };
            Assert.False(HasValue("Home.Street", noStreet));
            // HasNoMissingLink ignores a null final value; only a null intermediate link (next
            // line) makes it false.
            Assert.True(((Func<Person, bool>)Lambda<bool>("CreateHasNoMissingLinkFunc", "Home.Street"))(noStreet));
            Assert.False(((Func<Person, bool>)Lambda<bool>("CreateHasNoMissingLinkFunc", "Home.Street"))(new Person()));
        }

        [Fact]
        public void HasValueIsFalseBehindNullInterfaceOrStructLink()
        {
            Assert.False(HasValue("Work.Street", new Person()));
            Assert.True(HasValue("Work.Street", new Person { Work = new Address { Street = "x" } }));
            // Pos is a struct, so its link is never null, but the default value's Address is.
            Assert.False(HasValue("Pos.Address.Street", new Person()));
            Assert.True(HasValue("Pos.Address.Street", new Person { Pos = new Position { Address = new Address { Street = "x" } } }));
        }

        [Fact]
        public void CollectorAppliesFilters()
        {
            var collector = new TypePropertyCollector(typeof(Address));
            // Names come back in declaration order.
            Assert.Equal(new[] { "Street", "No" }, collector.GetPropertyNames());
            Assert.Equal("No", collector["No"].Name);
            // An unknown name gives null instead of throwing.
            Assert.Null(collector["Nope"]);
            Assert.Equal(new[] { "Street" }, collector.GetPropertyNames(new IPropertyFilter[] { new NameFilter("No") }));
            Assert.Equal(new[] { "No" }, collector.GetPropertyNames(new IPropertyFilter[] { new TypeFilter<string>() }));
            Assert.Equal(new[] { "Street" }, collector.GetPropertyNames(new IPropertyFilter[] { new RequiredAttributeFilter<NullableAttribute>() }));
            // Each filter removes its own matches, so these two together leave nothing.
            Assert.Empty(collector.GetPropertyNames(new IPropertyFilter[] { new NameFilter("No"), new TypeFilter<string>() }));
        }
    }
}
