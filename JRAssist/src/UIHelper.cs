/*
 * Drives the assistant's main form. It finds controls by name, reads the window under the mouse
 * through Win32 calls, validates the input boxes, and passes filled ActivityData objects to
 * ActivityEngine, writing the results back into the form. The Xpath checkbox decides which of
 * FillWindowData and FillComponentXpath acts. The first copies the hovered window's details into
 * the boxes. The second starts a worker thread that looks up a component XPath and marshals the
 * answer back to the UI thread. LoadXml mirrors the engine's XML into a tree view and records each
 * XmlNode-to-TreeNode pair in nodeMap, which NavigateToNode, Highlight and OutputXpath use to move
 * between tree and XPath. Shared state across calls includes the last picked window handle, the
 * saved form size, the cached document and the worker pool, which is guarded by its own lock.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows;
using System.Drawing;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using JRunner.Activity;
using JRunner.Tool;

namespace JRAssist
{
	/// <summary>
	/// Works on the form only through controls looked up by name. Most methods wrap their work in
	/// try/catch and report any failure, such as a missing control or a failed parse, in a message
	/// box instead of throwing.
	/// </summary>
	internal class UIHelper
	{
        /// <summary>
        /// Chooses how much CheckData validates. Xml checks only the process ID and window class,
        /// Xpath also requires a component XPath, and Activity also checks the enabled index and
        /// IsSelected inputs.
        /// </summary>
        internal enum CheckLevel
        {
            Xml,
            Xpath,
            Activity
        }

        /// <summary>
        /// These names must equal the Name properties of the form's controls, because FindControl
        /// matches by exact string.
        /// </summary>
        internal static class Constants
        {
            internal const String Control_comboBoxNames = "comboBoxNames";
            internal const String Control_textBoxProcessId = "textBoxProcessId";
            internal const String Control_textBoxWindowTitle = "textBoxWindowTitle";
            internal const String Control_textBoxWindowClass = "textBoxWindowClass";
            internal const String Control_textBoxXpath = "textBoxXpath";
            internal const String Control_textBoxText = "textBoxText";
            internal const String Control_textBoxIndex = "textBoxIndex";
            internal const String Control_textBoxItemText = "textBoxItemText";
            internal const String Control_textBoxTreeXpath = "textBoxTreeXpath";
            internal const String Control_comboBoxIsSelected = "comboBoxIsSelected";
            internal const String Control_checkBoxMinimize = "checkBoxMinimize";
            internal const String Control_checkBoxXpath = "checkBoxXpath";
            internal const String Control_checkBoxWindowInfo = "checkBoxWindowInfo";
            internal const String Control_pictureBoxFind = "pictureBoxFind";
            internal const String Control_buttonShowTree = "buttonShowTree";
            internal const String Control_groupBoxActivity = "groupBoxActivity";
            internal const String Control_textBoxOutput = "textBoxOutput";
            internal const String Control_groupBoxXML = "groupBoxXML";
            internal const String Control_treeViewXML = "treeViewXML";
            internal const String Control_buttonLoad = "buttonLoad";
            internal const String Control_buttonNavigate = "buttonNavigate";
            internal const String Control_buttonExpand = "buttonExpand";
            internal const String Control_buttonHighlight = "buttonHighlight";

            /// <summary>
            /// ShowTree and ExpandTree compare button captions against these strings to decide
            /// which way to toggle, so a caption doubles as its button's state. Text_HideTree and
            /// Text_ExpandTree share one string but are only ever read from different buttons.
            /// </summary>
            internal const String Text_ShowTree = ">>";
            internal const String Text_HideTree = "<<";
            internal const String Text_ExpandTree = "<<";
            internal const String Text_CollapseTree = ">>";

            internal const String About_tip = "c2hvdyBtZSB0aGUgbW9uZXk=";
            internal const String About_welcome = "JRunner Assistant Version 1.0.0\r\n\r\nAuthor: Sam Doe\r\nEmail: sam.doe@mail.example";

            internal const String ErrorMsg_ProcessID = "Process ID field is not an 'int' value";
            internal const String ErrorMsg_WindowTitle = "Window Title filed is empty";
            internal const String ErrorMsg_WindowClass = "Window Class filed is empty";
            internal const String ErrorMsg_ComponentXpath = "Component Xpath filed is empty";
            internal const String ErrorMsg_Index = "Index filed is not an 'int' value";
            internal const String ErrorMsg_IsSelected = "IsSelected filed is not an 'bool' value";
            internal const String ErrorMsg_TreeNode = "No tree node is selected";
            internal const String ErrorMsg_NotJavaProcess = "The target process is not a Java application";
            internal const String ErrorMsg_NotSameProcess = "The target process is not the same as which is presented on the Java Assistant\r\nPlease uncheck the Retrieve XPath checkbox and try again";
        }

        /// <summary>
        /// Carries what one component-XPath worker needs: the form to invoke on, the text box to
        /// fill, the request data, and the worker's own managed id so it can remove its threadPool
        /// entry.
        /// </summary>
        internal class ThreadData
        {
            private Int32 threadId;
            private MainForm form;
            private Control control;
            private ActivityData data;

            internal Int32 ThreadId { get { return threadId; } set { threadId = value; } }
            internal MainForm MainForm { get { return form; } set { form = value; } }
            internal Control Control { get { return control; } set { control = value; } }
            internal ActivityData ActivityData { get { return data; } set { data = value; } }
        }

        private MainForm form;
        /// <summary>
        /// Set by LoadXml. NavigateToNode loads it only on first use and otherwise queries the copy
        /// from the last load.
        /// </summary>
        private XmlDocument xmlDocument;
        /// <summary>
        /// Handle of the window whose details were last written to the form. FillWindowData skips
        /// updates while the mouse stays over it, and FillComponentXpath reuses it as the target
        /// window.
        /// </summary>
        private IntPtr oldWindow;
        /// <summary>
        /// Size that MinimizeWindow(false) restores; the constructor seeds it with the form's
        /// starting size.
        /// </summary>
        private Size oldSize;
        /// <summary>
        /// Set by EnumWindowsCallback during FindTopLevelWindow's enumeration and read by
        /// FindTopLevelWindow right after each pass.
        /// </summary>
        private Boolean isTopLevel;

        /// <summary>
        /// Running XPath workers keyed by ManagedThreadId. Both the UI thread and the workers touch
        /// it, so each access locks the dictionary itself.
        /// </summary>
        private Dictionary<Int32, Thread> threadPool = new Dictionary<Int32, Thread>();
        /// <summary>
        /// Maps each loaded XmlNode to the tree node that shows it. NavigateToNode looks up by key,
        /// while GenerateComponentXpath scans the values for the reverse direction. It is cleared
        /// and rebuilt on each LoadXml.
        /// </summary>
        private Dictionary<XmlNode, TreeNode> nodeMap = new Dictionary<XmlNode, TreeNode>();

        internal UIHelper(MainForm form)
        {
            this.form = form;
            oldSize = this.form.Size;
        }

        /// <summary>
        /// Lists every ActivityType name in the activity combo box in declaration order.
        /// ShowControls, SwitchVisible and ExecuteActivity later turn the selected text back into
        /// the enum with Enum.Parse.
        /// </summary>
        internal void FillActivityNames()
        {
            try
            {
                ComboBox box = (ComboBox)FindControl(Constants.Control_comboBoxNames);
                box.Items.Clear();
                foreach (String name in Enum.GetNames(typeof(ActivityType)))
                {
                    box.Items.Add(name);
                }
                box.SelectedIndex = 0; // default select "Capture"
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Copies the process ID, title and class of the window under the cursor into the form, but
        /// only while the Xpath checkbox is clear.
        /// </summary>
        internal void FillWindowData()
        {
            try
            {
                if (((CheckBox)FindControl(Constants.Control_checkBoxXpath)).Checked)
                {
                    return;
                }

                ActivityData data = RetrieveWindowData();
                if (data == null)
                {
                    return;
                }

                // On first use oldWindow is still zero, so it is seeded with the form's own handle
                // before the comparison below.
                if (oldWindow == IntPtr.Zero)
                {
                    oldWindow = form.Handle; // skip JRAssist's own window
                }

                if (data.WindowHandle == oldWindow || data.WindowHandle == form.Handle)
                {
                    return; // same window will not be refreshed
                }
                // Remembered so later calls skip this window and FillComponentXpath can target it.
                oldWindow = data.WindowHandle;

                FindControl(Constants.Control_textBoxProcessId).Text = data.ProcessID.ToString();
                FindControl(Constants.Control_textBoxWindowTitle).Text = data.WindowTitle;
                FindControl(Constants.Control_textBoxWindowClass).Text = data.WindowClass;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// When the window-info checkbox is checked, replaces the title and class boxes with what
        /// ActivityEngine.ExecuteGetWindowInfo returns for the hovered window. The process ID box
        /// is left as it is.
        /// </summary>
        internal void FillJavaWindowData()
        {
            try
            {
                if (!((CheckBox)FindControl(Constants.Control_checkBoxWindowInfo)).Checked)
                {
                    return;
                }

                ActivityData data = RetrieveWindowData();
                if (data == null)
                {
                    return;
                }

                // is Java & applet process
                Process process = Process.GetProcessById(data.ProcessID);
                // Only processes whose lowercased name contains "java" or "iexplore" pass. For
                // example, "javaw" passes, while "notepad" gets a warning and nothing is filled.
                if (!process.ProcessName.ToLower().Contains("java") && !process.ProcessName.ToLower().Contains("iexplore"))
                {
                    MessageBox.Show(Constants.ErrorMsg_NotJavaProcess, "Warning");
                    return;
                }

                ActivityData windowData = ActivityEngine.ExecuteGetWindowInfo(data);
                FindControl(Constants.Control_textBoxWindowTitle).Text = windowData.WindowTitle;
                FindControl(Constants.Control_textBoxWindowClass).Text = windowData.WindowClass;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Starts a background lookup of the component XPath under the cursor. It runs only when
        /// the Xpath checkbox is checked and the hovered window belongs to the process already
        /// shown in the process ID box.
        /// </summary>
        internal void FillComponentXpath()
        {
            try
            {
                if (!((CheckBox)FindControl(Constants.Control_checkBoxXpath)).Checked)
                {
                    return;
                }

                ActivityData data = RetrieveWindowData();
                if (data == null)
                {
                    return;
                }

                // check
                Int32 processID = Int32.Parse(FindControl(Constants.Control_textBoxProcessId).Text);
                if (processID != data.ProcessID)
                {
                    MessageBox.Show(Constants.ErrorMsg_NotSameProcess, "Warning");
                    return;
                }
                // The target is the window picked earlier (oldWindow) with the title and class
                // from the boxes, not the window directly under the cursor.
                data.WindowHandle = oldWindow;
                data.WindowTitle = FindControl(Constants.Control_textBoxWindowTitle).Text;
                data.WindowClass = FindControl(Constants.Control_textBoxWindowClass).Text;

                // is Java & applet process
                Process process = Process.GetProcessById(data.ProcessID);
                if (!process.ProcessName.ToLower().Contains("java") && !process.ProcessName.ToLower().Contains("iexplore"))
                {
                    MessageBox.Show(Constants.ErrorMsg_NotJavaProcess, "Warning");
                    return;
                }

                // component location relative to client coordinate
                Win32Api.POINT loc;
                loc.X = 0;
                loc.Y = 0;
                Win32Api.ClientToScreen(data.WindowHandle, ref loc);
                Win32Api.RECT winRect = new Win32Api.RECT();
                Win32Api.GetWindowRect(data.WindowHandle, ref winRect);
                // Offset from the window rectangle's top-left to its client area's top-left, which
                // is the size of the frame and title bar.
                Int32 relativeX = loc.X - winRect.Left;
                Int32 relativeY = loc.Y - winRect.Top;

                // X & Y relative to client coordinate
                Win32Api.POINT p;
                p.X = data.X;
                p.Y = data.Y;
                Win32Api.ScreenToClient(data.WindowHandle, ref p);

                // re-calculate X & Y
                data.X = p.X + relativeX;
                // The cursor point ends up relative to the window rectangle. With the window's
                // left edge at 100, its client origin at 108 and the cursor at 250, relativeX is
                // 8, the client X is 142, and data.X becomes 150, which is 250 minus 100.
                data.Y = p.Y + relativeY;

                // Bundles the Xpath text box and the request for the worker, which writes its
                // result back through SetText.
                ThreadData td = new ThreadData();
                td.MainForm = form;
                td.Control = FindControl(Constants.Control_textBoxXpath);
                td.ActivityData = data;

                ParameterizedThreadStart threadParameter = new ParameterizedThreadStart(StartGetComponentXpathThread);
                Thread thread = new Thread(threadParameter);
                // The id is read before Start so the worker can remove its own entry. It is added
                // to the pool before Start, under the pool's lock, so the worker's removal finds it.
                td.ThreadId = thread.ManagedThreadId;

                lock (threadPool)
                {
                    threadPool.Add(thread.ManagedThreadId, thread);
                }
                thread.Start(td);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Resets every optional input to disabled and empty, then enables only those the selected
        /// activity type uses. ExecuteActivity and CheckData both read Enabled, so they see just
        /// the relevant fields.
        /// </summary>
        internal void ShowControls()
        {
            try
            {
                Control control;
                control = FindControl(Constants.Control_textBoxText);
                control.Enabled = false;
                control.Text = String.Empty;
                control = FindControl(Constants.Control_textBoxIndex);
                control.Enabled = false;
                control.Text = String.Empty;
                control = FindControl(Constants.Control_textBoxItemText);
                control.Enabled = false;
                control.Text = String.Empty;
                control = FindControl(Constants.Control_textBoxTreeXpath);
                control.Enabled = false;
                control.Text = String.Empty;
                control = FindControl(Constants.Control_comboBoxIsSelected);
                control.Enabled = false;
                ((ComboBox)control).SelectedIndex = -1;

                // Parses the selected combo text back to ActivityType. A null selection throws,
                // which leads to the error box with all inputs left disabled.
                ActivityType type = (ActivityType)Enum.Parse(typeof(ActivityType), ((ComboBox)FindControl(Constants.Control_comboBoxNames)).SelectedItem.ToString());
                if (type == ActivityType.Capture || type == ActivityType.SetText)
                {
                    FindControl(Constants.Control_textBoxText).Enabled = true;
                }
                // These types take an index. For the combo and list types among them,
                // SwitchVisible later toggles between the index and the item text.
                if (type == ActivityType.GetComboItem || type == ActivityType.SelectComboItem
                    || type == ActivityType.GetListItem || type == ActivityType.SelectList
                    || type == ActivityType.GetTableRow || type == ActivityType.SelectTable
                    || type == ActivityType.SelectTab)
                {
                    FindControl(Constants.Control_textBoxIndex).Enabled = true;
                }
                if (type == ActivityType.SelectComboItem || type == ActivityType.SelectList)
                {
                    FindControl(Constants.Control_textBoxItemText).Enabled = true;
                }
                if (type == ActivityType.GetTreeNode || type == ActivityType.SelectTreeNode)
                {
                    FindControl(Constants.Control_textBoxTreeXpath).Enabled = true;
                }
                if (type == ActivityType.SelectCheckButton)
                {
                    FindControl(Constants.Control_comboBoxIsSelected).Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Shows the about text only when the lowercased content of the text input equals the
        /// decoded About_tip string, and then clears that input.
        /// </summary>
        internal void ShowAbout()
        {
            try
            {
                Control control = FindControl(Constants.Control_textBoxText);
                if (control.Text.ToLower().Equals(Decode(Constants.About_tip)))
                {
                    control.Text = String.Empty;
                    MessageBox.Show(Constants.About_welcome, "About");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Replaces the find icon with a blank image and sets mouse capture on the picture box so
        /// mouse input keeps going to it over other windows. The cursor is loaded from the embedded
        /// resource "cursor.cur", located through UIHelper's type.
        /// </summary>
        internal void StartCapture()
        {
            try
            {
                Control control = FindControl(Constants.Control_pictureBoxFind);
                ((PictureBox)control).Image = Properties.Resources.blank;

                Win32Api.SetCapture(control.Handle);
                form.Cursor = new Cursor(this.GetType(), "cursor.cur");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Undoes StartCapture: restores the cross image, releases mouse capture and puts back the
        /// default cursor.
        /// </summary>
        internal void StopCapture()
        {
            try
            {
                Control control = FindControl(Constants.Control_pictureBoxFind);
                ((PictureBox)control).Image = Properties.Resources.cross;

                Win32Api.ReleaseCapture();
                // StartCapture makes a new cursor for each drag, so the one in use is released.
                Cursor cursor = form.Cursor;
                form.Cursor = Cursors.Default;
                if (cursor != Cursors.Default)
                {
                    cursor.Dispose();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Acts only while the minimize checkbox is checked. True saves the current size and
        /// shrinks the form to its MinimumSize, and false restores the saved size. Unlike most
        /// methods here it has no catch, so a missing checkbox throws to the caller.
        /// </summary>
        internal void MinimizeWindow(Boolean minimized)
        {
            if (((CheckBox)FindControl(Constants.Control_checkBoxMinimize)).Checked)
            {
                if (minimized)
                {
                    oldSize = form.Size;
                    form.Size = form.MinimumSize;
                    return;
                }
                form.Size = oldSize;
            }
        }

        /// <summary>
        /// Aborts any live worker and empties the pool, under the pool's lock, so no worker removes
        /// itself while the pool is iterated.
        /// </summary>
        internal void DisposeThreads()
        {
            try
            {
                lock (threadPool)
                {
                    if (threadPool.Count > 0)
                    {
                        foreach(KeyValuePair<Int32, Thread> pair in threadPool)
                        {
                            Thread thread = pair.Value;
                            if (thread.IsAlive)
                            {
                                thread.Abort(); // will raise ThreadAbortException
                            }
                        }
                        threadPool.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Shows or hides the XML group box and its four buttons and resizes the form to fit. The
        /// show-tree button's caption is the state, with "&gt;&gt;" meaning the region is hidden.
        /// </summary>
        internal void ShowTree()
        {
            try
            {
                const Int32 x = 10; // distance between controls

                // show or hide XML region
                Control control = FindControl(Constants.Control_buttonShowTree);
                Boolean isShow = control.Text == Constants.Text_ShowTree;
                if (isShow)
                {
                    control.Text = Constants.Text_HideTree;

                    control = FindControl(Constants.Control_groupBoxXML);
                    control.Visible = true;
                    // Leaves two gaps of 10 pixels past the group box, so a right edge at 700
                    // makes the form 720 wide.
                    form.Width = control.Right + 2 * x;

                    FindControl(Constants.Control_buttonLoad).Visible = true;
                    FindControl(Constants.Control_buttonNavigate).Visible = true;
                    FindControl(Constants.Control_buttonExpand).Visible = true;
                    FindControl(Constants.Control_buttonHighlight).Visible = true;
                }
                else
                {
                    control.Text = Constants.Text_ShowTree;

                    control = FindControl(Constants.Control_groupBoxXML);
                    control.Visible = false;
                    // Narrows the form to end 10 pixels past where the hidden group box began.
                    form.Width = control.Left + x;

                    FindControl(Constants.Control_buttonLoad).Visible = false;
                    FindControl(Constants.Control_buttonNavigate).Visible = false;
                    FindControl(Constants.Control_buttonExpand).Visible = false;
                    FindControl(Constants.Control_buttonHighlight).Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Widens the XML group box leftward over the activity area or shrinks it back, keeping its
        /// right edge fixed in both directions.
        /// </summary>
        internal void ExpandTree()
        {
            try
            {
                const Int32 x = 10; // distance between controls

                // Expand or Collapse XML region
                Control control = FindControl(Constants.Control_buttonExpand);
                Boolean isExpand = control.Text == Constants.Text_ExpandTree;
                if (isExpand)
                {
                    control.Text = Constants.Text_CollapseTree;

                    control = FindControl(Constants.Control_groupBoxXML);
                    // Right is read before Left moves, because moving Left shifts Right by the
                    // same amount.
                    Int32 absRight = control.Right;
                    control.Left = FindControl(Constants.Control_groupBoxActivity).Left;
                    control.Width = absRight - control.Left;
                }
                else
                {
                    control.Text = Constants.Text_ExpandTree;

                    Int32 absRight = FindControl(Constants.Control_groupBoxActivity).Right;
                    control = FindControl(Constants.Control_groupBoxXML);
                    // Width is set before Left so Right is still the old edge. With Right at 800
                    // and the activity box ending at 400, Width becomes 390 and Left 410, leaving
                    // Right at 800.
                    control.Width = control.Right - (absRight + x);
                    control.Left = absRight + x;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Selects the tree node for each XML node matched by the XPath in the Xpath box. With
        /// several matches, each is selected in turn and the last one stays selected.
        /// </summary>
        internal void NavigateToNode()
        {
            try
            {
                if (!CheckData(CheckLevel.Xpath))
                {
                    return;
                }

                // Loads the XML only on first use; later calls reuse the cached document until
                // LoadXml runs again.
                if (xmlDocument == null)
                {
                    LoadXml();
                }

                XmlNodeList nodes = xmlDocument.SelectNodes(FindControl(Constants.Control_textBoxXpath).Text);
                foreach (XmlNode node in nodes)
                {
                    // The indexer requires every matched node to have been added by
                    // DisplayXmlNode. A missing key throws and is reported below.
                    TreeNode treeNode = nodeMap[node];
                    treeNode.EnsureVisible();
                    treeNode.TreeView.SelectedNode = treeNode;
                    treeNode.TreeView.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Builds window data from the boxes plus an XPath generated from the selected tree node,
        /// then passes it to ActivityEngine.ExecuteHighlight.
        /// </summary>
        internal void Highlight()
        {
            try
            {
                if (!CheckData(CheckLevel.Xml))
                {
                    return;
                }

                ActivityData data = new ActivityData();
                data.ProcessID = Int32.Parse(FindControl(Constants.Control_textBoxProcessId).Text);
                data.WindowTitle = FindControl(Constants.Control_textBoxWindowTitle).Text;
                data.WindowClass = FindControl(Constants.Control_textBoxWindowClass).Text;

                TreeView tree = (TreeView)FindControl(Constants.Control_treeViewXML);
                TreeNode node = tree.SelectedNode;
                if (node == null)
                {
                    MessageBox.Show(Constants.ErrorMsg_TreeNode, "Warning");
                    return;
                }
                data.ComponentXpath = GenerateComponentXpath(node);

                ActivityEngine.ExecuteHighlight(data);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Asks ActivityEngine.ExecuteGetXml for XML describing the window named in the boxes,
        /// caches it in xmlDocument, and rebuilds the tree view and nodeMap from it.
        /// </summary>
        internal void LoadXml()
        {
            try
            {
                if (!CheckData(CheckLevel.Xml))
                {
                    return;
                }

                TreeView tree = (TreeView)FindControl(Constants.Control_treeViewXML);
                // Both are cleared together so nodeMap holds only pairs for the tree now shown.
                tree.Nodes.Clear();
                nodeMap.Clear();

                // windows data
                ActivityData data = new ActivityData();
                data.ProcessID = Int32.Parse(FindControl(Constants.Control_textBoxProcessId).Text);
                data.WindowTitle = FindControl(Constants.Control_textBoxWindowTitle).Text;
                data.WindowClass = FindControl(Constants.Control_textBoxWindowClass).Text;

                xmlDocument = ActivityEngine.ExecuteGetXml(data);
                if (xmlDocument != null)
                {
                    // Builds the tree from the document's first child downward through
                    // DisplayXmlNode.
                    DisplayXmlNode(xmlDocument.FirstChild, tree.Nodes);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }
        
        /// <summary>
        /// For combo and list activity types, keeps the index and item text mutually exclusive. If
        /// isIndex is true the index box changed, so a non-empty index disables the item text and
        /// an empty one re-enables it. If false, the same happens the other way round.
        /// </summary>
        internal void SwitchVisible(Boolean isIndex)
        {
            try
            {
                ActivityType type = (ActivityType)Enum.Parse(typeof(ActivityType), ((ComboBox)FindControl(Constants.Control_comboBoxNames)).SelectedItem.ToString());
                Control control1 = FindControl(Constants.Control_textBoxIndex);
                Control control2 = FindControl(Constants.Control_textBoxItemText);
                if (type == ActivityType.GetComboItem || type == ActivityType.SelectComboItem
                    || type == ActivityType.GetListItem || type == ActivityType.SelectList)
                {
                    if (isIndex)
                    {
                        if (control1.Text.Length > 0)
                        {
                            control2.Enabled = false;
                        }
                        else
                        {
                            control2.Enabled = true;
                        }
                    }
                    else
                    {
                        if (control2.Text.Length > 0)
                        {
                            control1.Enabled = false;
                        }
                        else
                        {
                            control1.Enabled = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Writes the indexed XPath of the selected tree node into the output box. With nothing
        /// selected, GenerateComponentXpath warns and the box is set to an empty string.
        /// </summary>
        internal void OutputXpath()
        {
            try
            {
                TreeView tree = (TreeView)FindControl(Constants.Control_treeViewXML);
                TreeNode node = tree.SelectedNode;
                String xpath = GenerateComponentXpath(node);
                FindControl(Constants.Control_textBoxOutput).Text = xpath;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Validates at Activity level, then copies the activity name, the window fields and every
        /// enabled optional input into ActivityData. It runs the data through
        /// ActivityEngine.Execute and shows the request with its result.
        /// </summary>
        internal void ExecuteActivity()
        {
            try
            {
                if (!CheckData(CheckLevel.Activity))
                {
                    return;
                }

                ActivityData data = new ActivityData();
                data.Name = ((ComboBox)FindControl(Constants.Control_comboBoxNames)).SelectedItem.ToString();
                data.ProcessID = Int32.Parse(FindControl(Constants.Control_textBoxProcessId).Text);
                data.WindowTitle = FindControl(Constants.Control_textBoxWindowTitle).Text;
                data.WindowClass = FindControl(Constants.Control_textBoxWindowClass).Text;
                Control control;
                control = FindControl(Constants.Control_textBoxXpath);
                // Disabled inputs are skipped, leaving those ActivityData members as the new
                // object holds them, so ShowControls' enabling decides what is sent.
                if (control.Enabled)
                {
                    data.ComponentXpath = control.Text;
                }
                control = FindControl(Constants.Control_textBoxText);
                if (control.Enabled)
                {
                    data.Text = control.Text;
                }
                control = FindControl(Constants.Control_textBoxIndex);
                if (control.Enabled)
                {
                    // CheckData has already confirmed that this text parses whenever the box is
                    // enabled.
                    data.Index = Int32.Parse(control.Text);
                }
                control = FindControl(Constants.Control_textBoxItemText);
                if (control.Enabled)
                {
                    data.ItemText = control.Text;
                }
                control = FindControl(Constants.Control_textBoxTreeXpath);
                if (control.Enabled)
                {
                    data.TreeXpath = control.Text;
                }
                control = FindControl(Constants.Control_comboBoxIsSelected);
                if (control.Enabled)
                {
                    data.IsSelected = Boolean.Parse(((ComboBox)control).SelectedItem.ToString());
                }

                PropertyBag pb = ActivityEngine.Execute(data);

                StringBuilder sb = new StringBuilder();
                // The output is the request's own text, then "Result: ", the returned Data, and a
                // CRLF.
                sb.Append(data.ToString()).Append("Result: ").Append(pb.Data).Append("\r\n");
                FindControl(Constants.Control_textBoxOutput).Text = sb.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        internal void ClearText()
        {
            try
            {
                FindControl(Constants.Control_textBoxOutput).Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        /// <summary>
        /// Copies the output box text to the clipboard. The length check matters because
        /// Clipboard.SetText throws on an empty string.
        /// </summary>
        internal void CopyText()
        {
            try
            {
                Control control = FindControl(Constants.Control_textBoxOutput);
                if (control.Text.Length > 0)
                {
                    Clipboard.SetText(control.Text, TextDataFormat.Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
        }

        #region Private methods
        /// <summary>
        /// Worker body. It runs the XPath lookup off the UI thread, posts the answer to the Xpath
        /// box, then drops its own threadPool entry.
        /// </summary>
        private void StartGetComponentXpathThread(object threadStartParamsObject)
        {
            ThreadData data = (ThreadData)threadStartParamsObject;
            String result = ActivityEngine.ExecuteGetComponentXpath(data.ActivityData);
            try
            {
                SetText(data, result);
            }
            catch (InvalidOperationException)
            {
                // The form was closed before the result came back, so there is nowhere to show it.
            }

            // Runs on the worker thread while the UI thread may change the same dictionary, so it
            // takes the pool's lock.
            lock (threadPool)
            {
                threadPool.Remove(data.ThreadId);
            }
        }

        /// <summary>
        /// Writes text into the worker's target control. Called off the UI thread, it re-invokes
        /// itself through the form; Invoke waits while that second call runs on the UI thread and
        /// takes the direct branch.
        /// </summary>
        private void SetText(ThreadData data, String text)
        {
            if (data.Control.InvokeRequired)
            {
                MainForm.SetTextCallback cb = new MainForm.SetTextCallback(SetText);
                data.MainForm.Invoke(cb, data, text);
            }
            else
            {
                data.Control.Text = text;
            }
        }

        /// <summary>
        /// Reads the cursor position, the window under it and that window's process, climbing to
        /// the top-level window unless the process name contains "iexplore". It returns the handle,
        /// process ID, title, class and screen coordinates of the cursor.
        /// </summary>
        private ActivityData RetrieveWindowData()
        {
            Win32Api.POINT p;
            p.X = 0;
            p.Y = 0;
            Win32Api.GetCursorPos(ref p);

            IntPtr hWnd = Win32Api.WindowFromPoint(p.X, p.Y);
            UInt32 processID = 0;
            Win32Api.GetWindowThreadProcessId(hWnd, ref processID);

            Process process = Process.GetProcessById((Int32)processID);
            if (!process.ProcessName.ToLower().Contains("iexplore"))
            {
                // no need find top-level window for applet
                hWnd = FindTopLevelWindow(hWnd);
            }

            // Title and class are read into buffers of 256 characters, so longer text is
            // truncated.
            StringBuilder title = new StringBuilder(256);
            Win32Api.GetWindowText(hWnd, title, 256);

            StringBuilder className = new StringBuilder(256);
            Win32Api.GetClassName(hWnd, className, 256);

            ActivityData data = new ActivityData();
            data.WindowHandle = hWnd;
            data.ProcessID = (Int32)processID;
            data.WindowTitle = title.ToString();
            data.WindowClass = className.ToString();
            data.X = p.X;
            data.Y = p.Y;
            return data;
        }

        /// <summary>
        /// Adds one tree node labelled with the node's XPath filter and records the pair in
        /// nodeMap. It then recurses over the node's children in document order, so the tree
        /// mirrors the XML subtree.
        /// </summary>
        private void DisplayXmlNode(XmlNode xmlNode, TreeNodeCollection nodes)
        {
            if (xmlNode == null || nodes == null)
            {
                return;
            }

            TreeNode tree = nodes.Add(GenerateXpathFilter(xmlNode));
            nodeMap.Add(xmlNode, tree);
            for (XmlNode node = xmlNode.FirstChild; node != null; node = node.NextSibling)
            {
                DisplayXmlNode(node, tree.Nodes);
            }
        }

        private String GenerateIndexedSelector(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return String.Empty;
            }

            String filter = GenerateXpathFilter(xmlNode);
            if (filter.Length == 0)
            {
                return String.Empty;
            }

            String xpath = String.Format("/{0}", filter);

            // Matches siblings with the same filter under the parent, so the index counts only
            // look-alike siblings, not all children.
            XmlNodeList nodes = xmlNode.ParentNode.SelectNodes(filter);
            if (nodes == null)
            {
                return String.Empty;
            }
            // Fewer than two matches gives [1]; otherwise the index is this node's one-based
            // position among the matches.
            if (nodes.Count < 2)
            {
                xpath = String.Format("{0}[1]", xpath);
            }
            else
            {
                for (Int32 i = 0; i < nodes.Count; i++)
                {
                    XmlNode node = nodes[i];
                    if (node == xmlNode)
                    {
                        xpath = String.Format("{0}[{1}]", xpath, i + 1);
                        break;
                    }
                }
            }

            xmlNode = xmlNode.ParentNode;
            // Recursion stops at the document node, which adds no step.
            if (xmlNode.NodeType != XmlNodeType.Document)
            {
                String parent = GenerateIndexedSelector(xmlNode);
                xpath = xpath.Insert(0, parent);
            }
            return xpath;
        }

        private String GenerateXpathFilter(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return String.Empty;
            }

            StringBuilder filter = new StringBuilder();
            filter.Append(xmlNode.Name);

            XmlNodeType type = xmlNode.NodeType;
            if (type == XmlNodeType.Element && xmlNode.Attributes.Count > 0)
            {
                filter.Append("[");
                foreach (XmlAttribute attribute in xmlNode.Attributes)
                {
                    // Attributes after the first are joined with "and"; a value with an apostrophe
                    // is quoted with double quotes.
                    if (filter[filter.Length - 1] != '[')
                    {
                        filter.Append(" and ");
                    }
                    String quote = attribute.Value.Contains("'") ? "\"" : "'";
                    filter.Append("@").Append(attribute.Name).Append("=").Append(quote).Append(attribute.Value).Append(quote);
                }
                filter.Append("]");
            }
            return filter.ToString();
        }

        /// <summary>
        /// Finds the XmlNode paired with the tree node by scanning nodeMap's values, then builds
        /// its indexed XPath. It returns an empty string with a warning when no node is selected,
        /// and an empty string when the tree node is not in the map.
        /// </summary>
        private String GenerateComponentXpath(TreeNode treeNode)
        {
            try
            {
                if (treeNode == null)
                {
                    MessageBox.Show(Constants.ErrorMsg_TreeNode, "Warning");
                    return String.Empty;
                }

                XmlNode node = null;
                foreach (KeyValuePair<XmlNode, TreeNode> pair in nodeMap)
                {
                    if (pair.Value.Equals(treeNode))
                    {
                        node = pair.Key;
                        break;
                    }
                }
                return GenerateIndexedSelector(node);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
            }
            return String.Empty;
        }

        /// <summary>
        /// Passes the string's characters to Base64Decoder and reads the decoded bytes as UTF-8.
        /// </summary>
        private String Decode(String text)
        {
            char[] chars = text.ToCharArray();
            Base64Decoder base64 = new Base64Decoder(chars);
            StringBuilder builder = new StringBuilder();
            Byte[] bytes = base64.GetDecoded();
            builder.Append(Encoding.UTF8.GetChars(bytes));
            return builder.ToString();
        }

        /// <summary>
        /// Every level requires an integer process ID and a non-empty window class. The first
        /// failed check shows its warning and returns false, and any exception, such as a missing
        /// control, also yields false.
        /// </summary>
        private Boolean CheckData(CheckLevel level)
        {
            try
            {
                Int32 x;
                if (!Int32.TryParse(FindControl(Constants.Control_textBoxProcessId).Text, out x))
                {
                    MessageBox.Show(Constants.ErrorMsg_ProcessID, "Warning");
                    return false;
                }
                if (FindControl(Constants.Control_textBoxWindowClass).Text.Length == 0)
                {
                    MessageBox.Show(Constants.ErrorMsg_WindowClass, "Warning");
                    return false;
                }

                switch (level)
                {
                    case CheckLevel.Xpath:
                        {
                            if (FindControl(Constants.Control_textBoxXpath).Text.Length == 0)
                            {
                                MessageBox.Show(Constants.ErrorMsg_ComponentXpath, "Warning");
                                return false;
                            }
                        }
                        break;

                    case CheckLevel.Activity:
                        {
                            if (FindControl(Constants.Control_textBoxXpath).Text.Length == 0)
                            {
                                MessageBox.Show(Constants.ErrorMsg_ComponentXpath, "Warning");
                                return false;
                            }

                            Control control = FindControl(Constants.Control_textBoxIndex);
                            // The index is checked only when ShowControls enabled it for this
                            // activity type.
                            if (control.Enabled && !Int32.TryParse(control.Text, out x))
                            {
                                MessageBox.Show(Constants.ErrorMsg_Index, "Warning");
                                return false;
                            }

                            control = FindControl(Constants.Control_comboBoxIsSelected);
                            if (control.Enabled)
                            {
                                // IsSelected must have an item chosen, and that item must read as
                                // a bool; both failures share one message.
                                if (((ComboBox)control).SelectedItem == null)
                                {
                                    MessageBox.Show(Constants.ErrorMsg_IsSelected, "Warning");
                                    return false;
                                }

                                Boolean isChecked;
                                if (!Boolean.TryParse(((ComboBox)control).SelectedItem.ToString(), out isChecked))
                                {
                                    MessageBox.Show(Constants.ErrorMsg_IsSelected, "Warning");
                                    return false;
                                }
                            }
                        }
                        break;

                    default:
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error");
                return false;
            }
        }

        private IntPtr FindAppletWindow(IntPtr hWnd)
        {
            IntPtr applet = hWnd;
            while (true)
            {
                if (Win32Api.GetParent(applet) == IntPtr.Zero)
                {
                    break;
                }

                StringBuilder sb = new StringBuilder(256);
                Win32Api.GetClassName(applet, sb, 256);
                if (sb.ToString().Contains("IExplorerEmbeddedFrame"))
                {
                    break;
                }

                applet = Win32Api.GetParent(applet);
            }

            return applet;
        }

        /// <summary>
        /// Climbs parent by parent from the given window. It stops at the first handle that has no
        /// parent or that EnumWindowsCallback finds among the windows EnumChildWindows lists for a
        /// zero parent handle.
        /// </summary>
        private IntPtr FindTopLevelWindow(IntPtr hWnd)
        {
            IntPtr parent = hWnd;
            while (true)
            {
                if (Win32Api.GetParent(parent) == IntPtr.Zero)
                {
                    break;
                }

                // Reset before each enumeration because the callback only sets it to true.
                isTopLevel = false;
                Win32Api.EnumChildWindows(IntPtr.Zero, new Win32Api.EnumWindowsProc(EnumWindowsCallback), parent);
                if (isTopLevel)
                {
                    break;
                }

                parent = Win32Api.GetParent(parent);
            }

            return parent;
        }

        /// <summary>
        /// Compares each enumerated handle with the candidate passed in lParam. On a match it sets
        /// isTopLevel and returns false to end the enumeration early; otherwise it returns true to
        /// continue.
        /// </summary>
        private Boolean EnumWindowsCallback(IntPtr hWnd, IntPtr lParam)
        {
            if (hWnd == lParam)
            {
                isTopLevel = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Searches from the form itself, so controls are found at any nesting depth.
        /// </summary>
        private Control FindControl(String name)
        {
            return FindControl(form, name);
        }

        /// <summary>
        /// Depth-first search of the control tree that returns the first control whose Name matches
        /// exactly, or null when none does. Callers cast or dereference the result directly, so an
        /// unknown name surfaces as an exception in their catch blocks.
        /// </summary>
        private Control FindControl(Control parent, String name)
        {
            if (parent == null)
            {
                return null;
            }

            foreach (Control c in parent.Controls)
            {
                if (c.Name.Equals(name))
                {
                    return c;
                }

                if (c.HasChildren) // find recursively
                {
                    Control control = FindControl(c, name);
                    if (control != null)
                    {
                        return control;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
