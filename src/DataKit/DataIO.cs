namespace DataKit
{
    using System;
    using System.IO;

    using UnityEngine;

    /// <summary>
    /// Local save files under Application.persistentDataPath, written and read through Packer with
    /// the converter the caller gives.
    /// </summary>
    public static class DataIO
    {
        public static string LocalPath
        {
            get { return Application.persistentDataPath; }
        }

        //==========================================================
        /// <summary>
        /// Packs DataObj (JSON, then ConvertWork, then the Packer header) into the file.
        /// </summary>
        public static bool SaveData(string FileName, object DataObj, Func<byte[], byte[]> ConvertWork = null)
        {
            try
            {
                File.WriteAllBytes(Path.Combine(LocalPath, FileName), Packer.Packing_Convert(ConvertWork, DataObj));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //==========================================================
        /// <summary>
        /// Returns null when the file is missing or cannot be unpacked, converted or parsed.
        /// </summary>
        public static T LoadData<T>(string FileName, Func<byte[], byte[]> ConvertWork = null) where T : class
        {
            try
            {
                string FilePath = Path.Combine(LocalPath, FileName);

                if (!File.Exists(FilePath))
                    return null;

                return Packer.UnPacking_Convert<T>(ConvertWork, File.ReadAllBytes(FilePath));
            }
            catch (Exception)
            {
                return null;
            }
        }

        //==========================================================
        /// <summary>
        /// The file's bytes as they are (a packed save file for the cloud), or null when missing.
        /// </summary>
        public static byte[] LoadBinaryData(string FileName)
        {
            string FilePath = Path.Combine(LocalPath, FileName);

            return File.Exists(FilePath) ? File.ReadAllBytes(FilePath) : null;
        }

        //==========================================================
        public static void SaveBinaryData(string FileName, byte[] DataArray)
        {
            File.WriteAllBytes(Path.Combine(LocalPath, FileName), DataArray);
        }

        //==========================================================
        public static void DeleteFile(string FileName)
        {
            string FilePath = Path.Combine(LocalPath, FileName);

            if (File.Exists(FilePath))
                File.Delete(FilePath);
        }

        //==========================================================
        public static bool FileExists(string FileName)
        {
            return File.Exists(Path.Combine(LocalPath, FileName));
        }
    }
}
