using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using MelraVex.Devices;
using Xunit;
using static DispatcherPump;

public class SerialDeviceTests
{
    // The serial line is a pseudo-terminal: the device below holds its master side, SerialDevice opens
    // the other side as its port. Mono's SerialPort.Open also sets the DTR and RTS lines (MonoPosixHelper's
    // set_signal), which a pseudo-terminal lacks, so Open would fail on one: for this test process the
    // runtime's dllmap points that one call at libc's isatty, which answers 1 (done) for the terminal.
    // Everything else on the port (termios, write, poll, read) is Mono's own on the real terminal.
    [DllImport("__Internal")] static extern void mono_dllmap_insert(IntPtr assembly, string dll, string func, string tdll, string tfunc);
    [DllImport("libc")] static extern int posix_openpt(int flags);
    [DllImport("libc")] static extern int grantpt(int fd);
    [DllImport("libc")] static extern int unlockpt(int fd);
    [DllImport("libc")] static extern int ptsname_r(int fd, byte[] buf, IntPtr size);
    [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
    [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
    [DllImport("libc")] static extern int close(int fd);

    /// <summary>
    /// Starts a device that answers each command it knows (commands end with '\r') and keeps silent on
    /// any other; returns the port name. It stops when the port side closes.
    /// </summary>
    static string StartDevice(Dictionary<string, string> answers, out int master)
    {
        mono_dllmap_insert(IntPtr.Zero, "MonoPosixHelper", "set_signal", "libMonoPosixHelper.so", "isatty");
        int fd = master = posix_openpt(2 | 0x100);   // O_RDWR | O_NOCTTY
        Assert.True(fd >= 0 && grantpt(fd) == 0 && unlockpt(fd) == 0);
        byte[] name = new byte[64];
        Assert.Equal(0, ptsname_r(fd, name, (IntPtr)name.Length));
        new Thread(() =>
        {
            var command = new StringBuilder();
            byte[] b = new byte[1];
            while ((long)read(fd, b, (IntPtr)1) == 1)
            {
                command.Append((char)b[0]);
                if (b[0] != '\r') continue;
                if (answers.TryGetValue(command.ToString(), out string answer))
                    write(fd, SerialDevice.StringToBuffer(answer), (IntPtr)answer.Length);
                command.Clear();
            }
        }) { IsBackground = true }.Start();
        return Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
    }

    [Fact]
    public void QueuedCommandsAreAnsweredThroughTheEvent()
    {
        string port = StartDevice(new Dictionary<string, string> { { "ID?\r", "SD-1\r" }, { "V?\r", "1.2\r" } }, out int master);
        var device = new SerialDevice { PortName = port, AnswerTerminateByte = (byte)'\r' };
        var answers = new List<string>();
        device.SerialDeviceData += (s, e) => answers.Add(e.Command + "=" + e.Answer);
        device.Open();
        device.SendString("ID?\r");
        device.SendString("X\r");   // the device does not answer it
        device.SendString("V?\r");
        PumpUntil(() => answers.Count >= 3);
        device.Close();
        close(master);
        Assert.Equal(new[] { "ID?\r=SD-1\r", "X\r=", "V?\r=1.2\r" }, answers);
    }
}
