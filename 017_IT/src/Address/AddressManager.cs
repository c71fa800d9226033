/*
 * Tracks the selected address on top of street selection, loading the address's street through the
 * data adapter whenever it differs from the selected street.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using IT.Logger;
using IT.Address.Common;
using IT.Address.Common.DTO;

namespace IT.Address {
    class AddressManager : StreetManager {
        #region properties
        public LT_ADDRESS Address_Selected { get; private set; }
        #endregion

        public AddressManager(IAddressDataAdapter da, Int32 idAreaRoot) : base(da, idAreaRoot) { }


        public void Address_Select(LT_ADDRESS item) {
            this.Debug("Address_Select()");
            try {
                //select address
                if(Address_Selected == null || Address_Selected.ID > 0) {
                    Address_Selected = item;
                }

                if(item != null) {
                    if(Street_Selected == null || Street_Selected.ID != item.ID_RF_STREET) {
                        // Skipped when that street is already selected, avoiding a repeat lookup.
                        Street_Select(DA.Get_Street(item.ID_RF_STREET));
                    }
                }
            } catch(Exception ex) {
                this.Error(ex, "Address_Select()");
                throw;
            }
        }

        public override void Reset() {
            base.Reset();
            Address_Selected = null;
        }
    }
}
