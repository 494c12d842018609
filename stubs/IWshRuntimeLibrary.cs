// 替身(stand-in)：IWshRuntimeLibrary（Windows Script Host 的 WshShell，COM 组件）在 Mono 上不存在。
// CreateShortcut 返回的快捷方式 Save() 时在该路径写一个小文本文件，记下目标程序。
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        void Save();
    }

    public class WshShell
    {
        public IWshShortcut CreateShortcut(string pathLink)
        {
            return new Shortcut(pathLink);
        }

        private class Shortcut : IWshShortcut
        {
            private readonly string pathLink;

            public Shortcut(string pathLink)
            {
                this.pathLink = pathLink;
            }

            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }
            public string Description { get; set; }
            public string IconLocation { get; set; }

            public void Save()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(pathLink));
                // Writes one TargetPath text line and drops the other properties; the real
                // WshShell saves a binary .lnk that holds all of them.
                File.WriteAllText(pathLink, "TargetPath=" + TargetPath + "\r\n");
            }
        }
    }
}
