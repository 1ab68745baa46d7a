/*
 * Asks a server over HTTP whether it is available and which serial number belongs to a hardware
 * identifier. Each query is an async method with a blocking wrapper that runs it through RunSync
 * on the thread pool. Both async methods catch every exception and report failure as false or null
 * instead of throwing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

// ReSharper disable all

namespace Cardio.Model.Server
{
    public static class ServerStatus
    {
        /// <summary>
        /// Shorter serials are left-padded with zeros to this length; longer ones are returned
        /// unchanged.
        /// </summary>
        private const int SerialNumberLength = 8;

        private static readonly TaskFactory MyTaskFactory =
            new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None,
                TaskScheduler.Default);

        /// <summary>
        /// Because the delegate starts on the default scheduler, its awaits do not resume on the
        /// caller's synchronization context, so a UI thread can block on the result without the
        /// usual deadlock. Unwrap turns Task&lt;Task&lt;T&gt;&gt; into Task&lt;T&gt;.
        /// </summary>
        private static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            return MyTaskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
        }

        public static bool IsConnected(string address)
        {
            return RunSync(() => GetStatusAsync(address));
        }

        public static async Task<bool> GetStatusAsync(string serverAddress)
        {
            try
            {
                using (var httpClient = new System.Net.Http.HttpClient())
                {
                    // The path is appended directly, so serverAddress is expected without a
                    // trailing slash.
                    var address = serverAddress + "/status";

                    using (var request = new System.Net.Http.HttpRequestMessage(new System.Net.Http.HttpMethod("GET"),
                        address))
                    {
                        var response = await httpClient.SendAsync(request);

                        // Any status other than 200 counts as unreachable, and so does any
                        // exception caught below; the body is read but its content is ignored.
                        if (response.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            return false;
                        }

                        using (var reader = new System.IO.StreamReader(await response.Content.ReadAsStreamAsync()))
                        {
                            await reader.ReadToEndAsync();
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public static string SerialNumber(string address, string hwId)
        {
            return RunSync(() => GetSerialNumberAsync(address, hwId));
        }

        public static async Task<string> GetSerialNumberAsync(string serverAddress, string hwId)
        {
            try
            {
                using (var httpClient = new System.Net.Http.HttpClient())
                {
                    // hwId is appended to the path as given, without escaping.
                    var address = serverAddress + "/clients/" + hwId;

                    using (var request = new System.Net.Http.HttpRequestMessage(new System.Net.Http.HttpMethod("GET"),
                        address))
                    {
                        var response = await httpClient.SendAsync(request);
                        if (response.StatusCode != System.Net.HttpStatusCode.OK)
                        {
                            return null;
                        }

                        using (var reader = new System.IO.StreamReader(await response.Content.ReadAsStreamAsync()))
                        {
                            // The body is parsed as untyped JSON; if there is no serial_number
                            // field, the method returns null.
                            dynamic dynObj = JsonConvert.DeserializeObject(await reader.ReadToEndAsync());

                            if (dynObj != null && dynObj["serial_number"] != null)
                            {
                                string serial = dynObj.serial_number?.ToString();
                                if (serial.Length >= SerialNumberLength)
                                {
                                    return serial;
                                }
                                else
                                {
                                    // Example: serial 1234 becomes 00001234.
                                    return new string('0', SerialNumberLength - serial.Length) + serial;
                                }
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
