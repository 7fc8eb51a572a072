/*
 * Computes a SHA-1 digest of a file's full contents and returns it as a 20-byte array; the file is
 * opened for reading and closed again before the method returns.
 */
using System.IO;
using System.Security.Cryptography;

namespace BELTETRA.Organizer.Core
{
	public static class FileInfoExtensions
	{
		public static byte[] CalculateHashCode(this FileInfo fileInfo)
		{
			using (HashAlgorithm hashAlgorithm = new SHA1Managed ())
			{
				using (Stream stream = fileInfo.OpenRead ())
				{
					return hashAlgorithm.ComputeHash (stream);
				}
			}
		}
	}
}
