/*
 * Checks that Streams.RewindStream lets a stream be read again, both for a MemoryStream that can
 * seek and for a wrapper that cannot. For the wrapper, the test looks at the bytes held underneath
 * it rather than reading them back.
 */
using System;
using System.IO;
using System.Text;
using Quaroro.OpenSource.IO;
using Xunit;

namespace Quaroro.OpenSource.Tests
{
    public class StreamsTests
    {
        // As with network and request streams, it cannot seek and its length is not known.
        private class NonSeekableStream : Stream
        {
            /// <summary>
            /// Public so the test can inspect every byte written, since the wrapper itself throws
            /// on Length and Position.
            /// </summary>
            public readonly MemoryStream Data;

            public NonSeekableStream(byte[] buffer)
            {
                Data = new MemoryStream();
                Data.Write(buffer, 0, buffer.Length);
                // Resets to the first byte after the write, so reads through the wrapper return
                // the whole buffer.
                Data.Position = 0;
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override int Read(byte[] buffer, int offset, int count) => Data.Read(buffer, offset, count);
            public override void Write(byte[] buffer, int offset, int count) => Data.Write(buffer, offset, count);
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Flush() { }
        }

        [Fact]
        public void RewindStreamMovesSeekableStreamToStart()
        {
            Stream stream = new MemoryStream(Encoding.ASCII.GetBytes("abc"));
            // Reading to the end leaves the position at 3; without the rewind, the second read
            // would return an empty string.
            new StreamReader(stream).ReadToEnd();
            Streams.RewindStream(ref stream);
            Assert.Equal("abc", new StreamReader(stream).ReadToEnd());
        }

        [Fact]
        public void RewindStreamWritesNonSeekableStreamBackToItself()
        {
            Stream stream = new NonSeekableStream(Encoding.ASCII.GetBytes("abc"));
            Streams.RewindStream(ref stream);
            // Data holding "abc" twice shows the three bytes were written back after the
            // originals. The cast succeeding shows the variable still holds a NonSeekableStream
            // after the call.
            Assert.Equal("abcabc", Encoding.ASCII.GetString(((NonSeekableStream)stream).Data.ToArray()));
        }
    }
}
