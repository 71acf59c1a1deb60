/*
 * Describes one web API call as a controller name, an optional ID, query parameters, an HTTP
 * method and an optional typed body, and then runs it. Every constructor sets the name and method
 * and starts an empty parameter dictionary, which callers fill before use. ExecuteAsync passes the
 * whole instance to the WebHelper method for the chosen verb. ToString builds the request address
 * from the LocalSettings base URL plus these parts.
 */
using System;
using System.Collections.Generic;
using GALSAZA.Core.Settings;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;

namespace GALSAZA.Core.Services
{
    public class HttpUri<T>
    {
        public string ControllerName { get; set; }
        public string ControllerID { get; set; }
        public Dictionary<string, object> Parameters { get; set; }
        public RequestMethods RequestMethod { get; set; }

        public T PostParameter { get; set; }

        public HttpUri(string controllerName, RequestMethods requestMethod)
        {
            ControllerName = controllerName;
            RequestMethod = requestMethod;
            Parameters = new Dictionary<string, object>();
        }

        public HttpUri(string controllerName, RequestMethods requestMethod, string controllerID) : this(controllerName, requestMethod)
        {
            ControllerID = controllerID;
        }

        public HttpUri(string controllerName, RequestMethods requestMethod, T postParameter) : this(controllerName, requestMethod)
        {
            PostParameter = postParameter;
        }

        /// <summary>
        /// Post, Get and Delete go to the matching WebHelper call, and any other RequestMethods
        /// value is sent as a post.
        /// </summary>
        public async Task<WebResult<T>> ExecuteAsync()
        {
            switch (RequestMethod)
            {
                case RequestMethods.Post:
                    return await WebHelper.PostAsync<T>(this);
                case RequestMethods.Get:
                    return await WebHelper.GetAsync<T>(this);
                case RequestMethods.Delete:
                    return await WebHelper.DeleteAsync<T>(this);
                default:
                    return await WebHelper.PostAsync<T>(this);
            }
        }

        public override string ToString()
        {
            StringBuilder uri = new StringBuilder();
            // A non-empty APIURLOverride wins. When it is empty, LocalSettings.SelectedUrlType
            // must already have been set by SetAPIURLTypes or SetSelectedUrlType, or this
            // dereference fails.
            uri.Append(string.IsNullOrEmpty(LocalSettings.APIURLOverride) ? LocalSettings.SelectedUrlType.URL : LocalSettings.APIURLOverride);
            uri.Append(ControllerName);
            uri.Append("/");
            // The ID segment and its trailing slash are added only when ControllerID is not null.
            if (ControllerID != null)
            {
                uri.Append(ControllerID);
                uri.Append("/");
            }

            // The first parameter opens the query with ? and the rest follow with &. For example,
            // name cows, ID 5 and parameters a=1 and b=2 give the base URL followed by
            // cows/5/?a=1&b=2. With no parameters, no query is added.
            for (int i = 0; i < Parameters.Count; i++)
            {
                uri.Append(i == 0 ? "?" : "&");
                var parameter = Parameters.ElementAt(i);
                uri.Append(parameter.Key);
                uri.Append("=");
                uri.Append(parameter.Value);
            }

            return uri.ToString();
        }
    }
}
