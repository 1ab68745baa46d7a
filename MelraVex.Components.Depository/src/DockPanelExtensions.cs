using System.IO;
using System.Linq;
using System.Text;
using WeifenLuo.WinFormsUI.Docking;

namespace MelraVex.Components.Depository
{
    /// <summary>
    /// Stream and lookup helpers over DockPanelSuite's DockPanel.
    /// </summary>
    public static class DockPanelExtensions
    {
        /// <summary>
        /// Writes the panel layout as XML; the stream stays open.
        /// </summary>
        public static void SaveToStream(this DockPanel dockPanel, Stream stream)
        {
            dockPanel.SaveAsXml(stream, Encoding.UTF8);
        }

        /// <summary>
        /// Restores the layout written by SaveToStream. The panel's contents are taken off first
        /// and each is put back where its persist string occurs in the layout.
        /// </summary>
        public static void LoadFromStream(this DockPanel dockPanel, Stream stream)
        {
            IDockContent[] contents = dockPanel.Contents.ToArray();
            foreach (IDockContent content in contents)
                content.DockHandler.DockPanel = null;
            dockPanel.LoadFromXml(stream, persistString => contents.FirstOrDefault(c => GetPersistString(c) == persistString), false);
        }

        /// <summary>
        /// Returns the first content from position index on whose form is named name and sets
        /// index to its position; null if there is none.
        /// </summary>
        public static DockContent GetContentByName(this DockPanel dockPanel, string name, ref int index)
        {
            for (int i = index; i < dockPanel.Contents.Count; i++)
            {
                DockContent content = dockPanel.Contents[i] as DockContent;
                if (content != null && content.DockHandler.Form.Name == name)
                {
                    index = i;
                    return content;
                }
            }
            return null;
        }

        static string GetPersistString(IDockContent content)
        {
            return content.DockHandler.GetPersistStringCallback?.Invoke() ?? content.DockHandler.Form.GetType().ToString();
        }
    }
}
