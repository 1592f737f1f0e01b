/*
 * Exception that carries a WebApiExceptionNo code; ToMessage builds the message text from that
 * code and its arguments.
 */
using UnityEngine;

using Game.Core.Common;

namespace Game.Core.WebApi
{
	public class WebApiException : ExceptionBase
	{
		public WebApiException(int no,params object[] args)
			: base(no, args)
		{
		}
		
		//---------------------------------------------------------------------
		protected override string ToMessage(int no, params object[] args)
		{
			// Codes that format args[0] need at least one argument. Unlisted codes, including
			// WEB_NO_HTTP_METHOD, give an empty message. WebApiRequest reports server errno 1 with
			// code 16, which produces 'Web API error (1)'.
			switch (no)
			{
			case WebApiExceptionNo.WEB_ASYNC_OP_TIMEOUT:
				return "Web async operation timeout";
				
			case WebApiExceptionNo.WEB_ASYNC_OP_ERROR:
				return string.Format("Web async operation error: {0}", args[0]);
				
			case WebApiExceptionNo.WEB_WWW_ERROR:
				return string.Format("Web WWW error: {0}", args[0]);
				
			case WebApiExceptionNo.WEB_API_ERROR:
				return string.Format("Web API error ({0})", args[0]);

			case WebApiExceptionNo.WEB_API_UNKNOWN_ERROR:
				return string.Format("Web API unknown error ({0})", args[0]);

			case WebApiExceptionNo.WEB_API_BAD_INPUT:
				return "Bad input";
				
			case WebApiExceptionNo.WEB_API_BAD_OUTPUT:
				return "Bad output";
			case WebApiExceptionNo.WEB_API_MAINTAIN:
				return string.Format("{0}", args[0]);
			default:
				return string.Empty;
			}
		}
	}
}
