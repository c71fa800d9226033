/*
 * Declares a handler that receives a SharedValue and returns nothing.
 */
using System.Data.Common;
using FastReport.Utils;
using FastReport.Dialog;
using FastReport.StaticClasses;

namespace FastReport.StaticClasses
{
    public delegate void StringValueCalledEventHandler(SharedValue vi);

}
