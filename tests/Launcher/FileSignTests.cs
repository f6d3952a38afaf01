/*
 * Checks that GetFileSignature is the MD5 of the file's bytes, compared in lower case so the case
 * of the returned hex does not matter.
 */
using System.IO;
using System.Text;
using Launcher;
using Xunit;

namespace Tests.Launcher
{
    public class FileSignTests
    {
        [Fact]
        public void GetFileSignatureIsTheMd5OfTheFileBytes()
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, Encoding.ASCII.GetBytes("hello world"));
            Assert.Equal("5eb63bbbe01eeed093cb22bb8f5acdc3", FileSign.GetFileSignature(path).ToLower());
            File.Delete(path);
        }
    }
}
