/*
 * Polls the server's availability on a timer and raises StatusChanged whenever the result differs
 * from the last one. UpdateSettings replaces the timer, so each settings change restarts polling
 * against the new host and port.
 */
using System;
using System.Threading;
using Cardio.Model.Server;
using Cardio.Settings;

namespace Cardio.Model
{
    public class ServerTokenManager
    {
        public ServerTokenAnswer ServerTokenAnswer { get; private set; }
        
        public event EventHandler<bool> StatusChanged;

        private AppSettings _settings;

        /// <summary>
        /// Starts false, so the first poll that reaches the server raises StatusChanged with true.
        /// </summary>
        private bool _statusOk;

        private Timer _statusTimer;

        public ServerTokenManager(AppSettings newSettings)
        {
            UpdateSettings(newSettings);
        }

        private void CheckStatus(object state)
        {
            // Runs on a thread-pool thread and blocks during the HTTP call, so StatusChanged
            // handlers also run on that thread.
            bool status = ServerStatus.IsConnected(_settings.ServerHost + ":" + _settings.ServerPort);

            if (_statusOk != status)
            {
                _statusOk = status;
                StatusChanged?.Invoke(this, _statusOk);
            }
        }

        public void UpdateSettings(AppSettings newSettings)
        {
            if (_statusTimer != null)
            {
                _statusTimer.Dispose();
                _statusTimer = null;
            }

            _settings = newSettings;
            _statusTimer = new Timer(CheckStatus);
            // The first check runs after one second, then one every three seconds.
            _statusTimer.Change(1000, 3000);
        }
    }
}
