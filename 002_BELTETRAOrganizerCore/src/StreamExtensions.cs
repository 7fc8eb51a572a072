/*
 * Copies a stream from the source's current position to its end, in chunks of 1024 bytes.
 */
using System.IO;

namespace BELTETRA.Organizer.Core
{
  public static class StreamExtensions
  {
    public static void CopyTo(this Stream sourceStream, Stream targetStream)
    {
      int bufferLength = 1024;
      byte[] buffer = new byte[bufferLength];
      int read = 0;
      // A Read that returns zero ends the loop, after one final Write of zero bytes.
      do
      {
        read = sourceStream.Read(buffer, 0, bufferLength);
        targetStream.Write(buffer, 0, read);
      }
      while (read > 0);
    }
  }
}
