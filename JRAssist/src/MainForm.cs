/*
 * Builds the whole window in code: an activity group with the finder and ten labelled input rows,
 * a row of buttons, an output box and a hidden XML group with a tree. Every control is created
 * first, then the UIHelper, then the event handlers, so each handler finds both the helper and the
 * controls in place. Handlers only forward to helper methods, and the finder's press, drag and
 * release call them in a set order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JRAssist
{
    /// <summary>
    /// The assistant's window: the finder, the window and activity inputs, the output and the
    /// component tree, each wired to its UIHelper job. UIHelper finds the controls by Name.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Lets a worker thread hand a text to UIHelper.SetText on the UI thread.
        /// </summary>
        internal delegate void SetTextCallback(UIHelper.ThreadData data, String text);

        /// <summary>
        /// Set once in the constructor, after every control exists; each handler reads it.
        /// </summary>
        private UIHelper helper;

        public MainForm()
        {
            // The form is 410 wide, so anything placed at x 400 or more lies past its right edge.
            Text = "JRunner Assistant";
            Size = new Size(410, 575);
            MinimumSize = new Size(150, 100);
            MaximizeBox = false;

            // Sits at x 400, off the 410-wide form, and is hidden as well.
            GroupBox xml = Add(this, new GroupBox(), UIHelper.Constants.Control_groupBoxXML, "XML", 400, 10, 380);
            xml.Height = 325;
            xml.Visible = false;
            // A width of 0 is passed because Dock Fill then sizes the tree to the group.
            // HideSelection false keeps the selected node marked while the tree lacks focus.
            TreeView tree = Add(xml, new TreeView(), UIHelper.Constants.Control_treeViewXML, "", 0, 0, 0);
            tree.Dock = DockStyle.Fill;
            tree.HideSelection = false;

            GroupBox group = Add(this, new GroupBox(), UIHelper.Constants.Control_groupBoxActivity, "Activity", 10, 10, 380);
            group.Height = 325;
            // 32 by 32 matches the bitmaps that Resources draws.
            PictureBox finder = Add(group, new PictureBox(), UIHelper.Constants.Control_pictureBoxFind, "", 10, 20, 32);
            finder.Height = 32;
            finder.Image = Properties.Resources.cross;
            finder.BorderStyle = BorderStyle.FixedSingle;
            Add(group, new CheckBox(), UIHelper.Constants.Control_checkBoxMinimize, "Minimize while finding", 50, 15, 170);
            Add(group, new CheckBox(), UIHelper.Constants.Control_checkBoxWindowInfo, "Java window info", 50, 35, 140);
            Add(group, new CheckBox(), UIHelper.Constants.Control_checkBoxXpath, "Retrieve XPath", 220, 35, 140);
            Row(group, "Process ID", new TextBox(), UIHelper.Constants.Control_textBoxProcessId, 0);
            Row(group, "Window Title", new TextBox(), UIHelper.Constants.Control_textBoxWindowTitle, 1);
            Row(group, "Window Class", new TextBox(), UIHelper.Constants.Control_textBoxWindowClass, 2);
            Row(group, "Component Xpath", new TextBox(), UIHelper.Constants.Control_textBoxXpath, 3);
            ComboBox names = Row(group, "Activity", new ComboBox(), UIHelper.Constants.Control_comboBoxNames, 4);
            // DropDownList allows only listed entries. The list is filled by FillActivityNames
            // when the form loads.
            names.DropDownStyle = ComboBoxStyle.DropDownList;
            TextBox text = Row(group, "Text", new TextBox(), UIHelper.Constants.Control_textBoxText, 5);
            TextBox index = Row(group, "Index", new TextBox(), UIHelper.Constants.Control_textBoxIndex, 6);
            TextBox itemText = Row(group, "Item Text", new TextBox(), UIHelper.Constants.Control_textBoxItemText, 7);
            Row(group, "Tree Xpath", new TextBox(), UIHelper.Constants.Control_textBoxTreeXpath, 8);
            // Only the strings "True" and "False" can be picked.
            ComboBox isSelected = Row(group, "IsSelected", new ComboBox(), UIHelper.Constants.Control_comboBoxIsSelected, 9);
            isSelected.DropDownStyle = ComboBoxStyle.DropDownList;
            isSelected.Items.AddRange(new Object[] { "True", "False" });

            // Named with plain strings, not UIHelper.Constants.
            Button execute = Add(this, new Button(), "buttonExecute", "Execute", 10, 345, 75);
            Button outputXpath = Add(this, new Button(), "buttonOutputXpath", "Output Xpath", 90, 345, 90);
            Button clear = Add(this, new Button(), "buttonClear", "Clear", 185, 345, 60);
            Button copy = Add(this, new Button(), "buttonCopy", "Copy", 250, 345, 60);
            Button showTree = Add(this, new Button(), UIHelper.Constants.Control_buttonShowTree, UIHelper.Constants.Text_ShowTree, 355, 345, 35);
            Button load = Add(this, new Button(), UIHelper.Constants.Control_buttonLoad, "Load", 400, 345, 75);
            Button navigate = Add(this, new Button(), UIHelper.Constants.Control_buttonNavigate, "Navigate", 480, 345, 75);
            Button expand = Add(this, new Button(), UIHelper.Constants.Control_buttonExpand, UIHelper.Constants.Text_ExpandTree, 560, 345, 35);
            Button highlight = Add(this, new Button(), UIHelper.Constants.Control_buttonHighlight, "Highlight", 600, 345, 75);
            // The chained assignment hides all four tree buttons at once.
            load.Visible = navigate.Visible = expand.Visible = highlight.Visible = false;
            // Multiline with both scroll bars, so long output wraps nowhere and can be scrolled.
            TextBox output = Add(this, new TextBox(), UIHelper.Constants.Control_textBoxOutput, "", 10, 375, 380);
            output.Multiline = true;
            output.ScrollBars = ScrollBars.Both;
            output.Height = 150;

            helper = new UIHelper(this);
            // StartCapture is called before the form is minimized.
            finder.MouseDown += delegate { helper.StartCapture(); helper.MinimizeWindow(true); };
            // Inputs are filled only while the left button is held, so plain hovering over the
            // finder changes nothing.
            finder.MouseMove += delegate(Object sender, MouseEventArgs e) { if (e.Button == MouseButtons.Left) helper.FillWindowData(); };
            // The size is restored last, so the restored form cannot cover the point under the cursor.
            finder.MouseUp += delegate { helper.StopCapture(); helper.FillJavaWindowData(); helper.FillComponentXpath(); helper.MinimizeWindow(false); };
            names.SelectedIndexChanged += delegate { helper.ShowControls(); };
            text.TextChanged += delegate { helper.ShowAbout(); };
            index.TextChanged += delegate { helper.SwitchVisible(true); };
            itemText.TextChanged += delegate { helper.SwitchVisible(false); };
            execute.Click += delegate { helper.ExecuteActivity(); };
            outputXpath.Click += delegate { helper.OutputXpath(); };
            clear.Click += delegate { helper.ClearText(); };
            copy.Click += delegate { helper.CopyText(); };
            showTree.Click += delegate { helper.ShowTree(); };
            load.Click += delegate { helper.LoadXml(); };
            navigate.Click += delegate { helper.NavigateToNode(); };
            expand.Click += delegate { helper.ExpandTree(); };
            highlight.Click += delegate { helper.Highlight(); };
            // Runs when the form loads, so the activity combo is filled before the user can pick
            // from it.
            Load += delegate { helper.FillActivityNames(); };
            // Threads are disposed before the form closes.
            FormClosing += delegate { helper.DisposeThreads(); };
        }

        /// <summary>
        /// Names, labels and places a control and adds it to the parent.
        /// </summary>
        private static T Add<T>(Control parent, T control, String name, String text, Int32 x, Int32 y, Int32 width) where T : Control
        {
            // The Name is what UIHelper.Constants values refer to. Labels get an empty name.
            control.Name = name;
            control.Text = text;
            control.Location = new Point(x, y);
            control.Width = width;
            // Returns the control as T, so callers can set type-specific properties such as
            // Multiline or DropDownStyle.
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// Adds an input with its label in the given row of the activity group.
        /// </summary>
        private static T Row<T>(Control group, String label, T input, String name, Int32 row) where T : Control
        {
            // Rows are 26 pixels apart, and labels sit 3 pixels below their inputs so the text
            // lines up. For example, row 4 puts its label at y 167 and its input at y 164. Row 9,
            // the last, puts its input at y 294, inside the group's 325 height.
            Add(group, new Label(), String.Empty, label, 10, 63 + row * 26, 105);
            return Add(group, input, name, String.Empty, 115, 60 + row * 26, 255);
        }
    }
}
