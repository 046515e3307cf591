/*
 * Keeps the last account and character as a lazily loaded singleton, stored in a file as one
 * comma-separated line; Save writes the current instance and Load rebuilds one from the file.
 */
using System;
using System.IO;
using System.Text;

[Serializable]
public class LoginInfo
{
    const string FILE_NAME = "LoginInfo";

    public string accountName = string.Empty;
    public string accountPass = string.Empty;

    public int charID = 10000;
    public string charName = string.Empty;

    private static LoginInfo instance;
    public static LoginInfo Instance
    {
        get
        {            
            if (instance == null)
            {
                instance = Load();
            }
            return instance;
        }
    }

    void OnApplicationQuit()
    {
        instance = null;
        GC.Collect();
    }

    /// <summary>
    /// Does nothing until Instance has been read; it writes a line shaped like
    /// "name,pass,10000,char," and swallows any write failure.
    /// </summary>
    public static void Save()
    {
        if (instance == null) return;

        try
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0},", instance.accountName);
            sb.AppendFormat("{0},", instance.accountPass);

            sb.AppendFormat("{0},", instance.charID);
            sb.AppendFormat("{0},", instance.charName);

            FileUtility.writeStringToFile(sb.ToString(), FILE_NAME, true);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A missing file gives defaults, with charID set to 10000.
    /// </summary>
    public static LoginInfo Load()
    {
        string filepath = FileUtility.pathForDocumentsFile(FILE_NAME);
        if (!File.Exists(filepath))
        {
            return new LoginInfo();
        }

        LoginInfo lastInfo = new LoginInfo();

        try
        {
            string savedStr = FileUtility.readStringFromFile(FILE_NAME, true);
            string[] savedList = savedStr.Split(',');

            int idx = 0;
            lastInfo.accountName = savedList[idx++];
            lastInfo.accountPass = savedList[idx++];
            lastInfo.charID = int.Parse(savedList[idx++]);
            lastInfo.charName = savedList[idx++];
        }
        catch (Exception)
        {
            // On a parse failure the fields already read are kept: a bad charID keeps the name and
            // pass, leaves charID at 10000 and leaves charName empty.
            if (lastInfo == null) lastInfo = new LoginInfo();
            return lastInfo;
        }

        return lastInfo;
    }
}
