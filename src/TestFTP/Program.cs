/*
 * Downloads everything one level below the FTP base URI. Each top-level entry is treated as a
 * folder and listed, and every name in it goes to Ftp.Download; a null listing skips that level,
 * so one unreadable folder does not stop the rest.
 */
using System.Text;

namespace TestFTP
{
	internal class Program
	{
        static void Main()
        {
            FTPTest();
        }

        public static void FTPTest()
        {
            Ftp ftp = new Ftp();
            string[] folders = ftp.GetFileList(ftp.DefaultUriString);
            if (folders == null)
                return;

            foreach (string folder in folders)
            {
                // The folder URI is the base, then the entry, then "/"; each file URI is that plus
                // the file name.
                StringBuilder folderUri = new StringBuilder();
                folderUri.Append(ftp.DefaultUriString);
                folderUri.Append(folder);
                folderUri.Append('/');

                string[] files = ftp.GetFileList(folderUri.ToString());
                if (files == null)
                    continue;

                foreach (string file in files)
                {
                    // The local file takes the bare entry name, so equal names in different
                    // folders map to the same local path, and the later download overwrites the
                    // earlier one.
                    ftp.Download(folderUri.ToString() + file, file);
                }
            }
        }
	}
}
