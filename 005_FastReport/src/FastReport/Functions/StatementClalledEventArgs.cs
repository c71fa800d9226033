/*
 * Declares a handler that takes two strings and returns an object through mValue.
 */
using System;
using System.Data.Common;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Functions
{
    public delegate void StatementCalledEventHandler(String mQr, String mFrmt, out Object mValue);
}
