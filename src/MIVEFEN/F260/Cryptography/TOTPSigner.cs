using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace MIVEFEN.F260.Cryptography
{
    /// <summary>
    /// Builds a version signature of the form salt + Base64(HMAC-SHA1(secret + id, salt + version +
    /// counter)). Here counter is the unix time divided by the interval, so the signature changes
    /// each time that interval rolls over.
    /// </summary>
    public static class TOTPSigner
    {
        /// <summary>
        /// A single shared generator is used by every call.
        /// </summary>
        static RandomNumberGenerator rng = RandomNumberGenerator.Create();

        public static SignedVersion SignAppVersion(int version, string secret, string id, DateTime date, int interval = 30)
        {
            // 12 bytes is a multiple of 3, so the Base64 salt is always exactly 16 characters with
            // no padding. The verifier can take the first 16 characters of sig as the salt.
            var bytes = new byte[12];

            rng.GetBytes(bytes);

            var salt = Convert.ToBase64String(bytes);
            // The key is the ASCII bytes of secret followed by id. Any non-ASCII characters become
            // '?', so different such inputs can produce the same key.
            var key = Encoding.ASCII.GetBytes(secret + id);

            // Create an HMACSHA1 object
            HMACSHA1 hmac = new HMACSHA1(key);

            // Convert to unix time
            var timeSpan = (date - new DateTime(1970, 1, 1));
            // The date's Kind is ignored: the value is measured from 1970-01-01 as given, so
            // callers should pass UTC. For example, 90 seconds after the epoch with interval 30
            // gives a counter of 3.
            int unixTime = (int)timeSpan.TotalSeconds;

            // Devide by interval for a counter value
            int counter = unixTime / (interval != 0 ? interval : 1);

            // Create a fixed timestamp using the counter value
            string hashMessage = string.Format("{0}{1}{2}", salt, version, counter);

            // The HMAC-SHA1 output is 20 bytes, which is 28 Base64 characters, so sig is always 44
            // characters long: 16 for the salt and 28 for the hash.
            var sig = salt + Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(hashMessage)));

            return new SignedVersion { v = version, sig = sig };
        }
    }
}
