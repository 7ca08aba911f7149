using System;
using System.Windows.Forms;
using HouseClient.WebInfoExtracter;
using HouseClient.WebInfoExtracter.UI;

namespace HouseClient
{
    /// <summary>
    /// The main window: the user's houses, and the commands that open the other screens. The handlers of each group of
    /// commands are in their own part of this class (MainForm.*.cs).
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

            LoadHouses();
            HouseViewForm.GetHouseInfoFromBrowserHandler = CaptureHouse;
            SpiderManager.Instance.Start();
        }
    }
}
