/*
 * Drives the frmMain address picker page by page, as a user would, using the Ui helpers and the
 * shared in-process server. Each test then reads the saved address back through the adapter as
 * text. The tests cover a normal pick, a settlement without streets, adding a street as sysdba,
 * and AddressHelper opening on an existing address.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using IT.Address.Common.DTO;
using Xunit;
using static IT.Address.Tests.Ui;

namespace IT.Address.Tests
{
    /// <summary> The address picker (frmMain) against the address server. </summary>
    [Collection("server")]
    public class WizardTests
    {
        /// <summary>
        /// Types the search text and raises OnKeyUp with Return to run the search. It then selects
        /// the area whose NAME matches and moves on with btn_Next.
        /// </summary>
        private static void FindSettlement(Form f, string text, string name)
        {
            var find = Find<TextBox>(f, "text_Find");
            find.Text = text;
            PressEnter(find);
            Select<RF_AREAS>(Find<ListBox>(f, "listBox_Areas"), a => a.NAME == name);
            Click(f, "btn_Next");
        }

        [Fact]
        public void FindSettlementPickStreetEnterHouse_OkReturnsSavedAddress()
        {
            using (var da = FactoryHelper.Def.Create_DA("operator", "x"))
            using (var f = new frmMain(da, 0))
            {
                f.Show();
                // Next stays disabled until a settlement is chosen.
                Assert.False(Find<Button>(f, "btn_Next").Enabled);
                FindSettlement(f, "бровар", "Бровары");

                Assert.False(Find<Button>(f, "btn_Edit").Enabled); // editing streets is for SYSDBA
                Select<RF_STREET>(Find<ListBox>(f, "listBox_Streets"), s => s.NAME == "Независимости");
                Click(f, "btn_Next");

                Assert.Equal("г. Бровары, Броварской р-н, Киевская обл.", Find<TextBox>(f, "text_Atea").Text);
                // Ok stays disabled until the index and house are filled in.
                Assert.False(Find<Button>(f, "btn_Ok").Enabled);
                Find<TextBox>(f, "text_Index").Text = "07400";
                Find<TextBox>(f, "text_FullHouse").Text = "5";
                Click(f, "btn_Ok");

                Assert.Equal(DialogResult.OK, f.DialogResult);
                // The id the dialog returns reads back, through the adapter, as the full address
                // text.
                Assert.Equal("07400, г. Бровары, Броварской р-н, Киевская обл., ул. Независимости 5", da.Get_AddressStr(f.IdAddress));
            }
        }

        [Fact]
        public void NoStreet_CreatesTheEmptyStreetOnceAndSavesWithoutStreet()
        {
            using (var da = FactoryHelper.Def.Create_DA("operator", "x"))
            using (var f = new frmMain(da, 0))
            {
                f.Show();
                FindSettlement(f, "петровское", "Петровское");
                Assert.Empty(Find<ListBox>(f, "listBox_Streets").Items);

                var noStreet = Find<CheckBox>(f, "checkBox_NoStreet");
                // The box is switched on, off and on again. The server still holds a single empty
                // street for the area, and the list selects it.
                noStreet.Checked = true;
                noStreet.Checked = false;
                noStreet.Checked = true;
                Assert.Single(da.Get_Streets(104, 2, null));
                Assert.Equal("-- Без улицы --", ((RF_STREET)Find<ListBox>(f, "listBox_Streets").SelectedItem).NAME);

                Click(f, "btn_Next");
                Find<TextBox>(f, "text_Index").Text = "08320";
                Find<TextBox>(f, "text_FullHouse").Text = "1";
                Click(f, "btn_Ok");
                // With the empty street, the address text has no street part: the house follows
                // the region directly.
                Assert.Equal("08320, с. Петровское, Бориспольский р-н, Киевская обл., 1", da.Get_AddressStr(f.IdAddress));
            }
        }

        [Fact]
        public void AddStreet_AsSysdba_SavesItAndListsIt()
        {
            using (var da = FactoryHelper.Def.Create_DA("sysdba", "x"))
            using (var f = new frmMain(da, 0))
            {
                f.Show();
                FindSettlement(f, "харьков", "Харьков");
                Assert.True(Find<Button>(f, "btn_Edit").Enabled);

                Find<TextBox>(f, "text_Find").Text = "пушкинская";
                // The street dialog is armed before Add opens it. The handler types the name, and
                // the timer clicks Ok once it is enabled.
                OnDialog<frmStreet>(d => Find<TextBox>(d, "text_Name").Text = "Пушкинская");
                Click(f, "btn_Add");

                var added = da.Get_Streets(200, 0, "Пушкинская").Single();
                // The street is saved with street type id 1.
                Assert.Equal(1, added.ID_RF_STREET_TYPE);
                // the page shows the reloaded streets at its next search
                Click(f, "btn_Find");
                Assert.Contains(Find<ListBox>(f, "listBox_Streets").Items.Cast<RF_STREET>(), s => s.ID == added.ID);
            }
        }

        [Fact]
        public void AddressHelper_OpensOnTheAddress_KeepsItsIdUnchanged_SavesANewOneWhenChanged()
        {
            using (var h = new AddressHelper("operator", "x", 0))
            {
                string index = null, house = null;
                // The first dialog is only read and then confirmed unchanged, so GetAddressId
                // returns the same id 3 it was given.
                OnDialog<frmMain>(d => { index = Find<TextBox>(d, "text_Index").Text; house = Find<TextBox>(d, "text_FullHouse").Text; });
                Assert.Equal(3, h.GetAddressId(IntPtr.Zero, 3));
                Assert.Equal("65026", index);
                Assert.Equal("7а", house);

                // Changing the house makes the dialog save a new address. The returned id differs
                // from 3, and the new id carries the new house.
                OnDialog<frmMain>(d => Find<TextBox>(d, "text_FullHouse").Text = "9");
                var id = h.GetAddressId(IntPtr.Zero, 3);
                Assert.NotEqual(3, id);
                Assert.Equal("65026, г. Одесса, Одесская обл., ул. Дерибасовская 9", h.GetAddressStr(id));
            }
        }
    }
}
