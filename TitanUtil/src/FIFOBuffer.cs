/*
 * Queues bytes first-in first-out on top of one MemoryStream. write appends at the stream's end
 * and read consumes from head_pos, which is kept equal to the stream's position. length is the
 * unread span between head_pos and the end. Reads reclaim space in one of two ways: an emptied
 * small stream is rewound in place, and a large one goes through renew, which copies only the
 * unread tail into a fresh stream.
 */
using System.IO;

namespace TitanUtil
{
    public class FIFOBuffer
    {
        public static int DefaultSize = 8 * 1024;
        /// <summary>
        /// A read calls renew only when it took more than RenewReadThreshold bytes, left at most
        /// RenewDataLengthThreshold unread, and capacity is at least RenewAllocationThreshold. With
        /// these defaults, reading 100 bytes from a 64 KiB stream that leaves 200 unread renews
        /// (100 &gt; 64, 200 &lt;= 256).
        /// </summary>
        public static int RenewReadThreshold = 64;
        public static int RenewDataLengthThreshold = 256;
        public static int RenewAllocationThreshold = 64 * 1024;

        MemoryStream mem;
        /// <summary>
        /// Count of bytes consumed; it matches mem.Position between calls, so the next read resumes
        /// there.
        /// </summary>
        int head_pos;
        /// <summary>
        /// Incremented by both renew and clear, and exposed as age.
        /// </summary>
        int renew_count;

        public FIFOBuffer()
        {
            mem = new_buf();
        }

        public FIFOBuffer(byte[] buf, int offset, int size)
        {
            mem = new_buf(buf, offset, size);
        }

        public int length
        {
            get { return (int)mem.Length - head_pos; }
        }

        public int age
        {
            get { return renew_count; }
        }

        static MemoryStream new_buf()
        {
            return new MemoryStream(DefaultSize);
        }

        static MemoryStream new_buf(byte[] buf, int offset, int size)
        {
            var m = new MemoryStream(DefaultSize);
            m.Write(buf, offset, size);
            // Rewound so the copied bytes are read from the start; callers reset head_pos to
            // match.
            m.Position = 0;
            return m;
        }

        void renew()
        {
            Log.Debug("buffer renew, len/alloc/age: {0}/{1}/{2}",
                length, mem.Capacity, age + 1);
            // GetBuffer exposes the backing array, so only the unread bytes from head_pos on are
            // copied; an empty buffer gets a new stream with nothing copied.
            var m = length != 0 ? new_buf(mem.GetBuffer(), head_pos, length) : new_buf();
            mem.Close();
            mem = m;
            head_pos = 0;
			renew_count++;
        }

        public int read(byte[] buf, int offset, int size)
        {
            var count = mem.Read(buf, offset, size);
            head_pos += count;

            // Everything was read: a stream that grew past RenewAllocationThreshold is replaced to
            // drop its large allocation, while a smaller one is truncated and rewound, keeping its
            // memory.
            if (length == 0)
            {
                if (mem.Capacity >= RenewAllocationThreshold)
                {
                    renew();
                }
                else
                {
                    mem.SetLength(0);
                    head_pos = 0;
                }
            }
            else if (count > RenewReadThreshold
                    && length <= RenewDataLengthThreshold
                    && mem.Capacity >= RenewAllocationThreshold)
            {
                renew();
            }
            return count;
        }

        public void write(byte[] buf, int offset, int size)
        {
            // Appends always land at the end, then the position returns to head_pos so reading
            // continues where it stopped.
            mem.Position = mem.Length;
            mem.Write(buf, offset, size);
            mem.Position = head_pos;
        }

        /// <summary>
        /// Discards unread data and counts as a renewal in age.
        /// </summary>
        public void clear()
        {
            mem.Close();
            mem = new_buf();
            head_pos = 0;
            renew_count++;
        }
    }
}
