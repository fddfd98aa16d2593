/*
 * Compresses and decompresses byte arrays and strings through SharpZipLib streams, choosing BZip2,
 * GZip or a one-entry Zip container from the static CompressionProvider field. Compress and
 * DeCompress send data through OutputStream and InputStream, which read that field on each call,
 * so both ends must run with the same setting; a value matched by no case falls back to GZip. The
 * string helpers add UTF-16 or UTF-8 encoding and Base64 on top. Other methods zip one file to
 * disk, or decode GZip or Zip payloads into text, and several of them return an empty string on
 * any error instead of throwing.
 */
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Pro.PromotePlatformSogou
{
    public class MyCompression
    {
        /// <summary>
        /// Shared by every caller and thread. Changing it between a Compress and the matching
        /// DeCompress makes the second call pick a different format, and the decompression then
        /// fails.
        /// </summary>
        public static CompressionType CompressionProvider;

        public static byte[] Compress(byte[] bytesToCompress)
        {
            byte[] buffer = null;
            using (MemoryStream stream = new MemoryStream())
            {
                // The inner using has to close the compression stream before ToArray below runs.
                // Trailers such as the GZip footer or the Zip central directory are written only
                // on close, so reading the buffer earlier would give a cut-off archive. ToArray
                // still works after the MemoryStream itself is closed.
                using (Stream stream2 = OutputStream(stream))
                {
                    // A null array throws here. An empty array still produces a valid header-only
                    // output.
                    stream2.Write(bytesToCompress, 0, bytesToCompress.Length);
                }
                buffer = stream.ToArray();
            }
            return buffer;
        }

        public static string Compress(string stringToCompress)
        {
            // Gives Base64 text of the UTF-16 bytes, the form that the instance DECompress(string)
            // reverses.
            byte[] bytesToCompress = CompressToByte(stringToCompress);
            return Convert.ToBase64String(bytesToCompress);
        }

        public static byte[] CompressToByte(string stringToCompress)
        {
            // Encoding.Unicode is UTF-16 little-endian, so "ab" becomes 4 bytes before
            // compression. Whoever decompresses must decode with the same encoding.
            byte[] bytes = Encoding.Unicode.GetBytes(stringToCompress);
            return Compress(bytes);
        }

        public static byte[] CompressToByteUtf8(string stringToCompress)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(stringToCompress);
            return Compress(bytes);
        }

        public string DECompress(string valueToDecompress)
        {
            // This is an instance method, unlike the rest of the class. It trims whitespace,
            // decodes Base64, decompresses with the current provider and reads the result as
            // UTF-16.
            string str = string.Empty;
            if (valueToDecompress == null)
            {
                throw new ArgumentNullException("stringToDecompress", "You tried to use an empty string");
            }
            try
            {
                byte[] bytesToDecompress = Convert.FromBase64String(valueToDecompress.Trim());
                str = Encoding.Unicode.GetString(DeCompress(bytesToDecompress));
            }
            catch (NullReferenceException exception)
            {
                // Only NullReferenceException is caught, and then the exception's message is
                // returned in place of the text. Other errors, such as FormatException from bad
                // Base64 or a stream error from mismatched data, reach the caller.
                return exception.Message;
            }
            return str;
        }

        public static byte[] DeCompress(byte[] bytesToDecompress)
        {
            // Reads in 4096-byte chunks until Read returns 0. For example, 10000 decompressed
            // bytes take reads of 4096, 4096 and 1808, then one more read that returns 0.
            byte[] buffer = new byte[0x1000];
            byte[] buffer2 = null;
            using (Stream stream = new MemoryStream(bytesToDecompress))
            {
                using (Stream stream2 = InputStream(stream))
                {
                    using (MemoryStream stream3 = new MemoryStream())
                    {
                        while (true)
                        {
                            int count = stream2.Read(buffer, 0, buffer.Length);
                            if (count <= 0)
                            {
                                break;
                            }
                            stream3.Write(buffer, 0, count);
                        }
                        buffer2 = stream3.ToArray();
                    }
                }
            }
            return buffer2;
        }

        /// <summary>
        /// Must mirror InputStream case by case, because data written under one provider is only
        /// readable under the same one.
        /// </summary>
        private static Stream OutputStream(Stream inputStream)
        {
            switch (CompressionProvider)
            {
                case CompressionType.BZip2:
                    return new BZip2OutputStream(inputStream);
                case CompressionType.Zip:
                    ZipOutputStream zipOutputStream = new ZipOutputStream(inputStream);
                    // The entry is opened before the stream is handed back, so every later Write
                    // goes into the single entry "data". Closing the stream finishes the entry and
                    // the archive.
                    zipOutputStream.PutNextEntry(new ZipEntry("data"));
                    return zipOutputStream;
                case CompressionType.GZip:
                    return new GZipOutputStream(inputStream);
            }
            return new GZipOutputStream(inputStream);
        }

        /// <summary>
        /// Writes one file into a new archive at zipedFile; File.Create overwrites any existing
        /// file there. compressionLevel goes to SetLevel, and blockSize sets the read buffer. A
        /// blockSize of 0 makes the first Read return 0, which leaves the entry empty.
        /// </summary>
        public static void ZipFile(string fileToZip, string zipedFile, int compressionLevel, int blockSize)
        {
            //如果文件没有找到，则报错
            if (!File.Exists(fileToZip))
            {
                throw new FileNotFoundException("指定要压缩的文件: " + fileToZip + " 不存在!");
            }

            using (FileStream ZipFile = File.Create(zipedFile))
            {
                using (ZipOutputStream ZipStream = new ZipOutputStream(ZipFile))
                {
                    using (FileStream StreamToZip = new FileStream(fileToZip, FileMode.Open, FileAccess.Read))
                    {
                        // Keeps the text after the last backslash, so "C:\data\a.txt" gives
                        // "a.txt". Without a backslash, LastIndexOf returns -1, and -1 + 1 = 0
                        // keeps the whole path.
                        string fileName = fileToZip.Substring(fileToZip.LastIndexOf("\\") + 1);
                        ZipEntry ZipEntry = new ZipEntry(fileName);
                        ZipStream.PutNextEntry(ZipEntry);
                        ZipStream.SetLevel(compressionLevel);
                        byte[] buffer = new byte[blockSize];
                        int sizeRead = 0;
                        try
                        {
                            // The final zero-length read is also written, which adds nothing. The
                            // loop stops once Read returns 0.
                            do
                            {
                                sizeRead = StreamToZip.Read(buffer, 0, buffer.Length);
                                ZipStream.Write(buffer, 0, sizeRead);
                            }
                            while (sizeRead > 0);
                        }
                        catch (System.Exception ex)
                        {
                            // Wraps any read or write failure and keeps the original as the inner
                            // exception.
                            throw new Exception("ZipFile is error ", ex);
                        }
                    }
                    // Writes the central directory while ZipFile is still open; the usings then
                    // close both streams.
                    ZipStream.Finish();
                }
            }
        }
        private static Stream InputStream(Stream inputStream)
        {
            switch (CompressionProvider)
            {
                case CompressionType.BZip2:
                    return new BZip2InputStream(inputStream);
                case CompressionType.GZip:
                    return new GZipInputStream(inputStream);
                case CompressionType.Zip:
                    ZipInputStream zipInputStream = new ZipInputStream(inputStream);
                    // Moves to the first entry so that reads return that entry's bytes. Any
                    // further entries are never read.
                    zipInputStream.GetNextEntry();
                    return zipInputStream;
            }
            return new GZipInputStream(inputStream);
        }

        /// <summary>
        /// 解压ZIP文件
        /// </summary>
        /// <param name="data">ZIP数组</param>
        /// <returns></returns>
        public static string UnMakeZipToStringUTF8(byte[] data)
        {
            try
            {
                // A null array gives an empty string. Any other failure does too, through the
                // catch below, so an empty result can mean either no data or an error.
                if (data == null)
                {
                    return string.Empty;
                }
                string result = string.Empty;
                using (MemoryStream outputMemStream = new MemoryStream())
                {
                    using (ZipInputStream stream2 = new ZipInputStream(new MemoryStream(data)))
                    {
                        // Only the first entry is read. An archive with no entries gives a null
                        // entry, and the resulting NullReferenceException also ends in the
                        // empty-string catch.
                        ZipEntry entry = stream2.GetNextEntry();
                        // some basic file sanity checking
                        if (string.IsNullOrEmpty(entry.Name) || !entry.IsFile)
                        {
                            return string.Empty;
                        }

                        int size = 1024;
                        byte[] buffer = new byte[size];
                        // size is reused as the count of each 1024-byte read.
                        while ((size = stream2.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outputMemStream.Write(buffer, 0, size);
                        }
                    }
                    // Decoded as UTF-8 after the ZipInputStream has been disposed. outputMemStream
                    // is a separate stream and can still be read.
                    result = Encoding.UTF8.GetString(outputMemStream.ToArray());
                }
                return result;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        public static string UNMakeGZipToStringUtf8(byte[] data)
        {
            // A null or empty array returns at once, before any GZip parsing is tried.
            if (data == null || data.Length == 0)
            {
                return string.Empty;
            }

            try
            {
                string result = string.Empty;
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (var stream = new MemoryStream(data))
                    {
                        using (var extStream = new GZipInputStream(stream))
                        {
                            int osize = 1024;
                            byte[] buffer = new byte[osize];
                            while ((osize = extStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                memoryStream.Write(buffer, 0, osize);
                            }
                        }
                    }
                    result = Encoding.UTF8.GetString(memoryStream.ToArray());
                }
                return result;
            }
            catch
            {
                // Non-GZip or truncated input also ends here, so the result is empty rather than
                // an exception.
                return string.Empty;
            }
        }

        public static string UNMakeGZipToString(Stream data, Encoding encoding)
        {
            try
            {
                string result = string.Empty;
                // The caller's stream is taken over and disposed here, so it cannot be used after
                // this call.
                using (Stream dataStream = data)
                {
                    using (var sourceMemoryStream = new MemoryStream())
                    {
                        byte[] buffer1 = new byte[2048];
                        int num = 0;
                        // Stream types that do not support timeouts throw
                        // InvalidOperationException when this is set, and the catch then returns
                        // an empty string. Only timeout-capable streams, such as network streams,
                        // get past this line.
                        dataStream.ReadTimeout = 2000;
                        while ((num = dataStream.Read(buffer1, 0, buffer1.Length)) > 0)
                        {
                            sourceMemoryStream.Write(buffer1, 0, num);
                        }

                        // The whole compressed payload is read into memory first. An empty stream
                        // returns an empty string before GZip parsing starts.
                        if (sourceMemoryStream.Length <= 0)
                        {
                            return string.Empty;
                        }

                        byte[] buffer = new byte[2048];
                        using (Stream stream = new MemoryStream(sourceMemoryStream.ToArray()))
                        {
                            using (var decompressionStream = new GZipInputStream(stream))
                            {
                                using (MemoryStream outputMemoryStream = new MemoryStream())
                                {
                                    int size = decompressionStream.Read(buffer, 0, buffer.Length);
                                    while (size > 0)
                                    {
                                        outputMemoryStream.Write(buffer, 0, size);
                                        size = decompressionStream.Read(buffer, 0, buffer.Length);
                                    }
                                    // A null encoding throws here, and the outer catch turns that
                                    // into an empty string.
                                    result = encoding.GetString(outputMemoryStream.ToArray());
                                }
                            }
                        }
                    }
                }

                return result;
            }
            catch (Exception exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Always uses GZip, whatever CompressionProvider is set to. A null data throws at
        /// data.Length, before the try, so that error is not wrapped.
        /// </summary>
        public static string DECompress(byte[] data, Encoding encoding)
        {
            int length = data.Length;
            // The chunk size is 20 times the input length, kept between 100000 and 8000000 bytes.
            // For example, 3000 bytes gives 60000, raised to 100000, and 500000 bytes gives
            // 10000000, capped at 8000000. It only sets the read size, not the maximum output.
            int size = 20 * length;
            if (size < 100000)
                size = 100000;
            if (size > 8000000)
                size = 8000000;

            byte[] buffer = new byte[size];
            int lenth = -1;
            try
            {
                string result = string.Empty;
                using (Stream stream = new MemoryStream(data))
                {
                    using (GZipInputStream gZipInputStream = new GZipInputStream(stream))
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            lenth = gZipInputStream.Read(buffer, 0, buffer.Length);
                            while (lenth > 0)
                            {
                                memoryStream.Write(buffer, 0, lenth);
                                lenth = gZipInputStream.Read(buffer, 0, buffer.Length);
                            }
                            result = encoding.GetString(memoryStream.ToArray());
                        }
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                // Wraps every failure with a message prefix and keeps the cause as the inner
                // exception.
                throw new Exception(string.Format("字节数组解压出现问题：{0}", ex.Message), ex);
            }
        }
    }
}
