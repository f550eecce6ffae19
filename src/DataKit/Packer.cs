namespace DataKit
{
    using System;

    using UnityEngine;

    public static class Packer
    {
        /// <summary>
        /// The layout is a 4-byte little-endian original length (on usual platforms), then the LZ4
        /// block.
        /// </summary>
        private const byte PH_Size = 4;//byte[0, 1, 2, 3] DataOrigin of Data Size Save
        private const byte PH_NonSize = 1;
        private const byte PH_Size_Type = 5;//byte[0] NetWorkWorkType And byte[1, 2, 3, 4] DataOrigin Size Save
        private const byte PH_NonSize_Type = 2;
        /// <summary>
        /// The marker 255 in the header byte means the payload is raw, and it is also the
        /// threshold: bodies of 254 bytes or fewer are stored raw (see IsRawLength).
        /// </summary>
        private const byte PackingMinSize = 255;//Uncompressed Data Marker [255]

        /// <summary>
        /// Bodies of 254 bytes or fewer are stored raw. So are bodies whose length has the low
        /// byte 255 (255, 511, ...), since that byte heads the length a compressed body would carry.
        /// </summary>
        private static bool IsRawLength(int Length)
        {
            return Length < PackingMinSize || (byte)Length == PackingMinSize;
        }

        //==========================================================
        /// <summary>
        /// 네트워크 통신용 SubmitWork : Byte Data Convert For upload
        /// JsonSerialize - Object to Binary Data Format Method
        ///
        /// Packingstart Work - Lz4 Compression Call Byte[] Array
        /// </summary>
        /// <param name="DataObj">NetworkManager Request Target Object</param>
        /// <param name="HeightCompression">Whether to use height Compression[Default = None Compression]</param>
        public static byte[] Packing(object DataObj, bool HeightCompression = false)
        {
            return Packing_Convert(null, DataObj, HeightCompression);
        }

        //==========================================================
        /// <summary>
        /// => Serialize - CompressionProcess, HeightCompression State 
        /// 
        /// Similar to Packing but ConvertWork For DataConverting Convert is performed in advance.
        /// </summary>
        public static byte[] Packing_Convert(Func<byte[], byte[]> ConvertWork, object DataObj, bool HeightCompression = false)
        {
            byte[] byteMainData = SerializeIO.JsonSerialize(DataObj);

            if (ConvertWork != null)
            {
                byteMainData = ConvertWork(byteMainData);
            }

            byte[] byteResult;

            // Example: a 10-byte body becomes 11 bytes, marker then raw data; a 300-byte body
            // becomes a 4-byte length of 300 followed by the LZ4 block.
            if (IsRawLength(byteMainData.Length))
            {
                byteResult = new byte[PH_NonSize + byteMainData.Length];
                System.Buffer.BlockCopy(byteMainData, 0, byteResult, PH_NonSize, byteMainData.Length);

                // The reader tells raw from compressed by this byte alone.
                byteResult[0] = PackingMinSize;
            }
            else
            {
                byte[] Encodes = HeightCompression ? LZ4.LZ4Codec.EncodeHC(byteMainData, 0, byteMainData.Length) : LZ4.LZ4Codec.Encode(byteMainData, 0, byteMainData.Length);

                byteResult = new byte[PH_Size + Encodes.Length];
                System.Buffer.BlockCopy(Encodes, 0, byteResult, PH_Size, Encodes.Length);

                // The decoder needs the original length to size its output buffer.
                byte[] intbytes = BitConverter.GetBytes(byteMainData.Length);

                byteResult[0] = intbytes[0];
                byteResult[1] = intbytes[1];
                byteResult[2] = intbytes[2];
                byteResult[3] = intbytes[3];
            }

            return byteResult;
        }

        //==========================================================
        /// <summary>
        /// 네트워크 통신용 SubmitWork : NetworkWork Type을 앞에 붙여 Byte Data Convert
        /// 
        /// Lz4 Compression - Call Byte[] Array Method
        /// </summary>
        /// <param name="WorkType">Not null NetworkWork Type 1Byte 추가 Asignment</param>
        /// <param name="HeightCompression">Whether to use height Compression[Default = None Compression]</param>
        public static byte[] Packing(object DataObj, byte WorkType, bool HeightCompression = false)
        {
            return Packing_Convert(null, DataObj, WorkType, HeightCompression);
        }

        //==========================================================
        /// <summary>
        /// summary <inheritdoc cref="Packing(object, byte, bool)"/>
        /// </summary>
        public static byte[] Packing_Convert(Func<byte[], byte[]> ConvertWork, object DataObj, byte WorkType, bool HeightCompression = false)
        {
            byte[] byteMainData = SerializeIO.JsonSerialize(DataObj);

            if (ConvertWork != null)
            {
                byteMainData = ConvertWork(byteMainData);
            }

            byte[] byteResult;

            if (IsRawLength(byteMainData.Length))
            {
                byteResult = new byte[PH_NonSize_Type + byteMainData.Length];
                System.Buffer.BlockCopy(byteMainData, 0, byteResult, PH_NonSize_Type, byteMainData.Length);

                // The work-type byte comes before the marker, so the reader must pass
                // IsWorkTypeAdd to look at byte 1.
                byteResult[0] = WorkType;
                byteResult[1] = PackingMinSize;
            }
            else
            {
                byte[] byteCompressed = HeightCompression ? LZ4.LZ4Codec.EncodeHC(byteMainData, 0, byteMainData.Length) : LZ4.LZ4Codec.Encode(byteMainData, 0, byteMainData.Length);

                byteResult = new byte[PH_Size_Type + byteCompressed.Length];
                System.Buffer.BlockCopy(byteCompressed, 0, byteResult, PH_Size_Type, byteCompressed.Length);
                byte[] intbytes = System.BitConverter.GetBytes(byteMainData.Length);

                byteResult[0] = WorkType;
                byteResult[1] = intbytes[0];
                byteResult[2] = intbytes[1];
                byteResult[3] = intbytes[2];
                byteResult[4] = intbytes[3];
            }

            return byteResult;
        }

        //==========================================================
        /// <summary>
        /// summary <inheritdoc cref="UnPacking(byte[], bool)"/>
        /// </summary>
        public static T UnPacking_Convert<T>(Func<byte[], byte[]> ConvertWork, byte[] BinData, bool IsWorkTypeAdd = false) where T : class
        {
            byte _PH_Size;
            byte _PH_NonSize;
            byte strat;

            //If you add a NetworkWorkType
            if (IsWorkTypeAdd)
            {
                _PH_Size = PH_Size_Type;
                _PH_NonSize = PH_NonSize_Type;
                strat = 1;
            }
            else
            {
                _PH_Size = PH_Size;
                _PH_NonSize = PH_NonSize;
                strat = 0;
            }

            // The caller must know whether a work-type byte is present; the header cannot tell.
            if (BinData[strat] == PackingMinSize)
            {
                // Guarantees the slice length below is not negative; a packet that is only the
                // header gives an empty body.
                if (BinData.Length < _PH_NonSize)
                {
                    return null;
                }

                byte[] byteUnCompression = new byte[BinData.Length - _PH_NonSize];
                System.Buffer.BlockCopy(BinData, _PH_NonSize, byteUnCompression, 0, byteUnCompression.Length);

                return SerializeIO.JsonDeSerialize<T>(ConvertWork == null ? byteUnCompression : ConvertWork(byteUnCompression));
            }
            else
            {
                if (BinData.Length < _PH_Size)
                {
                    return null;
                }

                // Reads the original length at the header offset (0, or 1 after a work-type byte),
                // in the platform's byte order, as Packing wrote it.
                int intOriLength = BitConverter.ToInt32(BinData, strat);

                // A corrupt length could otherwise ask LZ4 for a huge output buffer.
                if (!IsValidOriginLength(intOriLength, BinData.Length - _PH_Size))
                {
                    return null;
                }

                return SerializeIO.JsonDeSerialize<T>(
                    ConvertWork == null ?
                    //Decompression byte Array
                    LZ4.LZ4Codec.Decode(BinData, _PH_Size, BinData.Length - _PH_Size, intOriLength)
                    :
                    ConvertWork(
                        //Decompression byte Array
                        LZ4.LZ4Codec.Decode(BinData, _PH_Size, BinData.Length - _PH_Size, intOriLength)
                        ));
            }
        }

        //==========================================================
        public static T UnPacking<T>(byte[] BinData, bool IsWorkTypeAdd = false) where T : class
        {
            return UnPacking_Convert<T>(null, BinData, IsWorkTypeAdd);
        }

        //==========================================================
        /// <summary>
        /// byte -> byte
        /// Stream Packing Conventional Version
        /// Compression Implementation Only
        /// </summary>
        /// <param name="DataArray">입력 Source</param>
        /// <param name="HeightCompression">Compression Mode</param>
        public static byte[] Packing(byte[] DataArray, bool HeightCompression = false)
        {
            byte[] byteResult;

            // Same layout as the object version, for callers that have already serialized their
            // data.
            if (IsRawLength(DataArray.Length))
            {
                byteResult = new byte[PH_NonSize + DataArray.Length];
                System.Buffer.BlockCopy(DataArray, 0, byteResult, PH_NonSize, DataArray.Length);

                byteResult[0] = PackingMinSize;
            }
            else
            {
                byte[] byteCompressed = HeightCompression ? LZ4.LZ4Codec.EncodeHC(DataArray, 0, DataArray.Length) : LZ4.LZ4Codec.Encode(DataArray, 0, DataArray.Length);

                byteResult = new byte[PH_Size + byteCompressed.Length];
                System.Buffer.BlockCopy(byteCompressed, 0, byteResult, PH_Size, byteCompressed.Length);

                byte[] intbytes = System.BitConverter.GetBytes(DataArray.Length);

                byteResult[0] = intbytes[0];
                byteResult[1] = intbytes[1];
                byteResult[2] = intbytes[2];
                byteResult[3] = intbytes[3];
            }

            return byteResult;
        }

        /// <summary>
        /// 네트워크 통신용 Manual Work Method
        /// 
        /// byte[0] = NetworkWork Type, byte[1~4] Data Origin Size
        /// byte[5 and over] = Data Content Save
        /// 
        /// => Only Compression Process
        /// </summary>
        /// <param name="DataArray">Conversion Data Source</param>
        /// <param name="WorkType">Not null 1Byte NetworkWork Type Added</param>
        /// <param name="HeightCompression">Compression Mode State</param>
        public static byte[] ManualPacking(byte[] DataArray, byte WorkType, bool HeightCompression = false)
        {

            byte[] byteResult;

            if (IsRawLength(DataArray.Length))
            {
                byteResult = new byte[PH_NonSize_Type + DataArray.Length];
                System.Buffer.BlockCopy(DataArray, 0, byteResult, PH_NonSize_Type, DataArray.Length);

                byteResult[0] = WorkType;
                byteResult[1] = PackingMinSize;
            }
            else
            {
                byte[] byteCompressed = HeightCompression ? LZ4.LZ4Codec.EncodeHC(DataArray, 0, DataArray.Length) : LZ4.LZ4Codec.Encode(DataArray, 0, DataArray.Length);

                byteResult = new byte[PH_Size_Type + byteCompressed.Length];
                System.Buffer.BlockCopy(byteCompressed, 0, byteResult, PH_Size_Type, byteCompressed.Length);

                byte[] intbytes = System.BitConverter.GetBytes(DataArray.Length);

                byteResult[0] = WorkType;
                byteResult[1] = intbytes[0];
                byteResult[2] = intbytes[1];
                byteResult[3] = intbytes[2];
                byteResult[4] = intbytes[3];
            }

            return byteResult;
        }

        //==========================================================
        /// <summary>
        /// byte -> byte
        /// Stream Unpacking Conventional Version
        /// </summary>
        public static byte[] UnPacking(byte[] BinData, bool IsWorkTypeAdd = false)
        {
            byte _PH_Size;
            byte _PH_NonSize;
            byte strat;

            if (IsWorkTypeAdd)
            {
                _PH_Size = PH_Size_Type;
                _PH_NonSize = PH_NonSize_Type;
                strat = 1;
            }
            else
            {
                _PH_Size = PH_Size;
                _PH_NonSize = PH_NonSize;
                strat = 0;
            }

            if (BinData[strat] == PackingMinSize)
            {
                if (BinData.Length < _PH_NonSize)
                {
                    return null;
                }

                byte[] byteUnCompression = new byte[BinData.Length - _PH_NonSize];
                System.Buffer.BlockCopy(BinData, _PH_NonSize, byteUnCompression, 0, byteUnCompression.Length);

                return byteUnCompression;
            }
            else
            {
                if (BinData.Length < _PH_Size)
                {
                    return null;
                }

                int intOriLength = BitConverter.ToInt32(BinData, strat);

                if (!IsValidOriginLength(intOriLength, BinData.Length - _PH_Size))
                {
                    return null;
                }

                //축소 된 바이트 Array 압축 해제
                return LZ4.LZ4Codec.Decode(BinData, _PH_Size, BinData.Length - _PH_Size, intOriLength);
            }
        }

        //==========================================================
        /// <summary>
        /// byte[] - Compression Data Convert ByteData
        /// </summary>
        public static byte[] Get_ByteData(byte[] BinData, bool IsWorkTypeAdd = false)
        {
            byte _PH_Size;
            byte _PH_NonSize;
            byte strat;

            if (IsWorkTypeAdd)
            {
                _PH_Size = PH_Size_Type;
                _PH_NonSize = PH_NonSize_Type;
                strat = 1;
            }
            else
            {
                _PH_Size = PH_Size;
                _PH_NonSize = PH_NonSize;
                strat = 0;
            }

            if (BinData[strat] == PackingMinSize)
            {
                if (BinData.Length < _PH_NonSize)
                {
                    return null;
                }

                byte[] byteUnCompression = new byte[BinData.Length - _PH_NonSize];
                System.Buffer.BlockCopy(BinData, _PH_NonSize, byteUnCompression, 0, byteUnCompression.Length);

                return byteUnCompression;
            }
            else
            {
                if (BinData.Length < _PH_Size)
                {
                    return null;
                }

                int intOriLength = BitConverter.ToInt32(BinData, strat);

                if (!IsValidOriginLength(intOriLength, BinData.Length - _PH_Size))
                {
                    return null;
                }

                //Decompression byte Array
                return LZ4.LZ4Codec.Decode(BinData, _PH_Size, BinData.Length - _PH_Size, intOriLength);
            }
        }

        /// <summary>
        /// This takes raw JSON bytes, with no header; unpack first.
        /// </summary>
        public static T Get_DeSerialize<T>(byte[] BinData) where T : class
        {
            return SerializeIO.JsonDeSerialize<T>(BinData);
        }

        //==========================================================
        /// <summary>
        /// An LZ4 block expands at most about 255 times its compressed size
        /// </summary>
        private static bool IsValidOriginLength(int OriLength, int CompressedLength)
        {
            // Example: 100 compressed bytes allow an original of up to 25,500 bytes; the long cast
            // keeps the product from overflowing.
            return 0 <= OriLength && CompressedLength > 0 && OriLength <= (long)CompressedLength * 255L;
        }
    }
}
