using System;
using System.Drawing;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter.UI;

namespace HouseClient
{
    /// <summary>
    /// The main window: the user's houses, and the commands that open the other screens. Each group of commands is
    /// added by its own part of this class (MainForm.*.cs).
    /// </summary>
    public partial class MainForm : Form
    {
        protected ListView lvHouses;
        protected ToolStrip toolStrip;
        private ListViewColumnSorter _sorter;

        public MainForm()
        {
            Text = "HouseClient";
            ClientSize = new Size(900, 560);
            StartPosition = FormStartPosition.CenterScreen;
            Icon = ResourceManager.Icon;

            toolStrip = new ToolStrip();
            toolStrip.Dock = DockStyle.Top;

            lvHouses = new ListView();
            lvHouses.Dock = DockStyle.Fill;
            lvHouses.View = View.Details;
            lvHouses.FullRowSelect = true;
            lvHouses.HideSelection = false;
            lvHouses.MultiSelect = false;
            lvHouses.Columns.Add("标题", 320);
            lvHouses.Columns.Add("类型", 90);
            lvHouses.Columns.Add("价格", 90);
            lvHouses.Columns.Add("面积", 90);
            lvHouses.Columns.Add("小区", 180);
            _sorter = new ListViewColumnSorter(lvHouses,
                ListViewColumnSorter.ColumnType.String, ListViewColumnSorter.ColumnType.String,
                ListViewColumnSorter.ColumnType.Integer, ListViewColumnSorter.ColumnType.Integer,
                ListViewColumnSorter.ColumnType.String);

            Controls.Add(lvHouses);
            Controls.Add(toolStrip);

            InitHouseCommands();
            InitPostingCommands();
            InitCaptureCommands();
            InitPersonalHouseCommands();
            InitUpdaterCommands();
        }

        partial void InitHouseCommands();
        partial void InitPostingCommands();
        partial void InitCaptureCommands();
        partial void InitPersonalHouseCommands();
        partial void InitUpdaterCommands();

        public ListView HouseList
        {
            get { return lvHouses; }
        }

        /// <summary>Adds a command button to the tool strip.</summary>
        public ToolStripButton AddCommand(string text, EventHandler onClick)
        {
            ToolStripButton button = new ToolStripButton(text);
            button.Click += onClick;
            toolStrip.Items.Add(button);
            return button;
        }
    }
}
