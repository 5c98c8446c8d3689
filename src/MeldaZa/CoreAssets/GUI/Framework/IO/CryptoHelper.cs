namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// This class helps us with creating a cryptographic key for our password and encrypting and decrypting it.
    /// </summary>
    public sealed class CryptoHelper : IDisposable
    {
        /// <summary>
        /// The constructor keeps the caller's arrays by reference, so Dispose zeroes the caller's
        /// own IV and salt. Any change the caller makes to them also changes the key and IV used
        /// here.
        /// </summary>
        private readonly byte[] vectorBytes;
        private readonly byte[] saltBytes;
        private readonly int keySize;

        /// <summary>
        /// Encrypt and Decrypt both derive the key with this count. Changing it makes earlier
        /// values fail to decrypt.
        /// </summary>
        private readonly int Iterations = 10;

        /// <summary>
        /// Initializes a new instance of the <see cref="CryptoHelper" /> class.
        /// </summary>
        /// <param name="keySize">The key size.</param>
        /// <param name="initializationVector">The initialization vector.</param>
        /// <param name="saltBytes">The salt bytes.</param>
        /// <exception cref="System.ArgumentNullException">
        /// initializationVector
        /// or
        /// saltBytes
        /// </exception>
        public CryptoHelper(int keySize, byte[] initializationVector, byte[] saltBytes)
        {
            if (initializationVector == null)
            {
                throw new ArgumentNullException("initializationVector");
            }

            if (saltBytes == null)
            {
                throw new ArgumentNullException("saltBytes");
            }

            // keySize is in bits and is not checked here. It must be a size the chosen algorithm
            // accepts, for example 256 for AES, which gives a 32-byte key.
            this.keySize = keySize;
            this.vectorBytes = initializationVector;
            this.saltBytes = saltBytes;
        }

        /// <summary>
        /// Gets the byte[] representation of the given generic type object.
        /// </summary>
        /// <typeparam name="TEncoding">The type of the encoding.</typeparam>
        /// <param name="value">The value.</param>
        /// <returns>The byte[] representation of the object.</returns>
        public static byte[] GetBytes<TEncoding>(string value)
          where TEncoding : Encoding, new()
        {
            return new TEncoding().GetBytes(value);
        }

        /// <summary>
        /// Encrypts the specified value using AES.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="password">The password.</param>
        /// <returns>The value converted to a string.</returns>
        public string Encrypt(string value, string password)
        {
            // This AES default must match the one in Decrypt for values to round-trip.
            return this.Encrypt<AesManaged>(value, password);
        }

        /// <summary>
        /// Encrypts the specified value with the given generic objet type.
        /// </summary>
        /// <typeparam name="T">The generic type.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="password">The password.</param>
        /// <returns>The value converted to a string.</returns>
        public string Encrypt<T>(string value, string password)
          where T : SymmetricAlgorithm, new()
        {
            byte[] valueBytes = GetBytes<UTF8Encoding>(value);

            byte[] encrypted;
            using (T cipher = new T())
            {
                // The same password, salt, iteration count and key size always give the same key,
                // which is what lets Decrypt rebuild it.
                Rfc2898DeriveBytes passwordBytes = new Rfc2898DeriveBytes(password, this.saltBytes, this.Iterations);
                byte[] keyBytes = passwordBytes.GetBytes(this.keySize / 8);

                // Decrypt sets the same mode, and the two must stay in step.
                cipher.Mode = CipherMode.CBC;

                using (ICryptoTransform encryptor = cipher.CreateEncryptor(keyBytes, this.vectorBytes))
                {
                    using (MemoryStream to = new MemoryStream())
                    {
                        using (CryptoStream writer = new CryptoStream(to, encryptor, CryptoStreamMode.Write))
                        {
                            writer.Write(valueBytes, 0, valueBytes.Length);
                            // FlushFinalBlock writes the last padded block, so the array must be
                            // taken after it. With the default PKCS7 padding and 16-byte AES
                            // blocks, 5 input bytes give 16 output bytes and 16 give 32.
                            writer.FlushFinalBlock();
                            encrypted = to.ToArray();
                        }
                    }
                }

                cipher.Clear();
            }

            // Decrypt expects exactly this Base64 form.
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// Decrypts the specified value using AES.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="password">The password.</param>
        /// <returns>The decrypted string value.</returns>
        public string Decrypt(string value, string password)
        {
            return this.Decrypt<AesManaged>(value, password);
        }

        /// <summary>
        /// Decrypts the specified value using the given generic type object.
        /// </summary>
        /// <typeparam name="T">The generic object type.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="password">The password.</param>
        /// <returns>The decrypted string value.</returns>
        public string Decrypt<T>(string value, string password)
          where T : SymmetricAlgorithm, new()
        {
            // Input that is not valid Base64 throws FormatException before any decryption.
            byte[] valueBytes = Convert.FromBase64String(value);

            byte[] decrypted;

            int decryptedByteCount;
            using (T cipher = new T())
            {
                Rfc2898DeriveBytes passwordBytes = new Rfc2898DeriveBytes(password, this.saltBytes, this.Iterations);
                byte[] keyBytes = passwordBytes.GetBytes(this.keySize / 8);
                cipher.Mode = CipherMode.CBC;

                using (ICryptoTransform decryptor = cipher.CreateDecryptor(keyBytes, this.vectorBytes))
                {
                    using (MemoryStream from = new MemoryStream(valueBytes))
                    {
                        using (CryptoStream reader = new CryptoStream(from, decryptor, CryptoStreamMode.Read))
                        {
                            // Padding only adds bytes, so the ciphertext length is enough room for
                            // the plaintext.
                            decrypted = new byte[valueBytes.Length];
                            decryptedByteCount = reader.Read(decrypted, 0, decrypted.Length);
                        }
                    }
                }

                cipher.Clear();
            }

            // Only the bytes read are decoded; the rest of the buffer stays zero.
            return Encoding.UTF8.GetString(decrypted, 0, decryptedByteCount);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // After Dispose the salt and IV are all zero, so this instance no longer reproduces
            // earlier keys.
            Array.Clear(this.saltBytes, 0, this.saltBytes.Length); // clear the salt from the memory
            Array.Clear(this.vectorBytes, 0, this.vectorBytes.Length); // clear the vector from the memory
        }
    }
}
