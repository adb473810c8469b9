/*
 * Recovers a plain-text password from a Base64 argument through two layers of decryption. The
 * first layer is RC4 keyed with RCKey, and its first output byte is discarded. The second is
 * AES-256 in CBC mode with PKCS7 padding, using AESKey and AESVec, and the result is read as
 * UTF-16 text. The constructor only stores the input; decryption runs again on every read of
 * PlainTextPassword. Empty input, and any failure during decoding or decryption, yields an empty
 * string instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace CYBETO.FormDesigner.Common.CommandLine
{
    /// <summary>
    /// パスワード取得クラス
    /// </summary>
    public class EncryptionPassword
    {
        /// <summary>
        /// 暗号化キー
        /// </summary>
        private static readonly byte[] RCKey = Encoding.ASCII.GetBytes("RC4-KEY-PLACEHOLDER");

        /// <summary>
        /// コード復号化キーのバイト配列(32)
        /// </summary>
        private static readonly byte[] AESKey = Encoding.ASCII.GetBytes("AES-KEY-PLACEHOLDER-0123456789AB");

        /// <summary>
        /// コードベクトルのバイト配列(16)
        /// </summary>
        private static readonly byte[] AESVec = { 0x00, 0x00, 0x00, 0x00,
                                                 0x00, 0x00, 0x00, 0x00,
                                                 0x00, 0x00, 0x00, 0x00,
                                                 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// 暗号化された文字列
        /// </summary>
        private string _EncryptionPassword;

        /// <summary>
        /// パスワード取得クラスのコンストラクタ
        /// </summary>
        /// <param name="encryptionPassword"></param>
        public EncryptionPassword(string encryptionPassword)
        {
            // Stored as given; nothing is checked until PlainTextPassword is read.
            _EncryptionPassword = encryptionPassword;
        }

        /// <summary>
        /// 復号化プロパティ取得用
        /// </summary>
        public string PlainTextPassword
        {
            get
            {
                // Not cached: every read repeats the Base64 decode and both decryption steps.
                return Decryption();
            }
        }

        /// <summary>
        /// 変換文字列から パスワード文字列取得
        /// </summary>
        /// <returns></returns>
        private string Decryption()
        {
            try
            {
                if (String.IsNullOrEmpty(_EncryptionPassword))
                {
                    return "";
                }
                //Base64文字列からバイト配列へ変換
                var cipherTextBytes = Convert.FromBase64String(_EncryptionPassword);
                //RC4により文字列を復号
                var rc4Decrypt = RC4Decrypt(RCKey, cipherTextBytes);
                //RC4で利用した先頭のフラグ部分を除去した配列
                var removedfrag = new byte[rc4Decrypt.Length - 1];
                //一つ目のフラグを除去
                Array.Copy(rc4Decrypt, 1, removedfrag, 0, rc4Decrypt.Length - 1);
                //RC4の復号化を利用した文字列からAES復号化を適用
                var result = AESDecrypt(removedfrag);
                return result;
            }
            catch (Exception)
            {
                // Every failure lands here and becomes "": invalid Base64, an empty decoded array
                // (which makes the copy length negative), or AES input whose length is not a
                // multiple of 16 or whose padding is invalid.
                return "";
            }
        }
        #region 復号化部
        private byte[] EncryptInitalize()
        {
            // RC4 key scheduling starts from the identity permutation 0 to 255. It makes 256
            // swaps, where j accumulates the current entry plus the next RCKey byte (cycling
            // through the key) and is masked to 0 to 255 by & 255.
            var s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            for (int i = 0, j = 0; i < 256; i++)
            {
                j = (j + RCKey[i % RCKey.Length] + s[i]) & 255;
                Swap(s, i, j);
            }
            return s;
        }

        private byte[] RC4Decrypt(byte[] key, IEnumerable<byte> data)
        {
            // A fresh permutation is built on every call, so each decryption starts the keystream
            // from its beginning.
            var s = EncryptInitalize();

            int i = 0;
            int j = 0;

            // The captured i and j advance once per byte, so the output depends on byte order;
            // ToArray runs the lazy Select exactly once, in sequence. XOR with the same keystream
            // both encrypts and decrypts.
            return data.Select((b) =>
            {
                i = (i + 1) & 255;
                j = (j + s[i]) & 255;

                Swap(s, i, j);

                // Each keystream byte is s[(s[i] + s[j]) & 255], taken after the swap.
                return (byte)(b ^ s[(s[i] + s[j]) & 255]);
            }).ToArray();
        }

        private void Swap(byte[] s, int i, int j)
        {
            var c = s[i];

            s[i] = s[j];
            s[j] = c;
        }
        #endregion
        #region AES復号化部
        private string AESDecrypt(byte[] ciphertext)
        {
            // Create an Aes object
            // with the specified key and IV.
            using (Aes aesAlg = new AesCryptoServiceProvider())
            {
                aesAlg.BlockSize = 128;
                aesAlg.KeySize = 256;
                aesAlg.Mode = CipherMode.CBC;
                aesAlg.Padding = PaddingMode.PKCS7;
                // The key must be 32 bytes to match the 256-bit KeySize set above, and the IV 16
                // bytes to match the 128-bit block.
                aesAlg.Key = AESKey;
                aesAlg.IV = AESVec;

                // Create a decrytor to perform the stream transform.
                using (ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV))
                {
                    // Decrypt the bytes to a string.
                    byte[] sourceOuput =
                         decryptor.TransformFinalBlock(
                         ciphertext, 0, ciphertext.Length);
                    // Encoding.Unicode decodes the bytes as UTF-16 little-endian, so ordinary
                    // characters take two bytes each.
                    string result = Encoding.Unicode.GetString(sourceOuput.ToArray());
                    return result;
                }
            }
        }
        #endregion
    }
}
