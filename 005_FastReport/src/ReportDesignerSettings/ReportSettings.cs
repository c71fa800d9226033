/*
 * Keeps three editor flags and one indent width in static fields, loaded once from a node of the
 * global configuration tree when the class is first used and written back to that node by
 * SaveSettings. Callers read and change the values through the static accessors. Changes stay in
 * memory until SaveSettings runs.
 */
using System;
using FastReport.Utils;

namespace ReportDesignerSettings
{
    internal class ReportSettings
    {
        #region Fields
        static bool settingOneEnabled;
        static bool settingTwoEnabled;
        static bool settingThreeEnabled;
        static int indentWidth;
        #endregion

        #region Properties
        public static bool GetSettingOneEnabled()
        {
            return settingOneEnabled;
        }

        public static void SetSettingOneEnabled(bool value)
        {
            settingOneEnabled = value;
        }

        public static bool GetSettingTwoEnabled()
        {
            return settingTwoEnabled;
        }

        public static void SetSettingTwoEnabled(bool value)
        {
            settingTwoEnabled = value;
        }

        public static bool GetSettingThreeEnabled()
        {
            return settingThreeEnabled;
        }

        public static void SetSettingThreeEnabled(bool value)
        {
            settingThreeEnabled = value;
        }

        public static int GetIndentWidth()
        {
            return indentWidth;
        }

        public static void SetIndentWidth(int value)
        {
            indentWidth = value;
        }
        #endregion

        /// <summary>
        /// Runs once, before the first access to any member. If int.Parse throws here, the type
        /// fails to initialize and every later use raises TypeInitializationException.
        /// </summary>
        static ReportSettings() //constructor
        {
            XmlItem item = Config.Root.FindItem(EncodedText.il("RABlAHMAaQBnAG4AZQByAA==")).FindItem(EncodedText.il("QwBvAGQAZQA="));
            // A flag is false only when the stored text equals the compared value; any other
            // stored text makes it true.
            SetSettingOneEnabled(item.GetProp(EncodedText.il("RQBuAGEAYgBsAGUAVgBpAHIAdAB1AGEAbABTAHAAYQBjAGUA")) != EncodedText.il("MAA="));
            SetSettingTwoEnabled(item.GetProp(EncodedText.il("VQBzAGUAUwBwAGEAYwBlAHMA")) != EncodedText.il("MAA="));
            SetSettingThreeEnabled(item.GetProp(EncodedText.il("")) != EncodedText.il("MAA="));
            string value = item.GetProp(EncodedText.il("VABhAGIAUwBpAHoAZQA="));
            // A null or empty property gets the default text before parsing.
            if (String.IsNullOrEmpty(value))
                value = EncodedText.il("MgA=");
            // There is no range check, so zero or a negative width is accepted as stored.
            SetIndentWidth(int.Parse(value));
        }

        /// <summary>
        /// Uses the same node path and property keys as the constructor, so a saved value is read
        /// back on the next load.
        /// </summary>
        public static void SaveSettings()
        {
            XmlItem item = Config.Root.FindItem(EncodedText.il("RABlAHMAaQBnAG4AZQByAA==")).FindItem(EncodedText.il("QwBvAGQAZQA="));
            // The false branch writes exactly the value the constructor compares against, so each
            // flag round-trips.
            item.SetProp(EncodedText.il("RQBuAGEAYgBsAGUAVgBpAHIAdAB1AGEAbABTAHAAYQBjAGUA"), GetSettingOneEnabled() ? EncodedText.il("MQA=") : EncodedText.il("MAA="));
            item.SetProp(EncodedText.il("VQBzAGUAUwBwAGEAYwBlAHMA"), GetSettingTwoEnabled() ? EncodedText.il("MQA=") : EncodedText.il("MAA="));
            item.SetProp(EncodedText.il(""), GetSettingThreeEnabled() ? EncodedText.il("MQA=") : EncodedText.il("MAA="));
            // Written as integer text that int.Parse in the constructor can read back.
            item.SetProp(EncodedText.il("VABhAGIAUwBpAHoAZQA="), GetIndentWidth().ToString());
        }
    }
}
