// Stand-in for lz4net's LZ4.LZ4Codec: raw LZ4 blocks (no frame, no length prefix), handing on to
// K4os.Compression.LZ4's LZ4Codec. Encode is the fast level, EncodeHC the high-compression one.
using K4 = K4os.Compression.LZ4;

namespace LZ4
{
    public static class LZ4Codec
    {
        public static byte[] Encode(byte[] input, int inputOffset, int inputLength) { return Encode(input, inputOffset, inputLength, K4.LZ4Level.L00_FAST); }

        public static byte[] EncodeHC(byte[] input, int inputOffset, int inputLength) { return Encode(input, inputOffset, inputLength, K4.LZ4Level.L09_HC); }

        /// <summary>Decodes a block that must give exactly outputLength bytes.</summary>
        public static byte[] Decode(byte[] input, int inputOffset, int inputLength, int outputLength)
        {
            if (inputLength < 0)
                inputLength = input.Length - inputOffset;
            var output = new byte[outputLength];
            if (outputLength == 0)
                return output;
            int length = K4.LZ4Codec.Decode(input, inputOffset, inputLength, output, 0, outputLength);
            if (length != outputLength)
                throw new System.ArgumentException("outputLength is not valid");
            return output;
        }

        private static byte[] Encode(byte[] input, int inputOffset, int inputLength, K4.LZ4Level level)
        {
            if (inputLength < 0)
                inputLength = input.Length - inputOffset;
            var output = new byte[K4.LZ4Codec.MaximumOutputSize(inputLength)];
            int length = K4.LZ4Codec.Encode(input, inputOffset, inputLength, output, 0, output.Length, level);
            if (length < 0)
                throw new System.InvalidOperationException("LZ4 block encoding failed");
            System.Array.Resize(ref output, length);
            return output;
        }
    }
}
