// Substituto da DI API do SAP Business One (SAPbobsCOM): só os enumeradores que os arquivos do
// produto usam. Os tipos de objeto têm os códigos de ObjType das tabelas do SAP (13 nota de saída,
// 18 nota de entrada, 30 lançamento contábil, ...), que o produto compara com o que lê do banco.
namespace SAPbobsCOM
{
    public enum BoObjectTypes
    {
        oBusinessPartners = 2,
        oItems = 4,
        oInvoices = 13,
        oCreditNotes = 14,
        oReturns = 16,
        oPurchaseInvoices = 18,
        oPurchaseCreditNotes = 19,
        oPurchaseReturns = 21,
        oJournalEntries = 30,
        oAlternateCatNum = 73,
        oDrafts = 112,
        oUserFields = 152,
        oUserTables = 153,
        oQueryCategories = 167,
        oUserQueries = 160,
        oFormattedSearches = 170,
        oUserObjectsMD = 206,
        BoRecordset = 300
    }

    public enum BoYesNoEnum
    {
        tNO = 0,
        tYES = 1
    }

    public enum BoFieldTypes
    {
        db_Alpha = 0,
        db_Numeric = 2,
        db_Date = 3,
        db_Float = 4
    }

    public enum BoFldSubTypes
    {
        st_Percentage = 37
    }

    public enum BoDocumentTypes
    {
        dDocument_Items = 0,
        dDocument_Service = 1
    }

    public enum BoUDOObjType
    {
        boud_MasterData = 1,
        boud_Document = 3
    }

    public enum BoUTBTableType
    {
        bott_MasterData = 1,
        bott_MasterDataLines = 2
    }

    public enum BoDataServerTypes
    {
        dst_MSSQL2005 = 4,
        dst_MSSQL2008 = 6,
        dst_MSSQL2012 = 7,
        dst_MSSQL2014 = 8,
        dst_HANADB = 9,
        dst_MSSQL2016 = 10,
        dst_MSSQL2017 = 11,
        dst_MSSQL2019 = 15,
        dst_MSSQL2022 = 16
    }

    public enum BoSuppLangs
    {
        ln_Portuguese_Br = 19
    }

    public enum BoXmlExportTypes
    {
        xet_ExportImportMode = 3
    }

    public enum BoWfTransOpt
    {
        wf_Commit = 0,
        wf_RollBack = 1
    }

    public enum BoFormattedSearchActionEnum
    {
        bofsaQuery = 2
    }

    public enum GeneralServiceDataInterfaces
    {
        gsGeneralData = 0,
        gsGeneralDataParams = 1
    }
}
