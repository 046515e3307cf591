using System.IO;
using UnityEngine;

/// <summary>
/// 문서 폴더(Application.persistentDataPath)의 파일을 읽고 쓴다.
/// The flag is true for the files the game writes itself and false for the operator's override
/// files (Bypass.txt, IPAddress.txt); both live in the documents folder.
/// </summary>
public static class FileUtility
{
    public static string pathForDocumentsFile(string filename)
    {
        return Path.Combine(Application.persistentDataPath, filename);
    }

    /// <summary>
    /// A missing file gives null.
    /// </summary>
    public static string readStringFromFile(string filename, bool gameFile)
    {
        string path = pathForDocumentsFile(filename);
        if (!File.Exists(path))
        {
            return null;
        }
        return File.ReadAllText(path);
    }

    public static void writeStringToFile(string str, string filename, bool gameFile)
    {
        File.WriteAllText(pathForDocumentsFile(filename), str);
    }

    public static void DeleteFile(string filename)
    {
        File.Delete(pathForDocumentsFile(filename));
    }
}
