/*
 * Handles the main window's house list. The toolbar and double-click handlers route to EditHouse
 * or DeleteChosenHouse, which work through HouseStore. After any change, LoadHouses rebuilds the
 * list from HouseStore so the view matches what is stored. ChosenHouse reads the selected row's
 * HouseItem back from its Tag.
 */
using System;
using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>The house commands of the main window: new sale, new rent, edit and delete, and the list of saved houses.</summary>
    public partial class MainForm
    {
        private void btnNewSell_Click(object sender, EventArgs e)
        {
            EditHouse(HouseDataType.Sell, null);
        }

        private void btnNewRent_Click(object sender, EventArgs e)
        {
            EditHouse(HouseDataType.Rent, null);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditChosenHouse();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteChosenHouse();
        }

        private void lvHouses_DoubleClick(object sender, EventArgs e)
        {
            EditChosenHouse();
        }

        /// <summary>Fills the list with the saved houses; each item's Tag is its HouseItem.</summary>
        public void LoadHouses()
        {
            // BeginUpdate and EndUpdate hold off repainting while the list is cleared and
            // refilled.
            lvHouses.BeginUpdate();
            lvHouses.Items.Clear();
            foreach (HouseItem house in HouseStore.List())
            {
                HouseData data = house.Data;
                ListViewItem item = new ListViewItem(new string[] {
                    data.Title,
                    (data.DataType == HouseDataType.Rent ? "出租" : "出售") + "/" + data.SubTypeName,
                    data.Price.ToString(),
                    data.BuildArea.ToString(),
                    data.AreaName });
                item.Tag = house;
                lvHouses.Items.Add(item);
            }
            lvHouses.EndUpdate();
        }

        private HouseItem ChosenHouse
        {
            // Null when nothing is selected; every command checks for this before acting.
            get { return lvHouses.SelectedItems.Count > 0 ? (HouseItem)lvHouses.SelectedItems[0].Tag : null; }
        }

        private void EditChosenHouse()
        {
            HouseItem house = ChosenHouse;
            if (house != null)
            {
                EditHouse(house.Data.DataType, house);
            }
        }

        /// <summary>
        /// A null house opens an empty form of the given type; otherwise the form gets the id and
        /// the stored data, so saving updates that house. Only an OK result reloads the list.
        /// </summary>
        private void EditHouse(HouseDataType type, HouseItem house)
        {
            using (HouseEdit form = new HouseEdit())
            {
                form.DataType = type;
                if (house != null)
                {
                    form.HouseId = house.Id;
                    form.BindHouseData(HouseStore.Load(house.Id));
                }
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    LoadHouses();
                }
            }
        }

        private void DeleteChosenHouse()
        {
            HouseItem house = ChosenHouse;
            // Deletion happens only after the user confirms with Yes; the list is then rebuilt to
            // drop the row.
            if (house != null && MessageBox.Show(this, "确认删除房源“" + house.Data.Title + "”？", Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                HouseStore.Delete(house.Id);
                LoadHouses();
            }
        }
    }
}
