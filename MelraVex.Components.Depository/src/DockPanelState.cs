/*
 * Stores serializable snapshots of a docking layout and of single dock windows. RectanglePos keeps
 * a rectangle as four serialized integers and rebuilds a Rectangle through Bounds.
 * DockContentState groups one window's docking, floating, monitor and form settings, and uses
 * RectanglePos for its position, size and bounds. DockPanelState captures a DockPanel's layout as
 * the byte buffer built by DockPanelData, and later replays it into a panel through
 * SetDockPanelState. Clone and Equals copy and compare that buffer by its contents.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using MelraVex.Common;
using System.IO;
using System.Drawing;
using log4net;

namespace MelraVex.Components.Depository
{
    #region DockPanelState

    [Serializable]
    public class RectanglePos : SimpleSerializedData
    {
        #region Data

        #region serialized data

        [Serialize]
        public int Width;
        [Serialize]
        public int X;
        [Serialize]
        public int Y;
        [Serialize]
        public int Height;

        #endregion

        #endregion

        #region creation

        public RectanglePos(Rectangle R)
            : base()
        {
            this.X = R.X;
            this.Y = R.Y;
            this.Width = R.Width;
            this.Height = R.Height;
        }

        public RectanglePos(int x, int y, int width, int height)
            : base()
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// With no arguments the rectangle is 200 by 200 at the origin, not an empty one.
        /// </summary>
        public RectanglePos()
            : base()
        {
            this.X = 0;
            this.Y = 0;
            this.Width = 200;
            this.Height = 200;
        }


        /// <summary>
        /// Deserialization constructor; the base class restores the fields.
        /// </summary>
        protected RectanglePos (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        #endregion

        #region Get/Set

        /// <summary>
        /// A new Rectangle is built on each read, so changing the returned value leaves the stored
        /// fields as they were.
        /// </summary>
        public Rectangle Bounds { get { return new Rectangle(this.X, this.Y, this.Width, this.Height); } }

        #endregion

    }

    [Serializable]
    public class DockContentState : SimpleSerializedData
    {
        #region Data

        #region serialized data

        [Serialize]
        public double AutoHidePortion;
        [Serialize]
        public bool isHidden;
        [Serialize]
        public bool isFloat;
        [Serialize]
        public string NameString;
        [Serialize]
        public bool Loaded;
        [Serialize]
        public DockState DockState;
        [Serialize]
        public RectanglePos RPos;
        [Serialize]
        public string BeforContentName;
        [Serialize]
        public DockAlignment Alignment;
        [Serialize]
        public double Proportion;
        [Serialize]
        public DockState VisibleDockState;
        [Serialize]
        public RectanglePos RSize;
        [Serialize]
        public bool IsSimpleForm;
        [Serialize]
        public bool UseSecondMonitor;
        [Serialize]
        public bool TopMost;
        [Serialize]
        public RectanglePos Bounds;
        [Serialize]
        public int SecondMonitorNum = 1;
        [Serialize]
        public FormWindowState WindowState = FormWindowState.Normal;
        [Serialize]
        // режим расположения при запуске
        public FormStartPosition StartPosition = FormStartPosition.WindowsDefaultLocation;
        [Serialize]
        // стиль формы
        public FormBorderStyle FormBorderStyle = FormBorderStyle.Sizable;

        #endregion

        #endregion

        #region creation

        public DockContentState()
            : base()
        {
        }

        protected DockContentState (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        #endregion
    }

    [Serializable]
    public class DockPanelState : SimpleSerializedData
    {
        #region Data

        #region serialized data

        [Serialize]
        public byte[] Buff;
        #endregion

        #endregion

        #region creation

        /// <summary>
        /// A null panel, or a DockPanelData whose buffer is null, leaves Buff null. The buffer is
        /// copied, so later changes to the DockPanelData buffer do not reach this snapshot.
        /// </summary>
        public DockPanelState (DockPanel dockPanel)
            : base()
        {
            if (dockPanel != null)
            {
                Depository.DockPanelData dataSave = new Depository.DockPanelData(dockPanel);
                if (dataSave.Buff != null)
                    this.Buff = (byte[])dataSave.Buff.Clone();
            }
        }

        protected DockPanelState (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        #endregion

        /// <summary>
        /// Buff must not be null, because the MemoryStream constructor throws ArgumentNullException
        /// for a null array, as happens after construction from a null panel. The stream is
        /// disposed once the panel has read it.
        /// </summary>
        public void SetDockPanelState(DockPanel dockPanel)
        {
            using (MemoryStream data = new MemoryStream(this.Buff))
            {
                dockPanel.LoadFromStream(data);
            }
        }

        #region Overrides

        public override object Clone()
        {
            DockPanelState result = (DockPanelState)base.Clone();
            // The array is copied so that the clone and the original never share one buffer; a
            // null buffer stays null.
            result.Buff = this.Buff != null ? (byte[])this.Buff.Clone() : null;
            return result;
        }

        public override bool Equals(object obj)
        {
            // The cast runs only when base.Equals returns true, because && stops early.
            // StructuralEqualityComparer compares the arrays byte by byte, so two different arrays
            // with the same contents count as equal, and two null buffers also count as equal.
            return base.Equals(obj) && System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(this.Buff, ((DockPanelState)obj).Buff);
        }

        public override int GetHashCode()
        {
            // Buff does not affect the hash code, so states that differ only in their bytes can
            // share a hash while Equals still tells them apart.
            return base.GetHashCode();
        }

        #endregion
    }
    #endregion

}
