/*
 * Converts objects to and from JSON (as UTF-8 bytes or a stream) and BSON (as bytes or a stream)
 * through Json.NET. Every method is static and stands alone. The only shared state is a settings
 * object that makes byte-array JSON deserialization skip nulls. The stream overloads close the
 * reader they build even when deserialization throws, and closing that reader also closes the
 * caller's stream.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.IO;
using System.Text;

namespace DataKit
{
    static public class SerializeIO
    {
        /// <summary>
        /// Only the byte-array JSON overload uses these settings. A null JSON value leaves the
        /// target member untouched instead of assigning null to it.
        /// </summary>
        static JsonSerializerSettings _JSS = new JsonSerializerSettings()
        {
            NullValueHandling = NullValueHandling.Ignore //null값 처리
        };

        static public byte[] JsonSerialize(object DataObj)
        {
            // Uses default settings rather than _JSS, so members holding null are written out as
            // JSON nulls.
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(DataObj));
        }
        static public T JsonDeSerialize<T>(byte[] DataArray) where T : class
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(DataArray), _JSS);
        }
        static public T JsonDeSerialize<T>(Stream DataStream) where T : class
        {
            StreamReader SR = new StreamReader(DataStream);
            JsonTextReader JTR = new JsonTextReader(SR);
            T OutData;
            try
            {
                // A fresh serializer with the same null rule as _JSS. It reads tokens straight
                // from the stream without first building the whole text as a string.
                OutData = new JsonSerializer()
                {
                    NullValueHandling = NullValueHandling.Ignore
                }.Deserialize<T>(JTR);
            }
            finally
            {
                JTR.Close();
                JTR = null;
                SR.Close();
                SR = null;
            }

            return OutData;
        }

        static public byte[] BsonSerialize(object DataObj)
        {
            MemoryStream MS = new MemoryStream();
            BsonWriter BW = new BsonWriter(MS);

            JsonSerializer JS = new JsonSerializer();
            JS.Serialize(BW, DataObj);

            // The bytes are copied out of the MemoryStream before the writer and the stream are
            // closed.
            byte[] OutArray = MS.ToArray();

            BW.Close();
            BW = null;

            MS.Close();
            MS = null;

            return OutArray;
        }
        static public T BsonDeSerialize<T>(byte[] DataArray) where T : class
        {
            // Wraps the array without copying it, so the BSON document must start at its first
            // byte.
            MemoryStream MS = new MemoryStream(DataArray);
            BsonReader BR = new BsonReader(MS);

            JsonSerializer JS = new JsonSerializer();
            T OutData = JS.Deserialize<T>(BR);

            BR.Close();
            BR = null;

            MS.Close();
            MS = null;

            return OutData;
        }
        static public T BsonDeSerialize<T>(Stream DataStream) where T : class
        {
            // Reads from the stream's current position. The finally block closes the reader, and
            // the caller's stream with it.
            BsonReader BR = new BsonReader(DataStream);

            JsonSerializer JS = new JsonSerializer();
            T OutData;
            try
            {
                OutData = JS.Deserialize<T>(BR);
            }
            finally
            {
                BR.Close();
                BR = null;
            }

            return OutData;
        }
    }
}
