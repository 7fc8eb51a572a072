using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BELTETRA.Core;
using Xunit;

namespace BELTETRA.Tests.Core
{
    public class GenericsHelperTests
    {
        private class IntList : List<int>
        {
        }

        [Fact]
        public void CreatesGenericsAndChecksTypes()
        {
            // The extra argument goes to the constructor, so 5 becomes the list's capacity.
            var list = (List<int>)GenericsHelper.CreateGeneric(typeof(List<>), typeof(int), 5);
            Assert.Equal(5, list.Capacity);
            Assert.IsType<Dictionary<string, int>>(GenericsHelper.CreateGeneric(typeof(Dictionary<,>), typeof(string), typeof(int)));
            Assert.Equal(typeof(KeyValuePair<int, string>), GenericsHelper.CreateGenericType(typeof(KeyValuePair<,>), typeof(int), typeof(string)));

            Assert.True(GenericsHelper.IsOfType(typeof(List<int>), typeof(IntList)));
            Assert.True(GenericsHelper.IsOfType(typeof(IEnumerable<>), typeof(IntList)));
            Assert.True(GenericsHelper.IsOfType(typeof(IList), new IntList()));
            // An open generic class matches only a direct construction of itself, not a class
            // derived from one (next line), while an open interface is found through the base
            // types.
            Assert.True(GenericsHelper.IsOfType(typeof(List<>), typeof(List<int>)));
            Assert.False(GenericsHelper.IsOfType(typeof(List<>), typeof(IntList)));
            Assert.False(GenericsHelper.IsOfType(typeof(IDisposable), typeof(IntList)));
            Assert.Throws<ArgumentNullException>(() => GenericsHelper.IsOfType(typeof(int), (object)null));
            // ImplementsInterface rejects a non-interface type with an ApplicationException rather
            // than returning false.
            Assert.Throws<ApplicationException>(() => GenericsHelper.ImplementsInterface(typeof(List<>), typeof(IntList)));

            Assert.True(GenericsHelper.IsNullableType(typeof(int?)));
            Assert.False(GenericsHelper.IsNullableType(typeof(string)));
            // IsNullableType is true only for Nullable<T>; IsNullable also counts every reference
            // type, interfaces included.
            Assert.True(GenericsHelper.IsNullable(typeof(string)));
            Assert.True(GenericsHelper.IsNullable(typeof(int?)));
            Assert.False(GenericsHelper.IsNullable(typeof(int)));
        }

        [Fact]
        public void IsNullableIsTrueForInterfaces()
        {
            Assert.True(GenericsHelper.IsNullable(typeof(IDisposable)));
        }

        [Fact]
        public void IsEqualArrayComparesElements()
        {
            Assert.True(new[] { 1, 2 }.IsEqualArray(new[] { 1, 2 }));
            // Null elements in the same position count as equal.
            Assert.True(new object[] { "a", null }.IsEqualArray(new object[] { "a", null }));
            Assert.False(new[] { 1, 2 }.IsEqualArray(new[] { 2, 1 }));
            Assert.False(new[] { 1, 2 }.IsEqualArray(new[] { 1 }));
            // A null second array yields false instead of throwing.
            Assert.False(new[] { 1 }.IsEqualArray(null));
        }

        [Fact]
        public void SortableBindingListSortsByPropertyBothWays()
        {
            var no = TypeDescriptor.GetProperties(typeof(Address))["No"];
            // The sort property and direction given here are only stored; nothing is sorted until
            // a sort is applied.
            var list = new SortableBindingList<Address>(new[] { 2, 3, 1 }.Select(n => new Address { No = n }), no, ListSortDirection.Descending);
            IBindingList bindingList = list;
            var resets = 0;
            // Only Reset notifications are counted; each applied sort raises exactly one, so two
            // sorts give 2.
            list.ListChanged += (s, e) => resets += e.ListChangedType == ListChangedType.Reset ? 1 : 0;
            Assert.False(bindingList.IsSorted);

            list.ReApplySortCore();
            Assert.Equal(new[] { 3, 2, 1 }, list.Select(a => a.No));
            Assert.True(bindingList.IsSorted);

            bindingList.ApplySort(no, ListSortDirection.Ascending);
            Assert.Equal(new[] { 1, 2, 3 }, list.Select(a => a.No));
            Assert.Equal(ListSortDirection.Ascending, bindingList.SortDirection);
            Assert.Equal(2, resets);
        }
    }
}
