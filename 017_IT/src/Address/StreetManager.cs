/*
 * Adds streets to the area lookup. Each area selection reloads that area's streets from the
 * adapter. Choosing a street moves the selected area to the street's own area when it differs,
 * which in turn reloads streets. Street types are cached statically once, like area types, and
 * Reset also clears the street state.
 */
using System;
using System.Linq;
using IT.Address.Common;
using IT.Address.Common.DTO;
using IT.Logger;
using IT.Server;

namespace IT.Address
{
    internal class StreetManager : AreaManager
    {
        internal enum Street_Type : int
        {
            без_улицы = 2,
            неизвестно = 3
        }

        public event EventHandler Streets_Ready;
        public event EventHandler Street_Redy;

        public RF_STREET_TYPE[] Street_Types
        {
            get
            {
                // This static cache is shared by all instances and filled by the first one.
                return RF_STREET.Street_Types ?? (RF_STREET.Street_Types = DA.Get_StreetTypes().ToArray());
            }
        }

        public RF_STREET[] Street_List { get; private set; }
        public RF_STREET Street_Selected { get; private set; }

        public StreetManager(IAddressDataAdapter da, int idAreaRoot)
            : base(da, idAreaRoot)
        {
            // Every Area_Select, including the one made inside Street_Select, triggers a street
            // reload.
            Area_Ready += (s, e) => ReloadStreets();

            var alm = Street_Types;
        }

        public override void Reset()
        {
            this.Debug("Reset()");
            try
            {
                base.Reset();
                Street_List = null;
                Street_Selected = null;
            }
            catch (Exception ex)
            {
                this.Error(ex, "Reset()");
                throw;
            }
        }

        public void ReloadStreets()
        {
            this.Debug("ReloadStreets()");
            try
            {
                // With no area selected, the old Street_List is kept, but Streets_Ready is still
                // raised.
                if (Area_Selected != null)
                    Street_List = DA.Get_Streets(Area_Selected.ID, 0, null).ToArray();

                OnStreets_Ready();
            }
            catch (Exception ex)
            {
                this.Error(ex, "ReloadStreets()");
                throw;
            }
        }


        public RF_STREET Street_GetOrCreateEmpty(long areaId = 0)
        {
            this.Debug("Street_GetOrCreateEmpty()");
            try
            {
                // An areaId of 0 means the selected area, which then must not be null. The finally
                // block reloads streets whether or not the call succeeded. Errors are logged and
                // null is returned.
                return DA.Street_GetOrCreateEmpty(areaId == 0 ? Area_Selected.ID : areaId);
            }
            catch (Exception ex)
            {
                this.Error(ex, "Street_GetOrCreateEmpty()");
            }
            finally
            {
                ReloadStreets();
            }
            return null;
        }

        public void Street_Select(RF_STREET item)
        {
            Street_Selected = item;

            OnStreet_Ready();

            // автоматом переходим на район или нас.пункт
            if (item != null && (Area_Selected == null || Area_Selected.ID != item.ID_RF_AREAS))
                Area_Select(DA.Get_Area(item.ID_RF_AREAS));
        }

        /// <summary>
        /// Raised by Street_Select before any area switch.
        /// </summary>
        protected virtual void OnStreet_Ready()
        {
            if (Street_Redy != null)
                Street_Redy(this, new EventArgs());
        }

        protected virtual void OnStreets_Ready()
        {
            if (Streets_Ready != null)
                Streets_Ready(this, new EventArgs());
        }
    }
}
