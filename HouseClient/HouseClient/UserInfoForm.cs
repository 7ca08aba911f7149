/*
 * Shows the shared current user from HouseGlobal.CurrentUser in the form's text boxes and check
 * box when the form is built, and on OK writes the edited values back to that user and asks
 * HouseGlobal to save it.
 */
using System;
using System.Windows.Forms;

namespace HouseClient
{
    /// <summary>Edits the current user (HouseGlobal.CurrentUser): the contact data put on listings and the city.</summary>
    public partial class UserInfoForm : Form
    {
        public UserInfoForm()
        {
            InitializeComponent();
            CurrentUserInfo user = HouseGlobal.CurrentUser;
            txtDisplayName.Text = user.DisplayName;
            txtMobileNO.Text = user.MobileNO;
            txtTelephone.Text = user.Telephone;
            txtEmail.Text = user.Email;
            txtOICQ.Text = user.OICQ;
            txtCity.Text = user.City;
            txtCityArea.Text = user.CityArea;
            txtCompanyName.Text = user.CompanyName;
            chkCompany.Checked = user.IsCompanyUser;
        }

        /// <summary>
        /// Each text box is trimmed before it is stored, so a field holding only spaces is saved as
        /// an empty string, while the check box state is copied unchanged. No value is checked for
        /// format, and this handler does not close the form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            CurrentUserInfo user = HouseGlobal.CurrentUser;
            user.DisplayName = txtDisplayName.Text.Trim();
            user.MobileNO = txtMobileNO.Text.Trim();
            user.Telephone = txtTelephone.Text.Trim();
            user.Email = txtEmail.Text.Trim();
            user.OICQ = txtOICQ.Text.Trim();
            user.City = txtCity.Text.Trim();
            user.CityArea = txtCityArea.Text.Trim();
            user.CompanyName = txtCompanyName.Text.Trim();
            user.IsCompanyUser = chkCompany.Checked;
            // Saving comes only after every field has been assigned, so the saved user carries all
            // of the edits together.
            HouseGlobal.SaveCurrentUser();
        }
    }
}
