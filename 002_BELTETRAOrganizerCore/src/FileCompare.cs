/*
 * Compares two files, or any two streams, byte by byte in chunks of up to 2048 bytes, opening the
 * files for reading only and closing them afterwards.
 */
using System.Linq;
using System.IO;

namespace BELTETRA.Organizer.Core
{
	public class FileCompare
	{
		public static bool FileEquals (string fileName1, string fileName2)
		{
			using (FileStream file1 = new FileStream (fileName1, FileMode.Open, FileAccess.Read))
			{
				using (FileStream file2 = new FileStream (fileName2, FileMode.Open, FileAccess.Read))
				{
					return StreamEquals (file1, file2);
				}
			}
		}

		/// <summary>
		/// Reads both streams in step: different read counts return false, two empty reads at the
		/// same time return true, and the loop continues only while the two buffers compare equal.
		/// </summary>
		public static bool StreamEquals (Stream stream1, Stream stream2)
		{
			byte[] buffer1 = new byte[2048];
			byte[] buffer2 = new byte[2048];
			do
			{
				int count1 = stream1.Read (buffer1, 0, 2048);
				int count2 = stream2.Read (buffer2, 0, 2048);

				if (count1 != count2)
				{
					return false;
				}

				if (count1 == 0)
				{
					return true;
				}
			}
			while (Enumerable.SequenceEqual(buffer1, buffer2));

			return false;
		}
	}
}
