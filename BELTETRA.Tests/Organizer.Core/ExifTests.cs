/*
 * Reads EXIF tags through the external exiftool program, so the test needs exiftool on the PATH.
 * Two tiny JPEGs are written and exiftool sets an Orientation tag on one of them. The reader is
 * then checked on single files, filtered tags, a missing file under both error modes, and batches
 * that return a tag list per path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BELTETRA.Organizer.Exif;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class ExifTests
    {
        [Fact]
        public void ReadsTagsOfSingleFilesAndBatchesThroughExiftool()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string plain = Path.Combine(dir, "plain.jpg"), turned = Path.Combine(dir, "turned.jpg"), missing = Path.Combine(dir, "missing.jpg");
            using (var bitmap = new Bitmap(8, 8))
            {
                bitmap.Save(plain, ImageFormat.Jpeg);
                bitmap.Save(turned, ImageFormat.Jpeg);
            }
            // The # suffix makes exiftool write the raw numeric value, which the reader later
            // reports as its printed text.
            Process.Start(new ProcessStartInfo("exiftool", "-q -overwrite_original -Orientation#=6 " + turned) { UseShellExecute = false }).WaitForExit();

            IExifToolTagReaderService reader = new ExifToolTagReaderService();
            IList<ExifTag> tags = reader.ReadTags(turned, "Orientation");
            Assert.Equal("Orientation", Assert.Single(tags).Key);
            Assert.Equal("Rotate 90 CW", tags[0].Value);
            Assert.Contains(reader.ReadTags(plain), t => t.Key == "Image Size" && t.Value == "8x8");
            Assert.Throws<ExifReaderException>(() => reader.ReadTags(missing));
            // Silent error handling turns the missing file into an empty list instead of an
            // ExifReaderException.
            Assert.Empty(reader.ReadTags(missing, ExifErrorHandling.Silent));

            IDictionary<string, IList<ExifTag>> batch = reader.BatchReadTags(new[] { plain, turned }, "Orientation").Run();
            // A file without the requested tag still gets a key in the batch result, holding an
            // empty list.
            Assert.Empty(batch[plain]);
            Assert.Equal("Rotate 90 CW", Assert.Single(batch[turned]).Value);
            IExifTagBatch single = reader.BatchReadTags(new[] { turned }, "Orientation");
            Assert.Equal("Rotate 90 CW", Assert.Single(single.Run()[turned]).Value);
            Assert.Equal("Processing file... 1/1", single.Monitorable.ProgressStatus.StatusDescription);

            Assert.Throws<ExifReaderException>(() => reader.BatchReadTags(new[] { turned, missing }, "Orientation").Run());
            // In silent mode a failing file no longer aborts the batch, and the readable file's
            // tags are still returned.
            batch = reader.BatchReadTags(new[] { turned, missing }, ExifErrorHandling.Silent, "Orientation").Run();
            Assert.Equal("Rotate 90 CW", Assert.Single(batch[turned]).Value);
            Directory.Delete(dir, true);
        }
    }
}
