using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using CYBETO.FormDesigner.Common.CommandLine;
using Xunit;

namespace SPFormDesigner.Tests
{
    /// <summary>
    /// The start job: the command line the program is started with.
    /// </summary>
    public class CommandLineInfoTests
    {
        /// <summary>
        /// Encrypts a password the way the caller of SPFormDesigner does: AES-256-CBC of the UTF-16 text,
        /// a flag byte in front, RC4 over the whole, Base64.
        /// </summary>
        private static string Encrypt(string plain)
        {
            byte[] aes;
            using (var alg = new AesCryptoServiceProvider { KeySize = 256, Mode = CipherMode.CBC, Padding = PaddingMode.PKCS7 })
            using (var enc = alg.CreateEncryptor(Encoding.ASCII.GetBytes("AES-KEY-PLACEHOLDER-0123456789AB"), new byte[16]))
            {
                byte[] data = Encoding.Unicode.GetBytes(plain);
                aes = enc.TransformFinalBlock(data, 0, data.Length);
            }
            byte[] flagged = new byte[] { 1 }.Concat(aes).ToArray();
            byte[] key = Encoding.ASCII.GetBytes("RC4-KEY-PLACEHOLDER");
            var s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + key[i % key.Length] + s[i]) & 255;
                var t = s[i]; s[i] = s[j]; s[j] = t;
            }
            int x = 0, y = 0;
            byte[] rc4 = flagged.Select(b =>
            {
                x = (x + 1) & 255;
                y = (y + s[x]) & 255;
                var t = s[x]; s[x] = s[y]; s[y] = t;
                return (byte)(b ^ s[(s[x] + s[y]) & 255]);
            }).ToArray();
            return Convert.ToBase64String(rc4);
        }

        [Fact]
        public void StartArgumentsGiveThePathsAndThePlainPassword()
        {
            var info = new CommandLineInfo(new[] { @"C:\app\SPFormDesigner.exe", "form.pdf", "/finf", "form.xml", "/mfinf", "layout.xml", "/pw", Encrypt("s3cret") });

            Assert.Equal("form.pdf", info.ReadPDFPath);
            Assert.Equal("form.xml", info.ReadXMLPath);
            Assert.Equal("layout.xml", info.ReadMobileLayoutXMLPath);
            Assert.Equal("s3cret", info.PlainTextPassword);
        }

        [Fact]
        public void ExtraArgumentsPassToTheViewerSeparated()
        {
            var info = new CommandLineInfo(new[] { "SPFormDesigner.exe", "form.pdf", "/finf", "form.xml", "/a", "b" });

            Assert.Equal("/a b", info.ViewerPresentParam);
        }

        [Fact]
        public void AnOddArgumentCountKeepsOnlyThePdf()
        {
            var info = new CommandLineInfo(new[] { "SPFormDesigner.exe", "form.pdf", "/finf" });

            Assert.Equal("form.pdf", info.ReadPDFPath);
            Assert.Equal("", info.ReadXMLPath);
        }

        [Fact]
        public void APasswordThatIsNotBase64GivesAnEmptyPassword()
        {
            var info = new CommandLineInfo(new[] { "SPFormDesigner.exe", "form.pdf", "/pw", "not*base64" });

            Assert.Equal("", info.PlainTextPassword);
        }
    }
}
