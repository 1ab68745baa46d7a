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
        readonly Dictionary<Control, Action> bindings = new Dictionary<Control, Action>();

        public ActionList()
        {
            Application.Idle += Application_Idle;
        }

        public ActionList(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public List<Action> Actions
        {
            get { return actions; }
        }

        public ImageList ImageList { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Binds the control to the action (null unbinds it).
        /// </summary>
        public void SetAction(Control control, Action action)
        {
            Action old;
            if (bindings.TryGetValue(control, out old))
            {
                control.Click -= Control_Click;
                old.RemoveControl(control);
                bindings.Remove(control);
            }
            if (action != null)
            {
                bindings[control] = action;
                action.AddControl(control);
                control.Click += Control_Click;
            }
        }

        void Control_Click(object sender, EventArgs e)
        {
            Action action;
            if (bindings.TryGetValue((Control)sender, out action))
                action.Perform();
        }

        void Application_Idle(object sender, EventArgs e)
        {
            foreach (Action action in actions.ToArray())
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
