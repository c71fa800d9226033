/*
 * Base user control that gives derived address controls a shared lifecycle and helpers. Init
 * stores the manager, raising AmChanged when a different instance arrives, wires events once, then
 * runs the Init_Internal hook and refreshes control state. SetControlState raises CheckReady
 * before calling its hook. Exceptions in Init, Reset and SetControlState are shown to the user and
 * logged, not rethrown. Ready is raised only while IsReady is true.
 */
#region Using

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace IT.Address.UC
{
    [ComVisible(false)]
    public class UC_Base : UserControl
    {
        /// <summary>
        /// Splits on space, comma, period and hyphen and drops empty pieces, so "12-34 Main St."
        /// gives "St". Null, empty or separator-only input such as "--" gives null.
        /// </summary>
        public static string Get_LastWord(string src)
        {
            if (!string.IsNullOrEmpty(src)) {
                string[] ss = src.Split(new char[] { ' ', ',', '.', '-' },
                    StringSplitOptions.RemoveEmptyEntries);
                if (ss.Length == 0) {
                    return null;
                }
                return ss[ss.Length - 1];
            }
            else {
                return null;
            }
        }
        /// <summary>
        /// A null args still clears the binding but leaves selection and focus alone.
        /// </summary>
        protected static void FillList(ListControl list, Array args)
        {
            list.DataSource = args;

            // SelectedIndexを0にして、フォーカスを移す。
            if (args != null && args.Length > 0) {
                list.SelectedIndex = 0;
                list.Select();
            }
        }

        #region Event AmChanged

        public event EventHandler AmChanged;
        protected virtual void OnAmChanged()
        {
            if (AmChanged != null) {
                AmChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Event CheckReady

        public event EventHandler CheckReady;
        protected virtual void OnCheckReady()
        {
            if (CheckReady != null) {
                CheckReady(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Event Ready

        public event EventHandler Ready;
        /// <summary>
        /// Returns true whether or not Ready was raised.
        /// </summary>
        protected virtual bool OnReady()
        {
            if (Ready != null && IsReady) {
                Ready(this, EventArgs.Empty);
            }
            return true;
        }

        public virtual bool IsReady { get; protected set; }

        #endregion

        #region Events

        internal void Init(AddressManager am)
        {
            Debug("Init()");
            try {
                Requires.NotNull(am, "am");
                // Compares by reference, so calling Init again with the same manager does not
                // raise AmChanged.
                if (!object.ReferenceEquals(this.am, am)) {
                    this.am = am;
                    OnAmChanged();
                }
                // Event wiring runs only on the first Init, but Init_Internal runs on every call.
                if (!isInitEvent) {
                    InitEvent_Internal();
                }
                isInitEvent = true;
                Init_Internal();
                SetControlState();
            }
            catch (Exception ex) {
                // A null am from Requires.NotNull ends up here, so the caller gets no exception.
                Error(ex, "Init()");
            }
        }
        public void Reset()
        {
            Debug("Reset()");
            try {
                Reset_Internal();
            }
            catch (Exception ex) {
                Error(ex, "Reset()");
            }
        }
        protected void SetControlState()
        {
            Debug("SetControlState()");
            try {
                // CheckReady is raised first so handlers can update readiness before the derived
                // state logic runs.
                OnCheckReady();
                SetControlState_Internal();
            }
            catch (Exception ex) {
                Error(ex, "SetControlState()");
            }
        }

        #endregion
        internal AddressManager am;
        protected bool isInitEvent;

        internal virtual void Init_Internal() { }
        internal virtual void InitEvent_Internal() { }
        protected virtual void Reset_Internal() { }
        protected virtual void SetControlState_Internal() { }

        protected void Debug(string formatStr, params object[] args)
        {
            LocalLogger.Debug(formatStr, args);
        }
        /// <summary>
        /// Shows the full exception text in a modal box before it is logged.
        /// </summary>
        protected void Error(Exception ex, string formatStr, params object[] args)
        {
            MessageBox.Show(ex.ToString(), Ap.AppCaption,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            LocalLogger.Error(ex, formatStr, args);
        }
    }
}
