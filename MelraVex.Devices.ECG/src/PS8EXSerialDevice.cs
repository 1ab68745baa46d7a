/*
 * Reads raw bytes from a serial port on a background loop and passes each chunk to the owning
 * PolySpectrum8EX for parsing. The constructor turns off automatic thread start, so Start must be
 * called once the port is active. AsyncMode is on only when the device is in Monitoring mode. Each
 * read is copied into a new array before BeginInvoke, because the deferred callback would
 * otherwise see the reused read buffer being overwritten by later reads.
 */
using System;

namespace MelraVex.Devices
{
  internal class PS8EXSerialDevice : SerialDevice
  {   
    #region Construction

    private PolySpectrum8EX device;

    public PS8EXSerialDevice(PolySpectrum8EX device)
    {
      this.device = device;

      AutoStartThread = false;

      AsyncMode = device.Mode == ECGDeviceMode.Monitoring; 
    }

    #endregion

    #region Port

    protected override void OnSetupPort()
    {
      base.OnSetupPort();

      Port.BaudRate = 115200;

      Port.ReadTimeout = 2000;
      Port.WriteTimeout = 1000;

      Port.ReadBufferSize = 65536;

      Port.WriteBufferSize = 2048;
    }

        public void Start()
        {
            CheckActive();

            PortThread.Start();
        }

        #endregion

        internal void WriteString(string s)
    {
      if(Active)
        Port.Write(s);
    }

    #region Port Thread

    protected override void PortThreadProc()
    {
      byte[] buf = new byte[Port.ReadBufferSize];

      while(ThreadInProcess)
      {
        // When no bytes are pending, the loop sleeps 10 ms instead of spinning.
        if(Port.BytesToRead > 0)
        {
          int n = Port.Read(buf, 0, Port.BytesToRead);

          if(n > 0)
          {
            byte[] data = new byte[n];

            Buffer.BlockCopy(buf, 0, data, 0, n);

            BeginInvoke(new Action(() => device.ProcessData(data)));
          }
        }
        else
          System.Threading.Thread.Sleep(10);
      }
    }

    #endregion
  }
}
