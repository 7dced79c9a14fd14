/*
 * Declares the delegate types for state-change and table-adapter events.
 */
using System.Xml.Serialization;

using Obberel.DI.DataSetAdapter;

namespace Obberel.DI
{
    public delegate void ChangeStateEventHandler(object sender, ChangeStateEventArgs e);

    public delegate void TableAdapterEventHandler(object sender, TableAdapterEventArgs e);
}
