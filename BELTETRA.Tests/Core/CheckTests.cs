using System;
using System.IO;
using BELTETRA.Core;
using Xunit;

namespace BELTETRA.Tests.Core
{
    public class CheckTests
    {
        [Fact]
        public void RequireThrowsPreConditionExceptionWithMessage()
        {
            var e = Assert.Throws<PreConditionException>(() => Check.Require.IsNotNull(null, "path"));
            Assert.Equal("path can't be null.", e.Message);
        }

        [Fact]
        public void EachCheckPassesAndFailsWithItsMessage()
        {
            var c = Check.Require;
            string file = Path.GetTempFileName(), dir = Path.GetTempPath(), none = Path.Combine(dir, Guid.NewGuid().ToString());
            var list = new[] { 1, 2, 3 };
            try
            {
                c.IsNotNull(1, "a", "t"); c.IsNotNullOrEmpty("x", "s"); c.IsNotNullOrEmpty("x", "s", "t");
                c.CollectionNotNullOrEmpty(list, "l"); c.IsTrue(true, "t"); c.IsFalse(false, "t"); c.AreEqual(null, null);
                c.Contains(list, 2); c.DoesNotContain(list, 4); c.FileExists(file); c.FileDoesNotExist(none);
                c.DirectoryExists(dir); c.DirectoryDoesNotExist(none); c.IsIndexInBounds(list, 2);

                var cases = new (Action check, string message)[]
                {
                    (() => c.IsNotNull(null, "a", "t"), "a can't be null. \nt"),
                    (() => c.IsNotNullOrEmpty("", "s"), "s can't be null or empty."),
                    (() => c.IsNotNullOrEmpty(null, "s", "t"), "s can't be null or empty.\nt"),
                    (() => c.CollectionNotNullOrEmpty(new int[0], "l"), "The collection l can't be null or empty."),
                    (() => c.CollectionNotNullOrEmpty<int>(null, "l"), "The collection l can't be null or empty."),
                    (() => c.IsTrue(false, "t"), "t"),
                    (() => c.IsFalse(true, "f"), "f"),
                    (() => c.AreEqual(1, 2), "Object A (1) should equal Object B (2)"),
                    (() => c.Fail("x"), "x"),
                    (() => c.Contains(list, 4), "Enumerable does not contain the item"),
                    (() => c.DoesNotContain(list, 2), "Enumerable does contain the item"),
                    (() => c.FileExists(dir), "The file '" + dir + "' does not exist."),
                    (() => c.FileDoesNotExist(file), "The file '" + file + "' does exist."),
                    (() => c.DirectoryExists(file), "The directory '" + file + "' does not exist."),
                    (() => c.DirectoryDoesNotExist(dir), "The directory '" + dir + "' does exist."),
                    (() => c.IsIndexInBounds(list, 3), "Index is out of bounds 3 vs. [0-3]."),
                    (() => c.IsIndexInBounds(list, -1), "Index is out of bounds -1 vs. [0-3]."),
                };
                foreach (var (check, message) in cases)
                    Assert.Equal(message, Assert.Throws<PreConditionException>(check).Message);

                Assert.Equal("t", Assert.Throws<PostConditionException>(() => Check.Ensure.IsTrue(false, "t")).Message);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
