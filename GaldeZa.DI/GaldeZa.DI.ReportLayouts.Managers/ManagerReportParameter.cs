/*
 * Holds one report parameter as a name and value, optionally tagged with the query object it
 * belongs to; the two-argument constructor leaves that tag null.
 */
using System;

namespace GaldeZa.DI.ReportLayouts.Managers
{
    public class ManagerReportParameter
    {
        public String QueryObject { get; set; }
        public String Name { get; set; }
        public object Value { get; set; }

        public ManagerReportParameter(String pName, object pValue)
        {
            this.Name = pName;
            this.Value = pValue;
        }
        public ManagerReportParameter(String pQueryObject, String pName, object pValue)
            : this(pName, pValue)
        {
            this.QueryObject = pQueryObject;
        }
    }
}
