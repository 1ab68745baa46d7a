using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MelraVex.Components.ActionList
{
    /// <summary>
    /// Binds controls to actions: a click on a bound control executes its action, and every
    /// Application.Idle asks each action of the list to update its state.
    /// </summary>
    public class ActionList : Component
    {
        readonly List<Action> actions = new List<Action>();

        public ActionList(IContainer container)
        {
            container.Add(this);
            Application.Idle += Application_Idle;
        }

        public List<Action> Actions
        {
            get { return actions; }
        }

        public ImageList ImageList { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Binds the control to the action.
        /// </summary>
        public void SetAction(Control control, Action action)
        {
            action.AddControl(control);
            control.Click += (sender, e) => action.Perform();
        }

        void Application_Idle(object sender, EventArgs e)
        {
            foreach (Action action in actions)
                action.DoUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Application.Idle -= Application_Idle;
            base.Dispose(disposing);
        }
    }
}
