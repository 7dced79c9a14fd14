/*
 * Maps each eReportExportType value to a display label for export choices. Unlike FieldType, the
 * switch has no default branch.
 */
using System;

namespace GaldeZa.DI.ReportLayouts
{
    public class ReportExportType
    {
        public static String GetName(eReportExportType ReportExportType)
        {
            // Starting from null means any enum value not listed in the switch returns null to the
            // caller.
            String vName = null;
            switch (ReportExportType)
            {
                case eReportExportType.PDF:
                    vName = "PDF - Portable Document Format";
                    break;
                case eReportExportType.HTML:
                    vName = "HTML";
                    break;
                case eReportExportType.RTF:
                    vName = "RTF - Rich Text Format";
                    break;
                case eReportExportType.XLS:
                    vName = "XLS - Excel";
                    break;
                case eReportExportType.TXT:
                    vName = "TXT - Texto Simples";
                    break;
                case eReportExportType.Choose:
                    vName = "Escolher no momento da exportação";
                    break;
            }
            return vName;
        }
    }
}
