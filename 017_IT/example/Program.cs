/*
 * Starts an address server from the AddressServerUri setting and a data file beside the program,
 * then runs a form that uses the control and the helper, and closes the server when the form
 * closes. The control shows a stored address and reports changes to a label. One button saves
 * through the control; the other opens the picker.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using IT.Address;

namespace AddressExample
{
    /// <summary>
    /// Does what a host of the address picker does: shows the ActiveX control ControlAddress on
    /// a form and calls the public API AddressHelper. AddressExample.exe [login [addressId]].
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            var login = args.Length > 0 ? args[0] : "operator";
            // With no second argument the id is 0. A non-numeric argument makes long.Parse throw
            // before the server is started.
            var id = args.Length > 1 ? long.Parse(args[1]) : 0;
            var host = AddressServer.AddressHost.Start(ConfigurationManager.AppSettings["AddressServerUri"],
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "address-data.xml"));
            Application.Run(new ExampleForm(login, id));
            // Runs only after Application.Run returns, that is after the form is closed.
            host.Close();
        }
    }

    internal class ExampleForm : Form
    {
        public ExampleForm(string login, long id)
        {
            Text = "IT.Address example";
            ClientSize = new Size(540, 290);
            var ctl = new ControlAddress { Location = new Point(10, 10) };
            var lb = new Label { Location = new Point(10, 230), Size = new Size(520, 20) };
            var btn_Save = new Button { Text = "SetAddress", Location = new Point(10, 255), Width = 100 };
            var btn_Pick = new Button { Text = "Picker...", Location = new Point(120, 255), Width = 100 };
            Controls.AddRange(new Control[] { ctl, lb, btn_Save, btn_Pick });

            ctl.AddressChanged += v => lb.Text = "IdAddress = " + v;
            // Init waits for the form's Load event, so it runs when the form is first shown rather
            // than in the constructor.
            Load += (s, e) => ctl.Init(login, "password", 0, id);
            btn_Save.Click += (s, e) =>
            {
                // An exception from SetAddress is shown in the label and does not end the program.
                try { lb.Text = "saved: IdAddress = " + ctl.SetAddress(); }
                catch (Exception ex) { lb.Text = ex.Message; }
            };
            // AddressHelper opens the picker window over this one and returns the chosen id.
            btn_Pick.Click += (s, e) =>
            {
                // The using block disposes the helper after each pick, so each click works with a
                // new one.
                using (var h = new AddressHelper(login, "password", 0))
                {
                    var chosen = h.GetAddressId(Handle, ctl.IdAddress);
                    lb.Text = chosen + ": " + h.GetAddressStr(chosen);
                }
            };
        }
    }
}
