/*
 * Keeps a growable byte stream as a list of equal-size chunks, with _length marking the logical
 * end and _position the cursor. Write first grows the stream through SetLength, which adds whole
 * chunks and zeroes the bytes between the old and new end, and then copies chunk by chunk. Read
 * copies chunk by chunk until the request or _length is reached. WriteTo copies the first _length
 * bytes whatever the position. Position may be set past Length; a later Write extends the stream
 * and leaves the gap zeroed.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BelneLia.Common.Library
{
    /// <summary>
    /// A memory stream that keeps its data in chunks of a fixed size, so a large stream needs no single large buffer
    /// </summary>
    public class ChunkedMemoryStream : Stream
    {
        private readonly int _chunkSize;
        private readonly List<byte[]> _chunks = new List<byte[]>();
        /// <summary>
        /// May be less than the capacity of _chunks: a shrink lowers it but removes no chunk.
        /// </summary>
        private long _length;
        private long _position;

        /// <summary>
        /// Creates an empty stream
        /// </summary>
        /// <param name="chunkSize">Size of each chunk in bytes</param>
        public ChunkedMemoryStream(int chunkSize)
        {
            // A zero size would divide by zero in the position arithmetic of Read, Write and
            // Clear.
            if (chunkSize <= 0)
            {
                throw new ArgumentOutOfRangeException("chunkSize");
            }
            _chunkSize = chunkSize;
        }

        /// <summary>
        /// Writes the whole content of this stream to another stream, whatever the current position
        /// </summary>
        public void WriteTo(Stream stream)
        {
            long remaining = _length;
            foreach (byte[] chunk in _chunks)
            {
                if (remaining <= 0)
                {
                    break;
                }
                // The last chunk may be partly used: chunk size 4 and length 10 write 4, 4 and
                // then 2 bytes.
                int count = (int)Math.Min(remaining, _chunkSize);
                stream.Write(chunk, 0, count);
                remaining -= count;
            }
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override long Length
        {
            get { return _length; }
        }

        public override long Position
        {
            get
            {
                return _position;
            }

            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                _position = value;
            }
        }

        public override void Flush()
        {
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int read = 0;
            // A position at or past the end reads nothing and returns 0.
            while (read < count && _position < _length)
            {
                // Chunk size 4 and position 10 give chunk 2, offset 2.
                byte[] chunk = _chunks[(int)(_position / _chunkSize)];
                int inChunk = (int)(_position % _chunkSize);
                // Takes the least of what is still asked for, the room left in this chunk and the
                // bytes left before the end.
                int n = (int)Math.Min(Math.Min(count - read, _chunkSize - inChunk), _length - _position);
                Buffer.BlockCopy(chunk, inChunk, buffer, offset + read, n);
                read += n;
                _position += n;
            }
            return read;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            switch (origin)
            {
                case SeekOrigin.Current:
                    // Goes through the Position setter so a negative target throws.
                    Position = _position + offset;
                    break;
                case SeekOrigin.End:
                    Position = _length + offset;
                    break;
                default:
                    Position = offset;
                    break;
            }
            return _position;
        }

        public override void SetLength(long value)
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException("value");
            }
            // The cast to long keeps the product from overflowing int; capacity is rounded up to
            // whole chunks.
            while ((long)_chunks.Count * _chunkSize < value)
            {
                _chunks.Add(new byte[_chunkSize]);
            }
            if (value > _length)
            {
                // Bytes past the old end read as zero, even where an earlier shrink left data behind.
                Clear(_length, value);
            }
            _length = value;
            // After a shrink the cursor moves back to the new end.
            if (_position > _length)
            {
                _position = _length;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Growing before the copy makes every chunk the loop indexes exist.
            if (_position + count > _length)
            {
                SetLength(_position + count);
            }
            int written = 0;
            while (written < count)
            {
                byte[] chunk = _chunks[(int)(_position / _chunkSize)];
                int inChunk = (int)(_position % _chunkSize);
                int n = Math.Min(count - written, _chunkSize - inChunk);
                Buffer.BlockCopy(buffer, offset + written, chunk, inChunk, n);
                written += n;
                _position += n;
            }
        }

        private void Clear(long from, long to)
        {
            // Zeroes byte by byte, so the cost grows with the size of the gap.
            for (long i = from; i < to; i++)
            {
                _chunks[(int)(i / _chunkSize)][(int)(i % _chunkSize)] = 0;
            }
        }
    }
}
