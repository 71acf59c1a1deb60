/*
 * WebResult carries the outcome of a web call. HandleSuccess stores the data and clears the error
 * state. HandleFailure resets Data to its default and records the error code.
 */
using GALSAZA.Core.Helpers;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Models;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;

namespace GALSAZA.Core.Services
{
    public class WebResult<T>
    {
        public bool IsError { get; set; }

        public string ErrorCode { get; set; }

        public string ResponseStr { get; private set; }

        public string Url { get; private set; }

        public T Data { get; set; }

        public void HandleSuccess(T data, string responseStr, string url)
        {
            Data = data;
            IsError = false;
            // ErrorCode is cleared so that a result reused after a failure no longer reports that
            // error.
            ErrorCode = null;
        }

        public void HandleFailure(string errorCode)
        {
            Data = default(T);
            IsError = true;
            ErrorCode = errorCode;
        }
    }
}
