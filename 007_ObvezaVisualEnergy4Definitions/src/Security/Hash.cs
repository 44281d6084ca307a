/*
 * Hashes salted text with a hash algorithm chosen when the object is built, and returns the digest
 * as Base64. Each constructor picks one algorithm instance. Encrypt appends Salt to the input,
 * encodes it as ASCII, hashes it and Base64-encodes the bytes. Dispose clears and releases the
 * algorithm.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Security
{
    public class Hash : IDisposable
    {
        #region Hash providers
        public enum ServiceProviderEnum
        {
            Sha1,
            Sha256,
            Sha384,
            Sha512,
            Md5
        }
        private readonly HashAlgorithm mCryptoService;
        #endregion

        #region Public hashing routines
        public Hash()
        {
            mCryptoService = new SHA1Managed();
        }

        public Hash(ServiceProviderEnum serviceProvider)
        {
            // Only the five enum members are handled; any other value leaves mCryptoService null,
            // so Encrypt would then throw.
            switch (serviceProvider)
            {
                case ServiceProviderEnum.Md5:
                    mCryptoService = new MD5CryptoServiceProvider();
                    break;

                case ServiceProviderEnum.Sha1:
                    mCryptoService = new SHA1Managed();
                    break;

                case ServiceProviderEnum.Sha256:
                    mCryptoService = new SHA256Managed();
                    break;

                case ServiceProviderEnum.Sha384:
                    mCryptoService = new SHA384Managed();
                    break;

                case ServiceProviderEnum.Sha512:
                    mCryptoService = new SHA512Managed();
                    break;
            }
        }
        public Hash(string serviceProviderName)
        {
            try
            {
                // The name is upper-cased first, so "sha256" is looked up as "SHA256". An unknown
                // name makes CreateFromName return null, and a null name throws from ToUpper.
                mCryptoService = (HashAlgorithm)CryptoConfig.CreateFromName(serviceProviderName.ToUpper());
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Appended after the plain text before hashing; a null Salt adds nothing.
        /// </summary>
        public string Salt { get; set; }
        /// <summary>Hashes the specified plain text.</summary>
        /// <param name="plainText">The plain text.</param>
        /// <returns>The Base64 encoded hash value.</returns>
        public virtual string Encrypt(string plainText)
        {
            // Return Base64 encoded string
            byte[] hashValue = mCryptoService.ComputeHash(Encoding.ASCII.GetBytes(plainText + Salt));
            // The whole digest is encoded; for example, a 32-byte SHA-256 digest gives 44 Base64
            // characters.
            return Convert.ToBase64String(hashValue, 0, hashValue.Length);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (!disposing || mCryptoService == null) return;
            try
            {
                // Clear runs before Dispose; any exception from either call is swallowed.
                mCryptoService.Clear();
                mCryptoService.Dispose();
            }
            catch { }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
