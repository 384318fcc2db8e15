// A small stand-in for the ZetaLongPaths library, which the package registry does not serve.
// It holds only the members that solveNex calls, each doing its work through System.IO.
using System.IO;
using System.Linq;

namespace ZetaLongPaths;

public class ZlpFileInfo
{
    private readonly FileInfo info;

    public ZlpFileInfo(string path)
    {
        info = new FileInfo(path);
    }

    public string Name => info.Name;

    public ZlpDirectoryInfo Directory => new ZlpDirectoryInfo(info.DirectoryName);

    /// <summary>
    /// Copies the file; throws when the target exists and overwriteExisting is false.
    /// </summary>
    public void CopyTo(string destinationFilePath, bool overwriteExisting)
    {
        info.CopyTo(destinationFilePath, overwriteExisting);
    }
}

public class ZlpDirectoryInfo
{
    private readonly DirectoryInfo info;

    public ZlpDirectoryInfo(string path)
    {
        info = new DirectoryInfo(path);
    }

    public bool Exists => info.Exists;

    /// <summary>
    /// Returns the folder's top-level files only.
    /// </summary>
    public ZlpFileInfo[] GetFiles()
    {
        return info.GetFiles().Select(file => new ZlpFileInfo(file.FullName)).ToArray();
    }

    public override string ToString()
    {
        return info.FullName;
    }
}

public static class ZlpIOHelper
{
    public static bool DirectoryExists(string folderPath)
    {
        return Directory.Exists(folderPath);
    }

    public static void CreateDirectory(string folderPath)
    {
        Directory.CreateDirectory(folderPath);
    }
}

public static class ZlpPathHelper
{
    public static string Combine(string path1, string path2)
    {
        return Path.Combine(path1, path2);
    }
}
