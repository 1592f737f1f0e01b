/*
 * Logs an Rpc's contents for debugging: a caption line with its name and index, then one line per
 * argument entry of each type with its position and values. Numbers print with ToString and byte
 * arrays as hex, and an entry with no values prints a placeholder. Entries in the @string list,
 * including those pushed as text, are shown as raw bytes rather than decoded text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TitanUtil;
using rpc;

namespace SolbeNix
{
    public static class RpcDebug
    {
        static String OutputEmptyArgument = "<Empty Argument>";

        /// <summary>
        /// Formats each element with f and wraps the result in brackets. For example, values 1 and
        /// 2 give "[ 1, 2 ]", and an empty list gives OutputEmptyArgument.
        /// </summary>
        private static String assemble_args<T>(List<T> t, Converter<T, string> f)
        {
            if (t.Count == 0) { return OutputEmptyArgument; }
            StringBuilder sb = new StringBuilder("[ ");
            sb.Append(String.Join(", ", t.ConvertAll(f).ToArray()));
            sb.Append(" ]");
            return sb.ToString();
        }

        private static String output_args(List<UInt32> t)
        { return assemble_args(t, v => v.ToString()); }
        private static String output_args(List<Int32> t)
        { return assemble_args(t, v => v.ToString()); }
        private static String output_args(List<UInt64> t)
        { return assemble_args(t, v => v.ToString()); }
        private static String output_args(List<Int64> t)
        { return assemble_args(t, v => v.ToString()); }
        private static String output_args(List<Double> t)
        { return assemble_args(t, v => v.ToString()); }
        /// <summary>
        /// BitConverter.ToString writes each byte as two hex digits joined by dashes, so bytes 0x01
        /// and 0xAB print as 01-AB.
        /// </summary>
        private static String output_args(List<Byte[]> t)
        { return assemble_args(t, v => BitConverter.ToString(v)); }

        /// <summary>
        /// The bracketed number on each line counts within that type's list, which is the same
        /// index that RpcUtil's pop methods take.
        /// </summary>
        public static void dump(String caption, String name, Rpc r)
        {
            Log.Raw("[{0}] {1} ({2})", caption, name, r.index);

            for (int i = 0; i < r.uint32.Count; ++i)
            {
                Rpc.UInt32 u = r.uint32[i];
                Log.Raw("  uint32 [{0}]: {1}", i, output_args(u.args));
            }
            for (int i = 0; i < r.sint32.Count; ++i)
            {
                Rpc.SInt32 u = r.sint32[i];
                Log.Raw("  sint32 [{0}]: {1}", i, output_args(u.args));
            }
            for (int i = 0; i < r.uint64.Count; ++i)
            {
                Rpc.UInt64 u = r.uint64[i];
                Log.Raw("  uint64 [{0}]: {1}", i, output_args(u.args));
            }
            for (int i = 0; i < r.sint64.Count; ++i)
            {
                Rpc.SInt64 u = r.sint64[i];
                Log.Raw("  sint64 [{0}]: {1}", i, output_args(u.args));
            }
            for (int i = 0; i < r.@double.Count; ++i)
            {
                Rpc.Double u = r.@double[i];
                Log.Raw("  double [{0}]: {1}", i, output_args(u.args));
            }
            for (int i = 0; i < r.@string.Count; ++i)
            {
                Rpc.String u = r.@string[i];
                Log.Raw("  string [{0}]: {1}", i, output_args(u.args));
            }
        }
    }
}
