// Stand-in for the Windows file system the game runs on under Unity: folder listings come back
// sorted by name, as NTFS gives them, so level and player order does not depend on the disk.
// The scripts' System.IO.Directory calls resolve here; everything else is System.IO's.
using System;
using System.IO;

public static class Directory
{
    public static DirectoryInfo CreateDirectory(string path) { return System.IO.Directory.CreateDirectory(path); }
    public static bool Exists(string path) { return System.IO.Directory.Exists(path); }
    public static string[] GetDirectories(string path) { return Sorted(System.IO.Directory.GetDirectories(path)); }
    public static string[] GetFiles(string path, string searchPattern) { return Sorted(System.IO.Directory.GetFiles(path, searchPattern)); }

    static string[] Sorted(string[] names)
    {
        Array.Sort(names, StringComparer.OrdinalIgnoreCase);
        return names;
    }
}
