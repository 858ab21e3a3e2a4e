using System;
using System.IO;
using WelnoNix.IO;

namespace WelnoNix.Tests
{
    /// <summary>
    /// The program reads its reports and help beside its executable, and under the test host that
    /// is the host's folder: the shipped Reports and Help folders are put there for the tests
    /// and taken away afterwards.
    /// </summary>
    public sealed class InstallFolder : IDisposable
    {
        private static readonly string[] Folders = { "Reports", "Help" };

        public InstallFolder()
        {
            foreach (string folder in Folders)
            {
                string target = Path.Combine(ClassSerialiizer.GetInstallPath(), folder);
                Directory.CreateDirectory(target);
                foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder)))
                {
                    File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
                }
            }
        }

        public void Dispose()
        {
            foreach (string folder in Folders)
            {
                Directory.Delete(Path.Combine(ClassSerialiizer.GetInstallPath(), folder), true);
            }
        }
    }
}
