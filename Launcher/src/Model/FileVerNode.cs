/*
 * One version-list entry: download base URL, relative path with an encrypted file name, expected
 * signature, and size in bytes. The parameterless constructor lets XmlSerializer create instances.
 */
namespace Launcher.Model
{
    public class FileVerNode
    {
        public string FileUrl { get; set; }
        public string FilePath { get; set; }
        public string FileSign { get; set; }
        public long FileSize { get; set; }


        public FileVerNode() { }

        public FileVerNode(string fileUrl, string filePath, string fileSign, long fileSize)
        {
            FileUrl = fileUrl;
            FilePath = filePath;
            FileSign = fileSign;
            FileSize = fileSize;

        }
    }
}
