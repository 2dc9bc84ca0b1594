/*
 * Holds descriptive fields for one activity target (window, process, component path, text, item
 * index, selection and coordinates) and renders the populated ones as labeled text. Fields are set
 * through their properties. ToString then skips any field still at its unset marker: null or empty
 * strings, -1 for index and coordinates, a non-positive process ID, and a selection flag that was
 * never assigned.
 */
using System;
using System.Text;

namespace JRAssist
{
    class ActivityData
    {
        /// <summary>
        /// The handle is stored but never included in the ToString output.
        /// </summary>
        IntPtr windowHandle;
        int processID;
        String name;
        String windowTitle;
        String windowClass;
        String componentXpath;
        String text;
        /// <summary>
        /// A value of -1 means no index. A real index of 0 is still printed.
        /// </summary>
        int index = -1;
        String itemText;
        String treeXpath;
        bool isSelected;

        /// <summary>
        /// Only the IsSelected setter sets this flag. It lets ToString tell an assigned false apart
        /// from the default false.
        /// </summary>
        bool isSelectedModified;
        /// <summary>
        /// A value of -1 means the coordinate is unset, so a genuine coordinate of -1 is left out
        /// of the output too.
        /// </summary>
        int x = -1;
        int y = -1;
        internal IntPtr WindowHandle { get => windowHandle; set => windowHandle = value; }
        internal int ProcessID { get => processID; set => processID = value; }
        internal string Name { get => name; set => name = value; }
        internal string WindowTitle { get => windowTitle; set => windowTitle = value; }
        internal string WindowClass { get => windowClass; set => windowClass = value; }
        internal string ComponentXpath { get => componentXpath; set => componentXpath = value; }
        internal string Text { get => text; set => text = value; }
        internal int Index { get => index; set => index = value; }
        internal string ItemText { get => itemText; set => itemText = value; }
        internal string TreeXpath { get => treeXpath; set => treeXpath = value; }
        internal bool IsSelected { get => isSelected; set { isSelected = value; isSelectedModified = true; } }
        internal int X { get => x; set => x = value; }
        internal int Y { get => y; set => y = value; }
        /// <summary>
        /// Each included field becomes one "Label: value" line ending in CRLF, always in this fixed
        /// order. If nothing is set, the result is an empty string. For example, Name "Save" and X
        /// 10 give "Activity Name: Save" and "X: 10" lines.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            if (Name != null && Name.Length > 0)
            {
                sb.Append("Activity Name: ").Append(Name).Append("\r\n");
            }
            // A process ID of 0 (the default) or a negative value counts as unset.
            if(ProcessID>0)
            {
                sb.Append("Process ID: ").Append(ProcessID).Append("\r\n");
            }
            if (WindowTitle != null && WindowTitle.Length > 0)
            {
                sb.Append("Window Title: ").Append(WindowTitle).Append("\r\n");
            }
            if (WindowClass != null && WindowClass.Length > 0)
            {
                sb.Append("Window Class: ").Append(WindowClass).Append("\r\n");
            }
            if (ComponentXpath != null && ComponentXpath.Length > 0)
            {
                sb.Append("Component Xpath: ").Append(ComponentXpath).Append("\r\n");
            }
            if (Text != null && Text.Length > 0)
            {
                sb.Append("Text: ").Append(Text).Append("\r\n");
            }
            if (Index != -1)
            {
                sb.Append("Index: ").Append(Index).Append("\r\n");
            }
            if (ItemText != null && ItemText.Length > 0)
            {
                sb.Append("Item Text: ").Append(ItemText).Append("\r\n");
            }
            if (TreeXpath != null && TreeXpath.Length > 0)
            {
                sb.Append("Tree Xpath: ").Append(TreeXpath).Append("\r\n");
            }
            if (isSelectedModified)
            {
                sb.Append("IsSelected: ").Append(IsSelected).Append("\r\n");
            }
            if (X!=-1)
            {
                sb.Append("X: ").Append(X).Append("\r\n");
            }
            if (Y != -1)
            {
                sb.Append("Y: ").Append(Y).Append("\r\n");
            }
            return sb.ToString();
        }
    }
}
