/*
 * Reads a whole content file into memory. Load strips leading slashes so the name is relative,
 * opens the file through TitleContainer, and copies it with CopyStream into a new MemoryStream.
 */
using System;
using System.IO;

namespace LudumDare28
{
    public class OggSong
    {
        public static MemoryStream Load(string oggFile)
        {
            while (oggFile.StartsWith("/"))
            {
                oggFile = oggFile.Substring(1, oggFile.Length - 1);
            }

            Stream stream = Microsoft.Xna.Framework.TitleContainer.OpenStream(oggFile);
            MemoryStream memoryStream = new MemoryStream();

            CopyStream(stream, memoryStream);
            stream.Close();

            // The copy leaves Position at the end of the data, so a caller must rewind the stream
            // before reading it.
            return memoryStream;
        }

        public static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[16384];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
            }
        }
    }
}
