using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dranonor.Tests
{
    /// <summary>
    /// Each test starts on a fresh engine stand-in, in its own temporary folder (saves and player prefs), with the
    /// console captured in Log.
    /// </summary>
    public abstract class EngineTest : IDisposable
    {
        private readonly string _previousDirectory = Directory.GetCurrentDirectory();
        private readonly TextWriter _previousOut = Console.Out;
        private readonly StringWriter _log = new StringWriter();
        protected readonly string TempDirectory = Path.Combine(Path.GetTempPath(), "dranonor-" + Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Directory.CreateDirectory(TempDirectory);
            Directory.SetCurrentDirectory(TempDirectory);
            Console.SetOut(_log);
            EngineHost.Reset();
        }

        /// <summary>Everything written to the console so far.</summary>
        protected string Log => _log.ToString();

        public void Dispose()
        {
            Console.SetOut(_previousOut);
            Directory.SetCurrentDirectory(_previousDirectory);
            try
            {
                Directory.Delete(TempDirectory, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
