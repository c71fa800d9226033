/*
 * Defines serializable data records for an address directory: area types, areas, street types,
 * streets and addresses. Each record is filled from one database row by Init, which first calls
 * the base Init to read ID and NAME and then reads its own columns by name. Display text comes
 * from ToString overrides. Areas and streets look up their type in static arrays shared by all
 * instances, and when an array is not loaded only NAME is shown. State is a typed view of the
 * serialized integer ID_STATE.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Runtime.Serialization;
using IT.Data;

namespace IT.Address.Common.DTO
{
    [DataContract]
    public class Dto_Base : IDto_Reader
    {
        [DataMember]
        [ReadOnly(true)]
        public virtual long ID { get; set; }

        [DataMember]
        [Description("Наименование")]
        [DisplayName("Наименование")]
        public virtual string NAME { get; set; }

        [Browsable(false)]
        [DataMember]
        public int ID_STATE { get; set; }

        /// <summary>
        /// State only converts to and from ID_STATE, so the serialized member is what carries the
        /// state, and setting either property changes both.
        /// </summary>
        public DataState State
        {
            get { return (DataState)this.ID_STATE; }
            set { this.ID_STATE = (int)value; }
        }

        public Dto_Base()
        {
            // New objects start as Unchanged, and callers mark them Added or Modified. The
            // adapter's Set_Area and Set_Street check for Modified.
            this.State = DataState.Unchanged;
        }

        public virtual void Init(System.Data.Common.DbDataReader dr)
        {
            // Columns are found by name through GetOrdinal, so every query that feeds Init must
            // return columns named ID and NAME.
            this.ID = dr.GetInt64(dr.GetOrdinal("ID"));
            this.NAME = dr.GetString(dr.GetOrdinal("NAME"));
        }
    }

    // ------------------ Тип области
    [Serializable]
    [DataContract]
    public class RF_AREA_TYPE : Dto_Base
    {
        [DataMember]
        public string PREFIX { get; set; }
        [DataMember]
        public string SUFFIX { get; set; }

        [DataMember]
        public AreaTypeCountry FLAG { get; set; }

        public override void Init(System.Data.Common.DbDataReader dr)
        {
            base.Init(dr);
            this.PREFIX = dr.GetString("PREFIX");
            this.SUFFIX = dr.GetString("SUFFIX");
            this.FLAG = (AreaTypeCountry)dr.GetByte("FLAG").Value;
        }
    }

    // ------------------ Области
    [Serializable]
    [DataContract]
    public class RF_AREAS : Dto_Base
    {
        /// <summary>
        /// This static array is shared by every RF_AREAS instance, and ToString searches it for the
        /// area's type, so it must be loaded before areas can show their type prefix and suffix.
        /// </summary>
        public static RF_AREA_TYPE[] Area_Types { get; set; }

        [DataMember]
        public long PARENT { get; set; }

        [DataMember]
        public long ID_RF_AREA_TYPE { get; set; }

        [DataMember]
        public string NAME_RUS { get; set; }

        [DataMember]
        public string KOATUU { get; set; }

        [DataMember]
        public int HAVE_STREETS { get; set; }

        [DataMember]
        public string FULL_NAME { get; set; }

        [DataMember]
        public int ID_ROOT { get; set; }

        public override void Init(System.Data.Common.DbDataReader dr)
        {
            base.Init(dr);
            this.HAVE_STREETS = dr.GetInt32("HAVE_STREETS", 0);
            this.ID_RF_AREA_TYPE = dr.GetInt32("ID_RF_AREA_TYPE", 0); // выпадающий список может содержать !!! 0
            this.ID_ROOT = dr.GetInt32("ID_ROOT", 0);
            this.KOATUU = dr.GetString("KOATUU");
            this.NAME_RUS = dr.GetString("NAME_RUS");
            // PARENT is given -1 as the fallback argument, while the other numeric columns here
            // are given 0.
            this.PARENT = dr.GetInt64("PARENT", -1);
            this.FULL_NAME = dr.GetString("FULL_NAME");
        }

        /// <summary>
        /// Joins PREFIX, NAME and SUFFIX with single spaces. For example, PREFIX "p", NAME "N" and
        /// an empty SUFFIX give "p N " with a trailing space. If the selector returns null, only
        /// NAME is returned.
        /// </summary>
        public string ToString(Func<long, RF_AREA_TYPE> selector)
        {
            var o = selector(this.ID_RF_AREA_TYPE);
            if (o == null)
                return this.NAME;
            return string.Format("{0} {1} {2}", o.PREFIX, this.NAME, o.SUFFIX);
        }

        public override string ToString()
        {
            if (Area_Types == null)
                return this.NAME;
            // The lambda ignores its argument x and matches on this area's ID_RF_AREA_TYPE. An
            // unmatched ID makes FirstOrDefault return null, so the overload above falls back to
            // NAME.
            return this.ToString(x => Area_Types.FirstOrDefault(i => i.ID == this.ID_RF_AREA_TYPE));
        }
    }

    [Serializable]
    [DataContract]
    public class RF_STREET_TYPE : Dto_Base
    {
        [DataMember]
        public string NAME_SHORT { get; set; }

        public override void Init(System.Data.Common.DbDataReader dr)
        {
            base.Init(dr);
            this.NAME_SHORT = dr.GetString("NAME_SHORT");
        }

        public override string ToString()
        {
            return this.NAME_SHORT;
        }
    }

    [Serializable]
    [DataContract]
    public class RF_STREET : Dto_Base
    {
        /// <summary>
        /// This public static field is shared by all streets and is read only by ToString.
        /// </summary>
        public static RF_STREET_TYPE[] Street_Types;

        [DataMember]
        public long ID_RF_STREET_TYPE { get; set; }

        [DataMember]
        public long ID_RF_AREAS { get; set; }

        public override void Init(System.Data.Common.DbDataReader dr)
        {
            base.Init(dr);
            ID_RF_AREAS = dr.GetInt64("ID_RF_AREAS").Value;
            ID_RF_STREET_TYPE = dr.GetInt64("ID_RF_STREET_TYPE").Value;
        }

        public override string ToString()
        {
            // A matching type is printed through RF_STREET_TYPE.ToString, which gives its
            // NAME_SHORT. With no match, FirstOrDefault yields null, which string.Format writes as
            // empty text, so the result is NAME with a leading space.
            if (Street_Types != null)
                return string.Format("{0} {1}",
                    Street_Types.FirstOrDefault(i => i.ID == this.ID_RF_STREET_TYPE),
                    this.NAME);
            return this.NAME;
        }
    }

    // ------------------ Адрес
    [Serializable]
    [DataContract]
    public class LT_ADDRESS : Dto_Base
    {
        [DataMember]
        public long ID_RF_STREET { get; set; }

        [DataMember]
        public long? HOUSE { get; set; }

        [DataMember]
        public long? DROB { get; set; }

        [DataMember]
        public string LETTER { get; set; }

        [DataMember]
        public long? BUILDING { get; set; }

        [DataMember]
        public string FLAT { get; set; }

        [DataMember]
        public string POST_INDEX { get; set; }

        [DataMember]
        public string OFFICE { get; set; }

        [DataMember]
        public string HOUSE_NUMBER { get; set; }

        [DataMember]
        public string FULL_HOUSE { get; set; }

        /// <summary>
        /// The stored FULL_HOUSE is preferred, and only when it is null is the text built from its
        /// parts; an empty string is returned as is. Each part is added only when present, and a
        /// null LETTER adds nothing because concatenation treats null as empty. Example: HOUSE 12,
        /// DROB 3, LETTER "а", BUILDING 2, FLAT "5" and no OFFICE give "12 / 3а корп.2 кв.5".
        /// </summary>
        public string FullHouse
        {
            get
            {
                var r = this.FULL_HOUSE;
                if (r == null)
                    r = (this.HOUSE.HasValue ? this.HOUSE.Value.ToString() : "")
                        + (this.DROB.HasValue ? " / " + this.DROB.Value.ToString() : "")
                        + this.LETTER
                        + (this.BUILDING.HasValue ? " корп." + this.BUILDING.Value.ToString() : "")
                        + (!string.IsNullOrEmpty(this.FLAT) ? " кв." + this.FLAT : "")
                        + (!string.IsNullOrEmpty(this.OFFICE) ? " оф." + this.OFFICE : "");
                return r;
            }
        }

        public override void Init(System.Data.Common.DbDataReader dr)
        {
            base.Init(dr);
            // Only ID_RF_STREET is given a fallback of 0. HOUSE, DROB and BUILDING are nullable
            // and are read without one.
            this.ID_RF_STREET = dr.GetInt64("ID_RF_STREET", 0);
            this.HOUSE = dr.GetInt64("HOUSE");
            this.DROB = dr.GetInt64("DROB");
            this.LETTER = dr.GetString("LETTER");
            this.BUILDING = dr.GetInt64("BUILDING");
            this.FLAT = dr.GetString("FLAT");
            this.POST_INDEX = dr.GetString("POST_INDEX");
            this.OFFICE = dr.GetString("OFFICE");
            this.HOUSE_NUMBER = dr.GetString("HOUSE_NUMBER");
            this.FULL_HOUSE = dr.GetString("FULL_HOUSE");
        }
    }
}
