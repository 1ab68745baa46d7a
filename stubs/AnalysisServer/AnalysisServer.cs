// Stand-in for the HRV analysis server that Cardio (ServerStatus, ServerManager) talks to; the real
// server cannot be had. An HttpListener on http://127.0.0.1:<port>/ with a table hw_id -> (serial,
// activated):
//   GET  /status             -> 200
//   GET  /clients/{hw_id}    -> {"serial_number":"..."} or 404
//   POST /api?age=&hw_id=    -> multipart part "data" with lines "<RR ms> <dRR ms>"; 404 unknown
//        device, 403 not activated, 400 bad age or no "int int" line, else 200 with
//        {"matrix":[a,b],"coefficients":[c0..c14],"age_group":n} computed from the posted intervals
//        by plain HRV statistics (coefficients scaled to 0..10, matrix cells 0..100).
// Run by hand: AnalysisServer <port> [<hw_id>=<serial>]... registers those devices, never activated
// (activation is the licence side: an analysis is answered 403); only a test's in-process Clients
// entry activates a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace AnalysisServer
{
    public class Server : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>hw_id -> (serial number, activated)</summary>
        public Dictionary<string, (string Serial, bool Activated)> Clients { get; } =
            new Dictionary<string, (string Serial, bool Activated)>();

        public Server(int port)
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                try
                {
                    var context = _listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            int code = 404;
            string body = "";
            if (context.Request.HttpMethod == "GET" && path == "/status")
            {
                code = 200;
                body = "{\"status\":\"ok\"}";
            }
            else if (context.Request.HttpMethod == "GET" && path.StartsWith("/clients/"))
            {
                if (Clients.TryGetValue(path.Substring("/clients/".Length), out var client))
                {
                    code = 200;
                    body = "{\"serial_number\":\"" + client.Serial + "\"}";
                }
            }
            else if (context.Request.HttpMethod == "POST" && path == "/api")
            {
                string data;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    data = reader.ReadToEnd();
                code = Analyze(context.Request.QueryString["hw_id"], context.Request.QueryString["age"],
                    MultipartPart(data, context.Request.ContentType, "data"), out body);
            }

            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = code;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static string MultipartPart(string body, string contentType, string name)
        {
            var boundary = Regex.Match(contentType ?? "", "boundary=\"?([^\";]+)\"?").Groups[1].Value;
            if (boundary.Length == 0)
                return null;
            foreach (var part in body.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                var split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split > 0 && Regex.IsMatch(part.Substring(0, split), "name=\"?" + name + "\"?(;|\\s|$)"))
                    return part.Substring(split + 4);
            }
            return null;
        }

        private int Analyze(string hwId, string ageText, string data, out string body)
        {
            body = "";
            if (hwId == null || !Clients.TryGetValue(hwId, out var client))
                return 404;
            if (!client.Activated)
                return 403;
            if (!int.TryParse(ageText, out var age) || age < 0)
                return 400;

            var rr = new List<double>();
            foreach (var line in (data ?? "").Split('\n'))
            {
                var fields = line.Trim().Split(' ');
                if (fields.Length == 2 && int.TryParse(fields[0], out var interval) && int.TryParse(fields[1], out _) && interval > 0)
                    rr.Add(interval);
            }
            if (rr.Count == 0)
                return 400;

            var (matrix, coefficients) = Compute(rr);
            var ageGroup = age < 18 ? 0 : age < 30 ? 1 : age < 45 ? 2 : age < 60 ? 3 : 4;
            body = "{\"matrix\":[" + Join(matrix) + "],\"coefficients\":[" + Join(coefficients) + "],\"age_group\":" + ageGroup + "}";
            return 200;
        }

        /// <summary>
        /// Coefficients: mean RR, SDNN, RMSSD, pNN50, HR, CV, Mo, AMo, MxDMn, stress index, SD1, SD2,
        /// SD1/SD2, min RR, max RR, each scaled to 0..10. Matrix: AMo (%) and SDNN (ms), 0..100.
        /// </summary>
        public static (double[] Matrix, double[] Coefficients) Compute(IList<double> rr)
        {
            var mean = rr.Average();
            var sdnn = Math.Sqrt(rr.Sum(x => (x - mean) * (x - mean)) / rr.Count);
            var diffs = rr.Zip(rr.Skip(1), (a, b) => b - a).ToList();
            var rmssd = diffs.Count > 0 ? Math.Sqrt(diffs.Average(d => d * d)) : 0;
            var pnn50 = diffs.Count > 0 ? 100.0 * diffs.Count(d => Math.Abs(d) > 50) / diffs.Count : 0;
            var bins = rr.GroupBy(x => Math.Floor(x / 50)).OrderByDescending(g => g.Count()).First();
            var mo = bins.Key * 50 + 25;
            var amo = 100.0 * bins.Count() / rr.Count;
            var mxdmn = rr.Max() - rr.Min();
            var stressIndex = mxdmn > 0 ? amo / (2 * mo / 1000 * mxdmn / 1000) : 1000;
            var diffMean = diffs.Count > 0 ? diffs.Average() : 0;
            var sd1 = diffs.Count > 0 ? Math.Sqrt(0.5 * diffs.Average(d => (d - diffMean) * (d - diffMean))) : 0;
            var sd2 = Math.Sqrt(Math.Max(0, 2 * sdnn * sdnn - sd1 * sd1));

            var coefficients = new[]
            {
                mean / 200, sdnn / 10, rmssd / 10, pnn50 / 10, 60000 / mean / 20, 100 * sdnn / mean / 2,
                mo / 200, amo / 10, mxdmn / 100, stressIndex / 100, sd1 / 10, sd2 / 20,
                sd2 > 0 ? 10 * sd1 / sd2 : 0, rr.Min() / 200, rr.Max() / 200
            }.Select(c => Math.Round(Math.Min(10, Math.Max(0, c)), 2)).ToArray();
            var matrix = new[] { amo, sdnn }.Select(v => Math.Round(Math.Min(100, Math.Max(0, v)), 1)).ToArray();
            return (matrix, coefficients);
        }

        private static string Join(IEnumerable<double> values) =>
            string.Join(",", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 9443;
            using (var server = new Server(port))
            {
                foreach (var arg in args.Skip(1))
                {
                    var pair = arg.Split('=');
                    server.Clients[pair[0]] = (pair[1], false);
                }
                server.Start();
                Console.WriteLine($"Analysis server stand-in on http://127.0.0.1:{port}/ (Ctrl+C stops it)");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
