/*
 * Base class for asynchronous web API calls that poll a Unity WWW request. A subclass calls Send,
 * which builds a GET or POST request carrying the time, JSON data and an optional MD5 checksum.
 * OnTick then waits for the request to finish, reads the 'errno' and 'data' fields of the JSON
 * reply, and completes through Done with a WebApiException, or null on success. Subclasses read
 * the payload in the OnApiOk overloads and may map other errno values in OnApiError.
 */
using UnityEngine;
using System;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using Game.Core.Common;
using Game.Core.Async;
using Game.Core.Util;

namespace Game.Core.WebApi
{
    public abstract class WebApiRequest : AsyncOpBase
    {
        const int _ERRNO_API_OK					= 0;
		const int _ERRNO_API_ERROR				= 1;
		const int _ERRNO_BAD_INPUT				= 2;
		const int _ERRNO_MAINTAIN				= 3;
		const int _ERROR_FILE_NOT_FOUND			= 16;

		const string _URL_PARAM_ID				= "id";
        const string _URL_PARAM_TIME			= "time";
        const string _URL_PARAM_DATA			= "data";
        const string _URL_PARAM_CHECKSUM		= "cs";

        const string _RESPONSE_JSONKEY_ERRNO	= "errno";
        const string _RESPONSE_JSONKEY_DATA		= "data";

		protected WebApiMethod	_method;
		WWW _www;
		WebApiException _ex;

		#region implement AsyncOpBase

		public override ExceptionBase Error
		{
			get
			{
				return Exception;
			}
		}

		#endregion

		public WebApiRequest(ulong id, float timeout)
			: base(id, timeout)
		{
			_www = null;
			_ex = null;
			_method = WebApiMethod.NONE;
		}

		/// <summary>
		/// Lazily converts a base-class error into a WebApiException and caches it in _ex; an
		/// exception passed to Done takes precedence. Internal error number 4 maps to a timeout,
		/// and any other becomes WEB_ASYNC_OP_ERROR with the error text.
		/// </summary>
		protected WebApiException Exception
		{
			get
			{
				if (null == _ex
					&& null != InternalError)
				{
					switch (InternalError.No)
					{
					case 4:
						_ex = new WebApiException (WebApiExceptionNo.WEB_ASYNC_OP_TIMEOUT);
						break;
					default:
						_ex = new WebApiException (WebApiExceptionNo.WEB_ASYNC_OP_ERROR,
							InternalError.ToString ());
						break;
					}
				}

				return _ex;
			}
		}

		/// <summary>
		/// Stores the result before completing the base operation with no internal error, so Error
		/// reports ex.
		/// </summary>
		public void Done(WebApiException ex)
		{
			_ex = ex;

			base.Done(null);
		}

		/// <summary>
		/// Does nothing until Send has created the request and the request has finished.
		/// </summary>
		protected override void OnTick()
        {
            if (null == _www)
            {
                return;
            }

            if (!_www.isDone)
            {
                return;
            }

			if (!string.IsNullOrEmpty (_www.error))
			{
				Done(new WebApiException (WebApiExceptionNo.WEB_WWW_ERROR, _www.error));
				return;
			}

			JObject resp = JsonConvert.DeserializeObject<JObject>(_www.text);
			if (null == resp.Property (_RESPONSE_JSONKEY_ERRNO)
				|| null == resp.Property (_RESPONSE_JSONKEY_DATA))
			{
				Done(new WebApiException(WebApiExceptionNo.WEB_API_BAD_OUTPUT));
				return;
			}

			int errno = (int)resp[_RESPONSE_JSONKEY_ERRNO];
			JToken data = resp[_RESPONSE_JSONKEY_DATA];

			WebApiException ex = null;
			switch (errno)
			{
			case _ERRNO_API_OK:
				{
					// Any data that is not an array goes to the JObject overload; a primitive
					// value arrives there as null.
					if (data is JArray)
					{
						ex = OnApiOk (data as JArray);
					} else {
						ex = OnApiOk (data as JObject);
					}
				}
				break;
			case _ERRNO_API_ERROR:
				// Uses code 16, the same value as WEB_API_ERROR, with errno as the argument.
				ex = new WebApiException (_ERROR_FILE_NOT_FOUND, errno);
				break;
			case _ERRNO_BAD_INPUT:
				ex = new WebApiException (WebApiExceptionNo.WEB_API_BAD_INPUT);
				break;
			case _ERRNO_MAINTAIN:
				// The maintenance reply must carry a string 'info' field in data, and that text
				// becomes the whole message.
				string strInfo = data["info"].ToObject<string>();
				ex = new WebApiException(WebApiExceptionNo.WEB_API_MAINTAIN, strInfo);
				break;
			default:
				{
					ex = OnApiError (errno, data as JObject);
					if (null == ex)
					{
						ex = new WebApiException (WebApiExceptionNo.WEB_API_UNKNOWN_ERROR,
							errno);
					}
				}
				break;
			}

			Done(ex);
			return;
        }

