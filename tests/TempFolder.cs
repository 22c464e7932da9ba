using System;
using System.IO;

namespace DBRepairTool.Tests
{
    /// <summary>A test's own temporary folder, removed after the test.</summary>
    public abstract class TempFolder : IDisposable
    {
        protected readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

        public virtual void Dispose()
        {
            Directory.Delete(m_dir, true);
        }
    }
}
