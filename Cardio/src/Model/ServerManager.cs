/*
 * Sends RR data to the analysis server and turns the reply into a ServerMatrixAnswer. GetMatrix
 * takes the data as text or as a file path and needs a connected device from the plugin manager
 * for the hardware id. It posts the data as a multipart form and logs both the request and the
 * reply. A non-200 status gives a NotOk answer with a message chosen by status code; otherwise
 * Fill parses the body.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Cardio.Logger;
using Cardio.Settings;
using CommonPlugin;

namespace Cardio.Model
{
    public static class ServerManager
    {
        /// <summary>
        /// Joins the messages of the exception and all its inner exceptions, one per line,
        /// outermost first.
        /// </summary>
        private static string GetExceptionMessage(Exception e)
        {
            var message = e.Message;
            if (e.InnerException != null)
            {
                message += "\n" + GetExceptionMessage(e.InnerException);
            }

            return message;
        }

        public static async Task<ServerMatrixAnswer> GetMatrix(PluginManager pluginManager, AppSettings settings,
            ServerTokenAnswer tokenAnswer, string age, string dataStr, bool stringOrPath)
        {
            var answer = new ServerMatrixAnswer();

            string responseString;
            StringContent content;
            string filename;

            // When stringOrPath is true, dataStr is the RR text itself. When it is false, dataStr
            // is a path relative to the current directory, and the file's contents are sent; an
            // absolute path is kept as is by Path.Combine.
            if (stringOrPath)
            {
                content = new StringContent(dataStr.Trim());
                filename = "data.rrd";
            }
            else
            {
                var path = Path.Combine(Directory.GetCurrentDirectory(), dataStr);

                content = new StringContent(File.ReadAllText(path));
                filename = Path.GetFileName(path);
            }

            using (var httpClient = new HttpClient())
            {
                // Only the first device is used. With no device or an empty id, nothing is sent
                // and a NotOk answer with a user message is returned.
                var deviceId = pluginManager.Devices.Any() ? pluginManager.Devices.First()?.DeviceID : null;
                if (string.IsNullOrEmpty(deviceId))
                {
                    return new ServerMatrixAnswer
                    {
                        Status = AnswerStatus.NotOk, Comment = "Устройство не подключено. Проверьте подключение и повторите попытку"
                    };
                }

                // age and deviceId are inserted into the query string without escaping.
                var address = settings.ServerHost + ":" + settings.ServerPort + "/api?age=" + age
                              + "&hw_id=" + deviceId;

                using (var request = new HttpRequestMessage(new HttpMethod("POST"), address))
                {
                    // The data goes into a form field named data, using the chosen file name.
                    var multiContent = new MultipartFormDataContent
                    {
                        {content, "data", filename}
                    };
                    request.Content = multiContent;

                    Logger.Logger.LogInfo($"Send curl request = {request}");
                    Logger.Logger.LogInfo("===RRD===");
                    Logger.Logger.LogInfo(dataStr ?? "");
                    Logger.Logger.LogInfo("===END RRD===");

                    // Network failures are not caught here and reach the caller as exceptions.
                    var response = await httpClient.SendAsync(request);

                    // The body is read before the status check so that error replies are logged
                    // too.
                    using (var reader = new StreamReader(await response.Content.ReadAsStreamAsync()))
                    {
                        responseString = await reader.ReadToEndAsync();

                        Logger.Logger.LogInfo("Request answer = " + responseString);
                    }

                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        answer.Status = AnswerStatus.NotOk;
                        // Failure codes other than these three leave Comment null.
                        if (response.StatusCode == HttpStatusCode.BadRequest)
                        {
                            answer.Comment =
                                "Некорректный формат RRD-файла. Пожалуйста обратитесь к представителю ООО \"Sytazo - НН\" для решения проблемы.";
                        }
                        else if (response.StatusCode == HttpStatusCode.NotFound)
                        {
                            answer.Comment =
                                "Данное устройство не зарегистрировано. Пожалуйста обратитесь к представителю ООО \"Sytazo - НН\" для решения проблемы.";
                        }
                        else if (response.StatusCode == HttpStatusCode.Forbidden)
                        {
                            answer.Comment =
                                "Данное устройство не активировано. Пожалуйста обратитесь к представителю ООО \"Sytazo - НН\" для решения проблемы.";
                        }

                        return answer;
                    }
                }
            }

            // Fill runs after the client is disposed, on the body that was already read.
            answer.Fill(responseString);

            return answer;
        }
    }
}
