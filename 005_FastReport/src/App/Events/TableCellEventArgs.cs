/*
 * Event data naming a table and a point, which the constructor requires to have a non-null table.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
namespace App.Events
{
    internal class TableCellEventArgs : EventArgs
    {
#pragma warning disable CS1591,1572,1573
        public FastReport.Table.TableBase Table;
        public Point Location;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TableCellEventArgs(FastReport.Table.TableBase table, Point location)
        {
            // A null table fails here with a plain Exception, so handlers can rely on Table being
            // set.
            if (table == null)
            {
                throw new System.Exception("The table should not be nill");
            }
            Table = table;
            Location = location;
        }
#pragma warning restore CS1591,1572,1573
    }
}

#pragma warning restore 1591
