using System;
using UnityEngine;

namespace Game.Core.Util
{
    /// <summary>
    /// Builds HTTP URLs with query parameters.
    /// </summary>
    public sealed class HttpUrlBuilder
    {
        private string _url;
        private int _numParams;

        public HttpUrlBuilder(string url)
        {
            _url = Uri.EscapeUriString(url);
            _numParams = 0;
        }

        public string Url
        {
            get
            {
                // The base URL and parameters added unescaped are escaped as they are added;
                // escaped parameters are kept as given.
                return _url;
            }
        }

        /// <summary>
        /// Adds an unescaped query parameter to the URL.
        /// </summary>
        public void AddParam(string k, object v)
        {
            Add(k, v, false);
        }

        /// <summary>
        /// Adds an escaped query parameter to the URL.
        /// </summary>
        public void AddEscapedParam(string k, object v)
        {
            Add(k, v, true);
        }

        private void Add(string k, object v, bool escape)
        {
            // The first parameter takes "?", later ones "&". This assumes the base URL has no
            // query of its own.
            string delim = (_numParams == 0 ? "?" : "&");
            _url = string.Format(
                "{0}{1}{2}={3}",
                _url,
                delim,
                Uri.EscapeUriString(k),
                escape ? WWW.EscapeURL(v.ToString()) : Uri.EscapeUriString(v.ToString())
            );
            _numParams++;
        }
    }

}
