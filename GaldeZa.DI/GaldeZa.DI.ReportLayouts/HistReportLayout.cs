/*
 * Enums for report layouts: access privilege, folder or layout item, report engine, layout
 * variables, export formats, field types and field source.
 */
namespace GaldeZa.DI.ReportLayouts
{
    public enum ReportLayoutPrivilegeEnum
    {
        NoAccess,
        ReadOnly,
        ReadAndWrite
    }

    public enum eType
    {
        eFolder,
        eLayout
    }

    public enum eManager
    {
        eFastReport,
        eFastReportNet,
        eCrystalReport
    }

    public enum eReportLayoutVariable
    {
        Computer,
        CompanyDb,
        UserName,
        UserID,
        ReportDBName,
        Value
    }

    public enum eReportExportType
    {
        PDF,
        HTML,
        RTF,
        XLS,
        TXT,
        Choose
    }

    /// <summary>
    /// Only this enum sets its numbers explicitly, and they do not follow declaration order.
    /// dt_NUMBER = 0 is its default. In the other enums here, numbers follow declaration order from
    /// 0, so reordering their members changes the stored values.
    /// </summary>
    public enum eFieldType
    {
        dt_TEXT = 9,
        dt_NUMBER = 0,
        dt_DECIMAL = 5,
        dt_DATE = 10
    }

    public enum eSourceField
    {
        TableField,
        ScreenField
    }
}
