/*
 * Edits a street's type and name in a modal dialog. Show copies each public read-write property of
 * the caller's street into a new RF_STREET, and the form works only on that copy. The Ok click
 * writes the trimmed name and the chosen type's id into the copy before ShowDialog returns. Ok
 * stays disabled until a type is selected and the name has text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IT.Address.Common.DTO;

namespace IT.Address
{
    /// <summary>
    /// Dialog to add a street to a settlement or to edit one: its type and name. It works on a
    /// copy, which replaces the caller's street only when the user confirms.
    /// </summary>
    internal class frmStreet : Form
    {
        private readonly RF_STREET street;
        private readonly ComboBox combo_Type;
        private readonly TextBox text_Name;
        private readonly Button btn_Ok;

        private frmStreet(RF_AREAS area, RF_STREET street)
        {
            this.street = street;
            Text = street.ID > 0 ? "Улица" : "Новая улица";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(360, 150);

            var lb_Area = new Label { Text = area == null ? null : area.FULL_NAME, Location = new Point(10, 10), Size = new Size(340, 20) };
            combo_Type = new ComboBox { Name = "combo_Type", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 40), Width = 120 };
            // A null Street_Types gives an empty list, so nothing can be selected and Ok stays
            // disabled.
            combo_Type.Items.AddRange(RF_STREET.Street_Types ?? new RF_STREET_TYPE[0]);
            // Preselects the street's own type, or else the first type, or nothing when the list
            // is empty.
            combo_Type.SelectedItem = combo_Type.Items.Cast<RF_STREET_TYPE>().FirstOrDefault(i => i.ID == street.ID_RF_STREET_TYPE)
                ?? (combo_Type.Items.Count > 0 ? combo_Type.Items[0] : null);
            text_Name = new TextBox { Name = "text_Name", Text = street.NAME, Location = new Point(140, 40), Width = 210 };
            btn_Ok = new Button { Name = "btn_Ok", Text = "Ok", DialogResult = DialogResult.OK, Location = new Point(190, 110) };
            var btn_Cancel = new Button { Name = "btn_Cancel", Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new Point(275, 110) };
            Controls.AddRange(new Control[] { lb_Area, combo_Type, text_Name, btn_Ok, btn_Cancel });
            AcceptButton = btn_Ok;
            CancelButton = btn_Cancel;

            text_Name.TextChanged += (s, e) => SetControlState();
            combo_Type.SelectedIndexChanged += (s, e) => SetControlState();
            // This runs before ShowDialog returns, so Show reads the entered values from the copy;
            // the cast relies on SetControlState keeping Ok disabled without a selection.
            btn_Ok.Click += (s, e) =>
            {
                this.street.NAME = text_Name.Text.Trim();
                this.street.ID_RF_STREET_TYPE = ((RF_STREET_TYPE)combo_Type.SelectedItem).ID;
            };
            // Sets Ok's starting state, since neither handler has fired yet.
            SetControlState();
        }

        private void SetControlState()
        {
            // A name of only spaces counts as empty, matching the Trim on save.
            btn_Ok.Enabled = combo_Type.SelectedItem != null && text_Name.Text.Trim().Length > 0;
        }

        /// <summary>
        /// True when the user confirmed; street then holds the entered type and name.
        /// </summary>
        public static bool Show(RF_AREAS area, ref RF_STREET street, IWin32Window owner)
        {
            var edit = new RF_STREET();
            // A null street makes ClonePropertyTo throw when it reads the first property.
            street.ClonePropertyTo(edit);
            using (var f = new frmStreet(area, edit))
                if (f.ShowDialog(owner) != DialogResult.OK)
                    return false;
            // Reached only on OK; the caller's old object keeps its former values.
            street = edit;
            return true;
        }
    }
}
