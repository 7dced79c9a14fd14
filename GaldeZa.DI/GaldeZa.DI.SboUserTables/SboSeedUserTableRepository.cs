/*
 * Inserts Code/Name pairs into an SAP Business One user table through the company's
 * GeneralService, skipping keys that already exist. SaveData obtains one GeneralData object. For
 * each dictionary entry it asks CheckIfRecordExists first, then sets Code and Name on that same
 * object and adds it.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sbo;

namespace GaldeZa.DI.SboUserTables
{
    public class SboSeedUserTableRepository
    {
        private readonly SAPbobsCOM.Company _company;
        private string _tableName;

        private const string COLUMN_CODE = "Code";
        private const string COLUMN_NAME = "Name";

        public SboSeedUserTableRepository(SAPbobsCOM.Company company, string tableName)
        {
            _company = company;
            _tableName = tableName;
        }

        public void SaveData(Dictionary<string, string> values)
        {
            var generalService = _company.GetCompanyService().GetGeneralService(_tableName);
            var param = generalService.GetDataInterface(SAPbobsCOM.GeneralServiceDataInterfaces.gsGeneralData) as SAPbobsCOM.GeneralData;

            foreach (KeyValuePair<string, string> item in values)
            {
                // The same GeneralData instance is refilled for every new key, and entries are
                // handled in the dictionary's enumeration order.
                if (CheckIfRecordExists(generalService, param, item) == false)
                {
                    param.SetProperty(COLUMN_CODE, item.Key);
                    param.SetProperty(COLUMN_NAME, item.Value);
                    generalService.Add(param);
                }
            }
        }

        private bool CheckIfRecordExists(SAPbobsCOM.GeneralService services, SAPbobsCOM.GeneralData generalData, KeyValuePair<string, string> item)
        {
            SAPbobsCOM.GeneralDataParams checkExistDataParam = services.GetDataInterface(SAPbobsCOM.GeneralServiceDataInterfaces.gsGeneralDataParams) as SAPbobsCOM.GeneralDataParams;
            checkExistDataParam.SetProperty(COLUMN_CODE, item.Key);

            try
            {
                // Any exception from GetByParams, not only a missing key, is taken to mean the
                // record does not exist. The loaded data serves only as proof of existence.
                generalData = services.GetByParams(checkExistDataParam);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
