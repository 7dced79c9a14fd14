/*
 * Holds an SAP company and builds TableUserService and UdoService helpers for it. GetUdoMasterData
 * maps a UserTable to a master-data Udo description.
 */
using GaldeZa.DI.Sbo;

namespace GaldeZa.DI.SboUserTables
{
    public class SboUserTablesCreateProxy
    {
        private readonly SAPbobsCOM.Company _sboCompany;
        private readonly TableUserService _tableUserService;
        private readonly UdoService _udoService;

        public SboUserTablesCreateProxy(SAPbobsCOM.Company sboCompany)
        {
            _sboCompany = sboCompany;
            _tableUserService = new TableUserService(sboCompany);
            _udoService = new UdoService(sboCompany, null);
        }

        public void Add()
        {
        }

        private Udo GetUdoMasterData(UserTable userTable)
        {
            // Code and TableName both take the table name, and Name takes its description. Cancel,
            // close, delete, find and a default form are enabled, while the enhanced form and year
            // transfer are not.
            return new Udo()
            {
                Cancel = SAPbobsCOM.BoYesNoEnum.tYES,
                Close = SAPbobsCOM.BoYesNoEnum.tYES,
                Code = userTable.TableName,
                CreateDefaultForm = SAPbobsCOM.BoYesNoEnum.tYES,
                Delete = SAPbobsCOM.BoYesNoEnum.tYES,
                EnableEnhancedform = SAPbobsCOM.BoYesNoEnum.tNO,
                Find = SAPbobsCOM.BoYesNoEnum.tYES,
                Name = userTable.TableDescription,
                TableName = userTable.TableName,
                ObjectType = SAPbobsCOM.BoUDOObjType.boud_MasterData,
                YearTransfer = SAPbobsCOM.BoYesNoEnum.tNO
            };

        }
    }
}
