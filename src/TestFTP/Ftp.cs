/*
 * Wraps FtpWebRequest for two jobs: listing a directory's entry names and downloading one file
 * into local storage, using the credentials and base URI held in the properties. Each method opens
 * its own request and response and closes them in a finally block. Failures only write the
 * exception message to the console; GetFileList then returns null, and Download returns with no
 * file or a partly written one.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace TestFTP
{
	internal class Ftp
	{
        public Ftp()
        {
            FtpUserName = "ftpuser";
            FtpPassword = string.Empty;
            // The FTP_URI environment variable wins; otherwise a fixed fallback ending in a slash
            // is used, which Program relies on when it appends folder names.
            DefaultUriString = Environment.GetEnvironmentVariable("FTP_URI") ?? "ftp://203.0.113.33/";
        }

        public string FtpUserName { get; set; }

        public string FtpPassword { get; set; }

        public string DefaultUriString { get; set; }

        /// <summary>
        /// Uses the ListDirectory method, so the result holds one entry name per line of the
        /// server's reply, with no details.
        /// </summary>
        public string[] GetFileList(string uri)
        {
            StringBuilder result = new StringBuilder();
            WebResponse response = null;
            StreamReader reader = null;
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.CreateDefault(new Uri(uri));
                request.UseBinary = true;
                request.Credentials = new NetworkCredential(FtpUserName, FtpPassword);
                request.Method = WebRequestMethods.Ftp.ListDirectory;
                response = request.GetResponse();
                reader = new StreamReader(response.GetResponseStream());

                string line = reader.ReadLine();
                while (line != null)
                {
                    result.Append(line);
                    result.Append("\n");
                    line = reader.ReadLine();
                }
                // The trailing newline is removed so that Split gives no empty last element.
                // Example: lines "a" and "b" build "a\nb\n", then "a\nb", then ["a","b"]. An empty
                // listing makes LastIndexOf return -1, Remove throws, and the catch below returns
                // null.
                result.Remove(result.ToString().LastIndexOf('\n'), 1);
                return result.ToString().Split('\n');
            }
            catch (WebException e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        public void Download(string uri, string file)
        {
            FtpWebResponse response = null;
            FileStream fileStream = null;
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
                request.Credentials = new NetworkCredential(FtpUserName, FtpPassword);
                request.Method = WebRequestMethods.Ftp.DownloadFile;
                request.UseBinary = true;

                // Only a bare file name is accepted. Path.GetFileName("dir/x") is "x", which
                // differs from the input, so the name is rejected. The check runs before
                // GetResponse, so nothing is fetched for a rejected name.
                if (string.IsNullOrEmpty(file) || file == "." || file == ".." || Path.GetFileName(file) != file)
                {
                    Console.WriteLine("Invalid file name: " + file);
                    return;
                }

                response = (FtpWebResponse)request.GetResponse();
                Stream responseStream = response.GetResponseStream();
                string localPath = FileUtility.pathForDocumentsFile(file);
                // FileMode.Create overwrites any existing file at that path.
                fileStream = new FileStream(localPath, FileMode.Create);

                // Copies in 51200-byte (50 KiB) chunks until Read returns 0 at the end of the
                // stream.
                int bufferSize = 51200;
                byte[] buffer = new byte[bufferSize];
                int readCount = responseStream.Read(buffer, 0, bufferSize);
                while (readCount > 0)
                {
                    fileStream.Write(buffer, 0, readCount);
                    readCount = responseStream.Read(buffer, 0, bufferSize);
                }
            }
            catch (WebException e)
            {
                Console.WriteLine(e.Message);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (response != null)
                {
                    response.Close();
                }
            }
        }
	}
}
