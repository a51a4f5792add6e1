using System.IO;
using System.Text;
using Quaroro.OpenSource.IO;
using Xunit;

namespace Quaroro.OpenSource.Tests
{
    public class StreamsTests
    {
        private class NonSeekableStream : MemoryStream
        {
            public NonSeekableStream(byte[] buffer) : base(0)
            {
                base.Write(buffer, 0, buffer.Length);
                Position = 0;
            }

            public override bool CanSeek => false;
        }

        [Fact]
        public void RewindStreamMovesSeekableStreamToStart()
        {
            Stream stream = new MemoryStream(Encoding.ASCII.GetBytes("abc"));
            new StreamReader(stream).ReadToEnd();
            Streams.RewindStream(ref stream);
            Assert.Equal("abc", new StreamReader(stream).ReadToEnd());
        }

        [Fact]
        public void RewindStreamWritesNonSeekableStreamBackToItself()
        {
            Stream stream = new NonSeekableStream(Encoding.ASCII.GetBytes("abc"));
            Streams.RewindStream(ref stream);
            Assert.Equal("abcabc", Encoding.ASCII.GetString(((MemoryStream)stream).ToArray()));
        }
    }
}
