/*
 * Integration tests that start a real analysis server on a free loopback port for each test and
 * call it through the client classes. The constructor registers one activated and one not
 * activated device, and Dispose stops the server, so each test gets a new server. Send uses
 * PluginTests.Manager to get one fake device, sets its id and asks ServerManager for a matrix.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AnalysisServer;
using Cardio.Model;
using Cardio.Model.Server;
using Cardio.Settings;
using Xunit;

public class ServerTests : IDisposable
{
    /// <summary>
    /// Binding to port 0 lets the system pick a port, which is read and released for the server.
    /// </summary>
    readonly int _port = FreePort();
    readonly Server _server;

    public ServerTests()
    {
        _server = new Server(_port);
        // HW1 is registered with serial "1234" and activated; HW2 is registered but not activated.
        _server.Clients["HW1"] = ("1234", true);
        _server.Clients["HW2"] = ("123456789", false);
        _server.Start();
    }

    public void Dispose() => _server.Dispose();

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    string Address => "http://127.0.0.1:" + _port;
    AppSettings Settings => new AppSettings { ServerHost = "http://127.0.0.1", ServerPort = _port.ToString() };

    [Fact]
    public void StatusAndSerialNumber()
    {
        Assert.True(ServerStatus.IsConnected(Address));
        // Another free port has no listener, so the status check fails.
        Assert.False(ServerStatus.IsConnected("http://127.0.0.1:" + FreePort()));
        // Short serials are zero-padded to 8 digits; a 9-digit one stays as it is.
        Assert.Equal("00001234", ServerStatus.SerialNumber(Address, "HW1"));
        Assert.Equal("123456789", ServerStatus.SerialNumber(Address, "HW2"));
        Assert.Null(ServerStatus.SerialNumber(Address, "HW7"));
    }

    /// <summary>
    /// Turns intervals into RR text of lines "interval difference" from the second one on, so
    /// Rrd(800, 760, 840) gives "760 -40\n840 80".
    /// </summary>
    static string Rrd(params int[] rr) =>
        new RrData(rr.Skip(1).Select((r, i) => new Cardio.UI_Components.Point(r, r - rr[i]))).ToString();

    ServerMatrixAnswer Send(string deviceId, string age, string rrd)
    {
        using (var plugins = PluginTests.Manager(1, out _))
        {
            var device = plugins.Devices.Single();
            // Id is set by reflection because the device type comes from the copied plugin
            // assembly.
            device.GetType().GetProperty("Id").SetValue(device, deviceId);
            // Result blocks until the server request finishes.
            return ServerManager.GetMatrix(plugins, Settings, null, age, rrd, true).Result;
        }
    }

    [Fact]
    public void GetMatrixSendsTheStudyAndReportsRefusals()
    {
        var calm = Send("HW1", "40", Rrd(800, 760, 840, 900, 700, 820, 780, 860));
        Assert.Equal(AnswerStatus.Ok, calm.Status);
        // For age 40 the answer has a 2-value matrix, 15 coefficients and age group 2; age 70
        // gives group 4.
        Assert.Equal((2, 15, 2), (calm.Matrix.Length, calm.Coefficients.Length, calm.AgeGroup));
        Assert.NotEqual("Не определено", calm.FuncState);
        var fast = Send("HW1", "70", Rrd(600, 605, 598, 602, 600, 603));
        Assert.Equal(4, fast.AgeGroup);
        Assert.NotEqual(calm.ToString(), fast.ToString());

        // A single value with no difference column is rejected as bad format.
        Assert.StartsWith("Некорректный формат", Send("HW1", "40", "800").Comment);
        Assert.Contains("не зарегистрировано", Send("HW7", "40", Rrd(800, 760)).Comment);
        Assert.Contains("не активировано", Send("HW2", "40", Rrd(800, 760)).Comment);
        var noDevice = Send("", "40", Rrd(800, 760));
        // An empty device id gives NotOk with no matrix.
        Assert.Equal((AnswerStatus.NotOk, null), (noDevice.Status, noDevice.Matrix));
    }

    [Fact]
    public void TokenManagerReportsServerStartAndStop()
    {
        var changes = new BlockingCollection<bool>();
        new ServerTokenManager(Settings).StatusChanged += (s, available) => changes.Add(available);
        // The token manager must report the server as available within 5 seconds.
        Assert.True(changes.TryTake(out var up, 5000) && up);
        // Stopping the server early must be reported as unavailable within 8 seconds.
        _server.Dispose();
        Assert.True(changes.TryTake(out var down, 8000) && !down);
    }
}
