using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace GalneDor.Tests
{
    /// <summary>A temporary folder, and programs in it first on PATH that note their arguments.</summary>
    public abstract class FakeToolTests : IDisposable
    {
        protected readonly string m_dir = Path.Combine(Path.GetTempPath(), "galnedor " + Guid.NewGuid().ToString("N"));
        private readonly string m_oldPath = Environment.GetEnvironmentVariable("PATH");

        protected FakeToolTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", m_oldPath);
            Directory.Delete(m_dir, true);
        }

        /// <summary>A program <paramref name="name"/> first on PATH that writes its arguments, one a line, and exits with <paramref name="exitCode"/>.</summary>
        protected void FakeTool(string name, int exitCode)
        {
            string script = Path.Combine(m_dir, name);
            File.WriteAllText(script, $"#!/bin/sh\nprintf '%s\\n' \"$@\" > \"{m_dir}/args.tmp\"\nmv \"{m_dir}/args.tmp\" \"{m_dir}/args\"\nexit {exitCode}\n");
            Process.Start("chmod", $"+x \"{script}\"").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", m_dir + ":" + m_oldPath);
        }

        /// <summary>The arguments that the fake program got, waiting for it to run.</summary>
        protected string[] FakeToolArgs()
        {
            string file = Path.Combine(m_dir, "args");
            for (int i = 0; i < 100 && !File.Exists(file); i++)
            {
                Thread.Sleep(100);
            }
            return File.ReadAllLines(file);
        }
    }
}
