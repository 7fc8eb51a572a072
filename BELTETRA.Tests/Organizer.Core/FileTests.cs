/*
 * Covers byte comparison of files and streams, file hashing, and relative-path helpers on a
 * temporary directory tree. Contents that differ in one byte near the start compare unequal, and
 * streams of different length compare unequal. Relative paths are produced only for directories
 * inside the given root; a trailing separator on the root makes no difference.
 */
using System;
using System.IO;
using BELTETRA.Organizer.Core;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class FileTests
    {
        [Fact]
        public void ComparesHashesAndRelatesPaths()
        {
            var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            string a = Path.Combine(root.FullName, "a"), b = Path.Combine(root.FullName, "b"), c = Path.Combine(root.FullName, "c");
            File.WriteAllText(a, "abc" + new string('x', 3000));
            File.WriteAllText(b, "abc" + new string('x', 3000));
            File.WriteAllText(c, "abd" + new string('x', 3000));
            Assert.True(FileCompare.FileEquals(a, b));
            Assert.False(FileCompare.FileEquals(a, c));
            Assert.False(FileCompare.StreamEquals(new MemoryStream(new byte[3]), new MemoryStream(new byte[4])));

            File.WriteAllText(c, "abc");
            // The expected value is the SHA-1 digest of the three bytes abc, written as lowercase
            // hex with the dashes removed.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", BitConverter.ToString(new FileInfo(c).CalculateHashCode()).Replace("-", "").ToLower());

            var trip = root.CreateSubdirectory("2010").CreateSubdirectory("Trip");
            Assert.Equal(Path.Combine("2010", "Trip"), trip.GetPathRelativeTo(root));
            Assert.Equal(Path.Combine("2010", "Trip"), trip.GetPathRelativeTo(new DirectoryInfo(root.FullName + Path.DirectorySeparatorChar)));
            // Only the leading root prefix and its separator are stripped, leaving the later copy
            // of the root text untouched.
            Assert.Equal("x" + root.FullName, new DirectoryInfo(Path.Combine(root.FullName, "x") + root.FullName).GetPathRelativeTo(root));
            Assert.Equal("", root.GetPathRelativeTo(root));
            Assert.True(trip.IsInDirectoryOrSubdirectory(root));
            var sibling = new DirectoryInfo(root.FullName + "2");
            // A sibling whose name merely extends the root's name counts as outside it, and asking
            // for its relative path throws.
            Assert.False(sibling.IsInDirectoryOrSubdirectory(root));
            Assert.Throws<OrganizerException>(() => sibling.GetPathRelativeTo(root));
            root.Delete(true);
        }
    }
}
