using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelraVex.Components.ActionList
{
    /// <summary>
    /// A command shared by the controls bound to it; Enabled and Visible are passed on to them.
    /// </summary>
    public class Action : Component
    {
        readonly List<Control> controls = new List<Control>();
        bool enabled = true;
        bool visible = true;

        public Action(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>Raised by Perform (a click on a bound control).</summary>
        public event EventHandler Execute;

        /// <summary>Raised when the application is idle, to refresh Enabled and the like.</summary>
        public event EventHandler Update;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                foreach (Control control in controls)
                    control.Enabled = value;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                foreach (Control control in controls)
                    control.Visible = value;
            }
        }

        public Color ImageTransparentColor { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Executes the action unless it is disabled.
        /// </summary>
        public void Perform()
        {
            if (enabled)
                Execute?.Invoke(this, EventArgs.Empty);
        }

        internal void DoUpdate()
        {
            Update?.Invoke(this, EventArgs.Empty);
        }

        internal void AddControl(Control control)
        {
            controls.Add(control);
        }
    }
}
