/*
 * Drives the WinForms ControlAddress against the in-process address server shared by the "server"
 * collection, reaching child controls by designer name through Ui.Find. The tests cover loading a
 * stored address at Init, entering a new one through the area and street pop-ups followed by
 * SetAddress, and the refusals before Init and for a bad street or house.
 */
using System;
using System.Windows.Forms;
using Xunit;
using static IT.Address.Tests.Ui;

namespace IT.Address.Tests
{
    /// <summary> The ActiveX control ControlAddress against the address server. </summary>
    [Collection("server")]
    public class ControlAddressTests
    {
        [Fact]
        public void Init_LoadsAnExistingAddressIntoItsBoxes()
        {
            using (var c = new ControlAddress())
            {
                // The value stays -1 if AddressChanged never fires, so seeing 2 afterwards proves
                // that Init raised the event with the loaded id.
                long reported = -1;
                c.AddressChanged += v => reported = v;
                // Passing 2 as the last argument makes Init load address 2, and that sets
                // IdAddress, IdArea, IdStreet and the boxes.
                Assert.True(c.Init("operator", "x", 0, 2));

                Assert.Equal(2, c.IdAddress);
                Assert.Equal(200, c.IdArea);
                Assert.Equal(8, c.IdStreet);
                Assert.Equal(2, reported);
                Assert.Equal("61002", Find<TextBox>(c, "text_Index").Text);
                Assert.Equal("г. Харьков, Харьковская обл.", Find<TextBox>(c, "text_Area").Text);
                Assert.Equal("ул. Сумская", Find<TextBox>(c, "text_Street").Text);
                Assert.Equal("10 кв.5", c.FullHouse);
                // Once an address is loaded, the area and street boxes are disabled.
                Assert.False(Find<TextBox>(c, "text_Area").Enabled);
                Assert.False(Find<TextBox>(c, "text_Street").Enabled);
                // The result label joins the index, the area, the street and the house, separated
                // by commas and a space.
                Assert.Equal("61002, г. Харьков, Харьковская обл., ул. Сумская 10 кв.5", Find<Label>(c, "lb_Result").Text);
            }
        }

        [Fact]
        public void TypingAreaAndStreet_OpensThePopUps_AndSetAddressSavesTheBoxes()
        {
            using (var form = new Form())
            using (var h = new AddressHelper("operator", "x", 0))
            {
                var c = new ControlAddress();
                form.Controls.Add(c);
                form.Show();
                c.Init("operator", "x", 0, 0);
                Find<TextBox>(c, "text_Index").Text = "61002";

                // OnDialog is armed before the text change that opens the pop-up. Its timer clicks
                // Ok on the pop-up, and after that IdArea holds the chosen area.
                OnDialog<frmPopUp>(d => { });
                Find<TextBox>(c, "text_Area").Text = "харьков";
                Assert.Equal(200, c.IdArea);
                OnDialog<frmPopUp>(d => { });
                Find<TextBox>(c, "text_Street").Text = "сумская";
                Assert.Equal(8, c.IdStreet);
                c.FullHouse = "15";

                // SetAddress saves the boxes and returns the new id, which is also stored in
                // IdAddress. The helper's separate connection then reads the address back as text.
                var id = c.SetAddress();
                Assert.Equal(id, c.IdAddress);
                Assert.Equal("61002, г. Харьков, Харьковская обл., ул. Сумская 15", h.GetAddressStr(id));
            }
        }

        [Fact]
        public void IdsBeforeInit_AndCreateAddressWithoutStreetOrHouse_AreRefused()
        {
            using (var c = new ControlAddress())
            {
                // Setting an id before Init throws InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => c.IdArea = 5);
                c.Init("operator", "x", 0, 0);
                // A street id the data does not hold throws ArgumentException. Street 8 with an
                // empty house throws ArgumentNullException.
                Assert.Throws<ArgumentException>(() => c.CreateAddress("1", 9999, "1"));
                Assert.Throws<ArgumentNullException>(() => c.CreateAddress("1", 8, ""));
            }
        }
    }
}
