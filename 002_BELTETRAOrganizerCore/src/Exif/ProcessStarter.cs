/*
 * Runs an external program with redirected standard output and error, and passes each received
 * line to a shared ProcessOutputCache as an output line or an error line. Each instance creates
 * one Process object, which Dispose releases. The parameterless StartProcess runs the program to
 * completion and blocks until it exits. The batch overload starts the program, feeds the arguments
 * through standard input and returns at once, so the caller polls IsRunning until it reports false
 * before reading the cache.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace BELTETRA.Organizer.Exif
{
	public class ProcessStarter : IDisposable
	{
		private string filePath;
		private string arguments;
		/// <summary>
		/// Receives every non-null line from both streams; the caller shares this cache and reads
		/// the results from it.
		/// </summary>
		private ProcessOutputCache processOutputCache;
		private Process process;

		public ProcessStarter (string filePath, string arguments, ProcessOutputCache processOutputCache)
		{
			this.filePath = filePath;
			this.arguments = arguments;
			this.processOutputCache = processOutputCache;

			process = new Process ();
		}

		public void StartProcess()
		{
			ProcessStartInfo info = process.StartInfo;
			info.UseShellExecute = false;
			info.CreateNoWindow = true;
			info.RedirectStandardOutput = true;
			info.RedirectStandardError = true;
			info.FileName = filePath;
			info.Arguments = arguments;

			process.OutputDataReceived += process_OutputDataReceived;
			process.ErrorDataReceived += process_ErrorDataReceived;

			process.Start ();
			process.BeginOutputReadLine ();
			process.BeginErrorReadLine ();

			// The parameterless WaitForExit also waits until the asynchronous readers reach the
			// end of their streams, so every line is cached before the handlers are detached
			// below.
			process.WaitForExit ();

			process.OutputDataReceived -= process_OutputDataReceived;
			process.ErrorDataReceived -= process_ErrorDataReceived;
		}

		public void StartProcess (string[] batchArguments)
		{
			process.EnableRaisingEvents = false;
			process.StartInfo.CreateNoWindow = true;
			process.StartInfo.LoadUserProfile = false;
			process.StartInfo.RedirectStandardError = true;
			process.StartInfo.RedirectStandardOutput = true;
			process.StartInfo.RedirectStandardInput = true;
			// Null leaves error decoding at the default encoding, while output is decoded as
			// UTF-8, the same encoding used for the bytes written to standard input below.
			process.StartInfo.StandardErrorEncoding = null;
			process.StartInfo.StandardOutputEncoding = Encoding.UTF8;
			process.StartInfo.UseShellExecute = false;
			process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			process.StartInfo.FileName = filePath;
			process.StartInfo.Arguments = arguments;

			process.Start ();

			process.OutputDataReceived += process_OutputDataReceived;
			process.ErrorDataReceived += process_ErrorDataReceived;

			process.BeginOutputReadLine ();
			process.BeginErrorReadLine ();

			// Arguments are joined with CRLF and the last one gets no line break, so {"-a", "-b"}
			// becomes "-a\r\n-b".
			string argumentsAsString = string.Join("\r\n", batchArguments);
			byte[] buffer = Encoding.UTF8.GetBytes(argumentsAsString);

			// Writing raw bytes to the base stream sends UTF-8 with no preamble, and closing it
			// gives the program end of input so it can finish the batch.
			process.StandardInput.BaseStream.Write(buffer, 0, buffer.Length);
			process.StandardInput.BaseStream.Close();
		}

		/// <summary>
		/// Once the process has exited, waits until its redirected output has been delivered, so the
		/// cache is complete when this returns false.
		/// </summary>
		public bool IsRunning
		{
			get {
				if (!process.HasExited)
					return true;
				process.WaitForExit ();
				return false;
			}
		}

		public void Dispose ()
		{
			process.Dispose ();
		}

		void process_ErrorDataReceived (object sender, DataReceivedEventArgs e)
		{
			// A null line marks the end of the stream and is not stored.
			if (e.Data != null)
			{
				processOutputCache.AppendErrorLine (e.Data);
			}
		}

		void process_OutputDataReceived (object sender, DataReceivedEventArgs e)
		{
			if (e.Data != null) {
				processOutputCache.AppendLine (e.Data);
			}
		}
	}
}
