/*
 * Saves a shortcut named shortcutName.lnk on the current user's desktop that points to targetPath,
 * with the working directory set to the target's folder.
 */
using System;
using System.IO;
using IWshRuntimeLibrary;

namespace ShortcutCreatHelper
{
    /// <summary>
    /// 创建桌面快捷方式
    /// </summary>
    public static class ShortcutCreator
    {
        public static void CreateShortcutOnDesktop(string shortcutName, string targetPath, string description, string iconLocation)
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            WshShell shell = new WshShell();
            IWshShortcut shortcut = shell.CreateShortcut(Path.Combine(desktop, shortcutName + ".lnk"));
            shortcut.TargetPath = targetPath;
            // "C:\App\a.exe" gives "C:\App", and a bare file name gives "".
            shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);
            shortcut.Description = description;
            shortcut.IconLocation = iconLocation;
            shortcut.Save();
        }
    }
}