		protected virtual WebApiException OnApiOk(JObject data)
		{
			return null;
		}
		protected virtual WebApiException OnApiOk(JArray data)
		{
			return null;
		}

		protected virtual WebApiException OnApiError(int errno, JObject data)
		{
			return null;
		}

		/// <summary>
		/// A NONE method completes at once with WEB_NO_HTTP_METHOD; a null payload is sent as an
		/// empty JSON object.
		/// </summary>
		protected void Send(WebApiMethod method, string uri,
			int? apiID,
			string checksumKey,
			JObject data)
		{
			if (WebApiMethod.NONE == method)
			{
				Done(new WebApiException (WebApiExceptionNo.WEB_NO_HTTP_METHOD));
				return;
			}

			if (null == data)
			{
				data = new JObject ();
			}

			_www = ToWWW (method, uri, apiID, checksumKey, data);
		}

        /// <summary>
        /// GET puts time, data and cs in the query string, and POST puts them in a form. The id is
        /// appended to the URI in both cases, and POST also adds it to the form.
        /// </summary>
        static WWW ToWWW(WebApiMethod mothod, string uri,
			int? apiID,
			string checksumKey,
			object data)
        {
			int time = (int)EpochTime.Current;
			string dataSerialized = JsonConvert.SerializeObject(data);

			string checksum = null;
			// A checksum needs both an api id and a key; without either, cs is omitted.
			if (!string.IsNullOrEmpty (checksumKey) && apiID.HasValue)
			{
                checksum = CalcChecksum(apiID.Value, time, dataSerialized, checksumKey);
			}

			if (apiID.HasValue)
			{
				uri = AddWWWParam (uri, _URL_PARAM_ID, apiID);
			}

			if (WebApiMethod.POST == mothod)
			{
				WWWForm form = new WWWForm ();

				if (apiID.HasValue)
				{
					form.AddField (_URL_PARAM_ID, apiID.Value);
				}
				form.AddField(_URL_PARAM_TIME, time);
                form.AddField(_URL_PARAM_DATA, dataSerialized);
                if (!string.IsNullOrEmpty(checksum))
                {
                    form.AddField(_URL_PARAM_CHECKSUM, checksum);
                }

				return new WWW (uri, form);
			}
			else
			{
				// The base URI is escaped before parameters are added. The JSON data is escaped
				// separately with EscapeDataString so its characters survive in the query string.
				uri = System.Uri.EscapeUriString(uri);

				uri = AddWWWParam (uri, _URL_PARAM_TIME, time);
				uri = AddWWWParam (uri, _URL_PARAM_DATA, System.Uri.EscapeDataString(dataSerialized));
				if (!string.IsNullOrEmpty (checksum))
				{
					uri = AddWWWParam (uri, _URL_PARAM_CHECKSUM, checksum);
				}

				return new WWW (uri);
			}
        }

        /// <summary>
        /// Lowercase MD5 hex of the id, time, serialized data and key joined with no separator; for
        /// example id 7, time 1000, data '{}' and key 'k' hash the string '71000{}k'.
        /// </summary>
        static string CalcChecksum(int apiID,
                                    int time, 
                                    string dataSerialized, 
                                    string checksumKey)
        {
            string checkStr = string.Format("{0}{1}{2}{3}",
                apiID, time, dataSerialized, checksumKey);
            return MD5Hash.Compute(checkStr).ToLower();
        }

		/// <summary>
		/// Appends key=value, using '?' for the first parameter and '&amp;' once the URI already
		/// contains '?'; the value is not escaped here.
		/// </summary>
		static string AddWWWParam(string uri, string key, object value)
		{
			string connector = "?";
			if (uri.IndexOf ("?") >= 0)
			{
				connector = "&";
			}

			return string.Format("{0}{1}{2}={3}", uri, connector, key, value.ToString ());
		}
    }
}
