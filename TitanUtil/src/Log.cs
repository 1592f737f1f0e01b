/*
 * Sends messages to Unity's Debug log with a header holding the local time, the calling class and
 * method, and the formatted text. Every level goes through output, which finds the caller by
 * walking two stack frames up. ShowDebug silences Debug and Info, while Warn and Error always log.
 * Raw skips the header and is compiled out unless LOG_DEBUG is defined.
 */
using System;
using System.Text;
using System.Diagnostics;
using UnityEngine;

namespace TitanUtil
{
	public static class Log
	{
		static string output (string fmt, params object[] args)
		{
			var headInfo = new StringBuilder();
			try {
				headInfo.Append (DateTime.Now.ToString ("yyMMdd-HHmmss"));
				headInfo.Append (" [");

				// Frame 0 is output, frame 1 the public Log method and frame 2 its caller; calling
				// output from any other depth names the wrong method.
				var mth = new StackFrame (2).GetMethod ();
				if (mth != null && mth.DeclaringType != null) {
					headInfo.Append (mth.DeclaringType.Name);
					headInfo.Append ("] ");
					headInfo.Append (mth.Name);
					headInfo.Append (": ");
				} else {
					headInfo.Append (" method=null ]: ");
				}
		
				// With no args, fmt is used verbatim, so braces in a plain message cannot make
				// String.Format throw.
				headInfo.Append (args.Length != 0 ? String.Format (fmt, args) : fmt);

				return headInfo.ToString ();
			} catch (Exception ex) {
				var info = new StringBuilder ();
				try {
					info.Append ("Error in TitanLog(LV1)!\ne1=");
					info.Append (ex.Message);

					info.Append ("\n[info]:");
					info.Append (headInfo.ToString ());

					info.Append ("\n[fmt]:");
					info.Append (fmt);

					for (int i = 0; i < args.Length; ++i) {
						info.Append ("\n[args(");
						info.Append (i);
						info.Append ("]:");
						info.Append (args [i]);
					}

					UnityEngine.Debug.LogError (info.ToString ());

					return string.Empty;
				} catch (Exception ex2) {
					UnityEngine.Debug.LogError ("Error In TitanLog(LV2)\ne2=" + ex2.Message
				                               + "\ndata=" + info.ToString ());
					return string.Empty;
				}
			}
		}

		public static bool ShowDebug = true;

		public static void Debug (string fmt, params object[] args)
		{
			if (!ShowDebug)
				return;

			UnityEngine.Debug.Log (output (fmt, args));
		}

		public static void Info (string fmt, params object[] args)
		{
			if (!ShowDebug)
				return;

			UnityEngine.Debug.Log (output (fmt, args));
		}

		public static void Warn (string fmt, params object[] args)
		{
			UnityEngine.Debug.LogWarning (output (fmt, args));
		}

		public static void Error (string fmt, params object[] args)
		{
			UnityEngine.Debug.LogError (output (fmt, args));
		}

		/// <summary>
		/// The exception with its stack trace is logged first, then the caller's message as a
		/// separate error line.
		/// </summary>
		public static void Exception (Exception ex, string fmt, params object[] args)
		{
			UnityEngine.Debug.LogException (ex);
			UnityEngine.Debug.LogError (output (fmt, args));
		}

		[Conditional ("LOG_DEBUG")]
		public static void Raw (string fmt, params object[] args)
		{
			UnityEngine.Debug.Log(args.Length != 0 ? string.Format (fmt, args) : fmt);
		}
	}
}
