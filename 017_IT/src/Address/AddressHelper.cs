/*
 * Wraps an address data adapter created from a login and password, and uses it to pick an address
 * through frmMain or to get an address as text by id.
 */
using System;
using System.Windows.Forms;

namespace IT.Address
{
    public class AddressHelper : IDisposable
    {
        IAddressDataAdapter da;
        int idAreaRoot;

        public AddressHelper(string login, string password, int idAreaRoot)
        {
            this.idAreaRoot = idAreaRoot;
            da = FactoryHelper.Def.Create_DA(login, password);
        }

        /// <summary>
        /// da is cleared after the first call, so a second Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (da != null)
            {
                da.Dispose();
                da = null;
            }
        }

        /// <summary>
        /// Passes the adapter, the stored root area id, the parent window handle and the starting
        /// id to frmMain.Show, and returns the id it gives back.
        /// </summary>
        public long GetAddressId(IntPtr parent, long id)
        {
            var ret = frmMain.Show(da, idAreaRoot, parent, id);
            return ret;
        }

        public string GetAddressStr(long id)
        {
            return da.Get_AddressStr(id);
        }

    }
}
