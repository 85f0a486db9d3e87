/*
 * Sends HTTP GET or form-encoded POST requests and packs the outcome into a DE_OperationResult
 * instead of throwing. All variants funnel into RequestCore. The async variants run the request on
 * a task and invoke the handler on the synchronization context captured from the caller.
 * ConcatRequestData builds the key=value&... body that the dictionary overload of Post sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Threading;
using System.IO;
using System.Threading.Tasks;

namespace Belnevan.CommonService
{
    /// <summary>
    /// Http通讯服务
    /// </summary>
    public static class HttpUtil
    {
        /// <summary>
        /// 执行http GET请求。
        /// </summary>
        /// <param name="url">url地址</param>
        /// <returns>HTTP响应</returns>
        public static DE_OperationResult Get(string url)
        {
            return RequestCore(url, false, "");
        }
        /// <summary>
        /// 执行异步http GET请求。
        /// </summary>
        /// <param name="url"></param>
        /// <param name="handler"></param>
        public static void GetAsync(string url, Action<DE_OperationResult> handler)
        {
            // FromCurrentSynchronizationContext throws when the calling thread has no
            // synchronization context, so GetAsync must be called from a thread that has one, such
            // as a UI thread.
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Factory.StartNew(() => RequestCore(url, false, "")).ContinueWith(preTask =>
            {
                if (handler != null)
                {
                    // RequestCore catches every exception itself, so preTask.Result carries a
                    // failed DE_OperationResult instead of rethrowing request errors here.
                    handler(preTask.Result);
                }
            }, uiScheduler);
        }
        /// <summary>
        /// 执行异步http POST请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="postContent">请先进行URL加密后再传入</param>
        /// <param name="handler"></param>
        public static void PostAsync(string url, string postContent, Action<DE_OperationResult> handler)
        {
            TaskScheduler uiScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            Task.Factory.StartNew(() => RequestCore(url, true, postContent))
            .ContinueWith(preTask =>
            {
                if (handler != null)
                {
                    handler(preTask.Result);
                }
            }, uiScheduler);
        }
        /// <summary>
        /// 执行HTTP POST请求。request timeout：300秒
        /// </summary>
        /// <remarks>
        /// 直接通过InputStream来POST数据给服务器。
        /// 避免使用：
        /// 1) 缺点用URLEncoder处理请求体过于缓慢；
        /// 2) 对于请求体body充满美元符号而且巨大的这种POST请求会强制转换为multipart/form-data POST请求
        /// </remarks>
        /// <param name="url">URL地址</param>
        /// <param name="parameters">请求参数</param>
        /// <returns>HTTP响应</returns>
        public static DE_OperationResult Post(string url, IDictionary<string, string> parameters)
        {
            // Empty keys and empty values are dropped from the body, as ConcatRequestData does.
            string postContent = ConcatRequestData(parameters);

            return Post(url, postContent);
        }

        /// <summary>
        /// 执行HTTP POST请求。
        /// </summary>
        /// <remarks>
        /// 直接通过InputStream来POST数据给服务器。
        /// 避免使用：
        /// 1) 使用URLEncoder处理请求体过于缓慢；
        /// 2) 对于请求体body充满美元符号而且巨大的这种POST请求会强制转换为multipart/form-data POST请求
        /// </remarks>
        /// <param name="url">URL地址</param>
        /// <param name="postContent">请求参数</param>
        /// <returns>HTTP响应</returns>
        public static DE_OperationResult Post(string url, string postContent)
        {
            return RequestCore(url, true, postContent);
        }
        /// <summary>
        /// 拼装请求数据（自动进行URLEncoder.encode）
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string ConcatRequestData(IDictionary<string, string> parameters)
        {
            // Example: {a:"x y", b:"", c:"1"} becomes "a=x%20y&c=1". Entry b is skipped for its
            // empty value, and an ampersand goes only between kept pairs.
            StringBuilder postContentSb = new StringBuilder();
            bool hasParam = false;
            foreach (var kvPair in parameters)
            {
                var key = kvPair.Key;
                var value = kvPair.Value;

                if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
                {
                    continue;
                }

                if (hasParam)
                {
                    postContentSb.Append("&");
                }
                postContentSb.Append(key);
                postContentSb.Append("=");
                // Only the value is escaped; the key is appended verbatim.
                postContentSb.Append(Uri.EscapeDataString(value));
                hasParam = true;
            }

            return postContentSb.ToString();
        }

        #region 提取核心方法
        private static DE_OperationResult RequestCore(string url, bool isPost, string postContent)
        {
            DE_OperationResult myOptRes = new DE_OperationResult();

            try
            {
                // A malformed URL makes WebRequest.Create throw UriFormatException, which the
                // first catch handles.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                if (isPost)
                {
                    // Requests that are not POST keep the default GET method. Content type,
                    // keep-alive and the 300000 ms timeout are applied to both.
                    request.Method = "POST";
                }
                request.KeepAlive = true;
                request.UserAgent = "iWMSApp3.0";
                request.Timeout = 300000; //5min
                request.ContentType = "application/x-www-form-urlencoded;charset=utf-8";

                // A body is written only for non-empty content, so a POST with an empty string is
                // sent without writing a request stream.
                if (!string.IsNullOrEmpty(postContent))
                {//写Post body
                    byte[] data = Encoding.UTF8.GetBytes(postContent);
                    using (Stream reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(data, 0, data.Length);
                    }
                }

                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Encoding encoding = Encoding.UTF8;

                    using (Stream respStream = response.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(respStream, encoding))
                        {
                            string strRes = reader.ReadToEnd();

                            // The response is always read as UTF-8, whatever charset the server
                            // declares, then HTML-decoded before being stored.
                            myOptRes.SuccessMsg = EncodingHelper.HtmlDecode(strRes);
                            myOptRes.IsSuccess = true;
                        }
                    }
                }
            }
            catch (UriFormatException ex1)
            {
                // Only this branch includes the URL in the error text, and it uses the stack trace
                // instead of the exception message.
                myOptRes.IsSuccess = false;
                myOptRes.ErrMsg = string.Format("Invalid URI：[{0}] {1}{2}", url, Environment.NewLine, ex1.StackTrace);
            }
            catch (Exception ex)
            {
                myOptRes.IsSuccess = false;
                myOptRes.ErrMsg = (ex.Message + Environment.NewLine + ex.StackTrace);
            }

            return myOptRes;
        }
        #endregion
    }
}
