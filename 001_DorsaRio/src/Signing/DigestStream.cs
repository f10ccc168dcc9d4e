/*
 * Computes a SHA-256 digest from bytes written singly or by range. If a non-empty preset was
 * supplied, ToByteArray returns the preset in place of the computed hash. The last result is kept
 * until Reset clears it along with the digest state.
 */
using System;
using App.Localization;
using Signing2;

namespace Signing
{
    using ContentDigest = Org.BouncyCastle.Crypto.Digests.Sha256Digest;

    internal class DigestStream : IContentDigest
    {
        private readonly ContentDigest digest;
        private byte[] result;
        private byte[] preset;

        public DigestStream(byte[] presetValue)
        {
            digest = new ContentDigest();
            preset = presetValue;
        }

        private byte[] PresetValue
        {
            get => preset;
            set => preset = value;
        }

        public void Write(ReadOnlySpan<byte> data)
        {
        }

        public string GetContentType() => LookupTable.CachedString520();

        public void WriteByte(byte value)
        {
            digest.Update(value);
        }

        public void WriteBytes(byte[] buffer,
            int offset,
            int count)
        {
            digest.BlockUpdate(buffer,
                offset,
                count);
        }

        public byte[] ToByteArray()
        {
            // The null-conditional makes a null preset compare as false, so both null and empty
            // presets fall through to the real digest.
            if (PresetValue?.Length > 0)
            {
                result = PresetValue;
                return PresetValue;
            }

            byte[] output = new byte[digest.GetDigestSize()];
            digest.DoFinal(output, 0);
            result = output;
            return result;
        }

        public void Reset()
        {
            result = null;
            digest.Reset();
        }
    }
}
