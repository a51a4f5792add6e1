/*
 * Moves a stream back to its start. A seekable stream is simply repositioned. Any other stream is
 * read to its end into a MemoryStream, and those bytes are then written back into the same stream.
 */
using System;
using System.IO;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quaroro.OpenSource.IO
{
    public static class Streams
    {
        public static void RewindStream(ref Stream stream)
        {
            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.Begin);
            }
            else
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // Many non-seekable streams throw on Length, so they are read in fixed-size
                    // blocks.
                    Byte[] bytesRead = new Byte[4096];
                    int bytesCount;
                    while ((bytesCount = stream.Read(bytesRead, 0, bytesRead.Length)) > 0)
                        ms.Write(bytesRead, 0, bytesCount);

                    // For example, 10,000 bytes arrive in blocks of 4096, 4096 and 1808. The copy
                    // is then set back to position 0 so it can be read out again.
                    ms.Position = 0;
                    Byte[] buffer = new Byte[ms.Length];
                    while ((bytesCount = ms.Read(buffer, 0, (int)ms.Length)) > 0)
                        stream.Write(buffer, 0, bytesCount);
                }
            }

        }



    }
}
