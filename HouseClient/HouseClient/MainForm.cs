using System;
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
        private ListViewColumnSorter _sorter;

        public MainForm()
        {
            InitializeComponent();
            Icon = ResourceManager.Icon;
            _sorter = new ListViewColumnSorter(lvHouses,
                ListViewColumnSorter.ColumnType.String, ListViewColumnSorter.ColumnType.String,
                ListViewColumnSorter.ColumnType.Integer, ListViewColumnSorter.ColumnType.Integer,
                ListViewColumnSorter.ColumnType.String);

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
