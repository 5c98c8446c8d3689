using Io;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace MeldaZa.Products.Mats.Editor.Execute.SolverProcessingWindow
{
	/// <summary>
	/// Starts the solver program on a written input file, passes each line it prints on as a
	/// message and waits until it ends or the run is cancelled.
	/// </summary>
	internal sealed class SolverProcessRunner
	{
		private readonly string inputFilePath;
		private readonly CancellationToken cancelToken;
		private readonly bool use32Bit;

		public SolverProcessRunner(string inputFilePath, CancellationToken cancelToken, bool use32Bit)
		{
			this.inputFilePath = inputFilePath ?? throw new ArgumentNullException(nameof(inputFilePath));
			this.cancelToken = cancelToken;
			this.use32Bit = use32Bit;
		}

		public event EventHandler<string> MessageReceived;

		/// <summary>
		/// Runs the solver in the input file's folder. Throws when the solver program is missing
		/// and OperationCanceledException when the run is cancelled.
		/// </summary>
		public void RunSolver()
		{
			// The solver is installed beside the program, not in the current directory, which the
			// open and save dialogs move.
			string executable = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(SolverProcessRunner).Assembly.Location),
				this.use32Bit ? SolverFileNames.Fem32ExecutablePath : SolverFileNames.Fem64ExecutablePath));
			if (!File.Exists(executable))
			{
				throw new FileNotFoundException("Solver program not found.", executable);
			}

			string arguments = "\"" + this.inputFilePath + "\"";
			var startInfo = new ProcessStartInfo
			{
				UseShellExecute = false,
				CreateNoWindow = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				WorkingDirectory = Path.GetDirectoryName(this.inputFilePath)
			};

			// Off Windows the .exe is a managed program and runs under Mono.
			if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
			{
				startInfo.FileName = "mono";
				startInfo.Arguments = "\"" + executable + "\" " + arguments;
			}
			else
			{
				startInfo.FileName = executable;
				startInfo.Arguments = arguments;
			}

			using (var process = new Process { StartInfo = startInfo })
			{
				process.OutputDataReceived += (sender, e) => this.OnData(e.Data);
				process.ErrorDataReceived += (sender, e) => this.OnData(e.Data);
				process.Start();
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();

				while (!process.WaitForExit(100))
				{
					if (this.cancelToken.IsCancellationRequested)
					{
						process.Kill();
						process.WaitForExit();
						this.cancelToken.ThrowIfCancellationRequested();
					}
				}

				// Flushes the output still buffered after the exit.
				process.WaitForExit();
			}
		}

		private void OnData(string line)
		{
			if (line != null)
			{
				this.MessageReceived?.Invoke(this, line);
			}
		}
	}
}
