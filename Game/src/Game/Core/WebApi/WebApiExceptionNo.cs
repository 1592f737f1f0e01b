/*
 * Integer codes passed to WebApiException: 1-4 are raised for request and transport problems, and
 * 16-20 for replies from the server.
 */
namespace Game.Core.WebApi
{
	public class WebApiExceptionNo
	{
		public const int WEB_ASYNC_OP_TIMEOUT	= 1;
		public const int WEB_ASYNC_OP_ERROR		= 2;

		public const int WEB_WWW_ERROR			= 3;

		public const int WEB_NO_HTTP_METHOD		= 4;

		public const int WEB_API_ERROR			= 16;
		public const int WEB_API_UNKNOWN_ERROR	= 17;
		public const int WEB_API_BAD_INPUT		= 18;
		public const int WEB_API_BAD_OUTPUT		= 19;
		public const int WEB_API_MAINTAIN		= 20;
	}
}
