/*
 * Shows the flag members of an enum as checkable items and turns the checked items back into a
 * value of that enum. SetEnumValue records the enum type, fills the list and sizes the control to
 * fit. GetEnumValue relies on that recorded type, so it must run after SetEnumValue.
 */
namespace EnumFlags
{
    using OmQGuKaPTJ1VtR7Ys3K;
    using System;
    using System.Windows.Forms;

    internal class EnumCheckedListBox : CheckedListBox
    {
        private Type enumType;

        public EnumCheckedListBox()
        {
            this.BorderStyle = BorderStyle.None;
            this.Font = AppFonts.GetDefaultFont();
            this.CheckOnClick = true;
        }

        /// <summary>
        /// Joins the checked item names and parses them as one value of the recorded type. With
        /// nothing checked it returns that type's zero value.
        /// </summary>
        public Enum GetEnumValue()
        {
            string States = "";
            foreach (string state in base.CheckedItems)
            {
                States = States + state + StringDecoder.io("LAAgAA==");
            }
            if (States != "")
            {
                States = States.Remove(States.Length - 2);
                return (Enum) Enum.Parse(this.enumType, States);
            }
            return (Enum) Enum.ToObject(this.enumType, 0);
        }

        public void SetEnumValue(Enum value)
        {
            this.enumType = value.GetType();
            string[] names = Enum.GetNames(this.enumType);
            Array values = Enum.GetValues(this.enumType);
            // Unboxing to int needs an enum with an int underlying type; other underlying types
            // throw InvalidCastException.
            int i = (int) Enum.ToObject(this.enumType, value);
            float w = 0f;
            for (int j = 0; j < names.Length; j++)
            {
                int value2 = (int) values.GetValue(j);
                // Skips the zero member and any member whose two lowest bits are both set, e.g. 1
                // and 2 are listed but 3 and 7 are not (7 & 3 == 3).
                if ((value2 != 0) && ((value2 & 3) != 3))
                {
                    base.Items.Add(names[j]);
                    // An item is checked when it shares any bit with the value, e.g. value 5
                    // checks members 1 and 4.
                    base.SetItemChecked(base.Items.Count - 1, (i & value2) != 0);
                    float f = AppFonts.MeasureText(names[j]).Width;
                    if (f > w)
                    {
                        w = f;
                    }
                }
            }
            // The width is the widest name plus 20 pixels. The height leaves one spare row, e.g. 3
            // items at font height 13 give 4 * 14 = 56.
            this.Width = ((int) w) + 20;
            this.Height = (base.Items.Count + 1) * (AppFonts.GetDefaultFontHeight() + 1);
        }
    }
}
