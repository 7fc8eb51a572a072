/*
 * Saves slideshows to a .shw file through the editor and reads them back in fresh editors,
 * checking that name, description, picture paths, notes and order survive. It also checks that
 * loading a missing file, or saving an editor that was never bound to a file, raises a
 * precondition error. Each test instance works in its own temp folder with a show folder, a pics
 * folder below it and a separate elsewhere folder. That puts pictures beside, below and outside
 * the folder of the show file.
 */
using System;
using System.IO;
using System.Linq;
using BELTETRA.Core;
using BELTETRA.Organizer.Slideshow;
using BELTETRA.Organizer.Slideshow.Model;
using Xunit;

namespace BELTETRA.Tests.Slideshow
{
    public class SlideshowEditorTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "shw-" + Guid.NewGuid().ToString("N"));

        public SlideshowEditorTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "show", "pics"));
            Directory.CreateDirectory(Path.Combine(root, "elsewhere"));
        }

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        private string MakeFile(params string[] parts)
        {
            string path = Path.Combine(new[] { root }.Concat(parts).ToArray());
            // The files only need to exist; their content is not an image.
            File.WriteAllText(path, "x");
            return path;
        }

        [Fact]
        public void SaveAsLoadSaveRoundTrip()
        {
            string file = Path.Combine(root, "show", "a.shw");
            var slideshow = new Organizer.Slideshow.Slideshow("Holiday", "Summer 2026");
            slideshow.Add(new DiskPicture(MakeFile("show", "pics", "1.jpg")));
            slideshow.Add(new DiskPicture(MakeFile("elsewhere", "2.jpg"), "the beach"));
            slideshow.Add(new DiskPicture(MakeFile("show", "3.jpg")));
            using (var editor = new SlideshowEditor(slideshow))
                editor.SaveAs(file);

            using (var loaded = new SlideshowEditor())
            {
                loaded.Load(file);
                Assert.Equal("Holiday", loaded.Slideshow.Name);
                Assert.Equal("Summer 2026", loaded.Slideshow.Description);
                // Full paths are compared, so pictures below, beside and outside the show's folder
                // must all point back to the same files.
                Assert.Equal(slideshow.Pictures.Select(p => p.FileInfo.FullName), loaded.Slideshow.Pictures.Select(p => p.FileInfo.FullName));
                // A picture saved without notes may come back null or empty; ?? "" treats both the
                // same.
                Assert.Equal(new[] { "", "the beach", "" }, loaded.Slideshow.Pictures.Select(p => p.Notes ?? ""));

                loaded.Slideshow.Name = "Changed";
                // Moving index 2 to 0 puts 3.jpg first, which the reload below checks after Save
                // wrote to the loaded file.
                loaded.Slideshow.Move(2, 0);
                loaded.Save();
            }

            using (var reloaded = new SlideshowEditor())
            {
                reloaded.Load(file);
                Assert.Equal("Changed", reloaded.Slideshow.Name);
                Assert.Equal("3.jpg", reloaded.Slideshow.Pictures[0].FileInfo.Name);
            }

            // Save As over an existing file replaces it.
            using (var other = new SlideshowEditor(new Organizer.Slideshow.Slideshow("Other", "")))
                other.SaveAs(file);
            using (var replaced = new SlideshowEditor())
            {
                replaced.Load(file);
                Assert.Equal("Other", replaced.Slideshow.Name);
                Assert.Empty(replaced.Slideshow.Pictures);
            }
        }

        [Fact]
        public void LoadOfMissingFileAndSaveOfUnboundEditorFail()
        {
            // Loading a path that doesn't exist fails with the file name in the message.
            var missing = Assert.Throws<PreConditionException>(() => new SlideshowEditor().Load(Path.Combine(root, "missing.shw")));
            Assert.Contains("missing.shw' does not exist", missing.Message);
            // A new editor has never been loaded or saved, so Save without a path fails.
            var e = Assert.Throws<PreConditionException>(() => new SlideshowEditor().Save());
            Assert.Contains("Must not be new", e.Message);
        }
    }
}
