/*
 * Gives read access to the SAP Business One dimensions and cost centers of one company database.
 * The constructor loads every Dimension row once and keeps them in memory, and IsActive and
 * GetByKey look a code up in that list. GetCenterConst queries the database afresh on each call.
 */
using Obberel.DI.B1;
using Obberel.DI.B1.CenterCosts;
using Obberel.DI.B1.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GaldeZa.DI.Sbo
{
    public class DimensionService
    {
        public const int DimensionId1 = 1;
        public const int DimensionId2 = 2;
        public const int DimensionId3 = 3;
        public const int DimensionId4 = 4;
        public const int DimensionId5 = 5;

        /// <summary>
        /// This list is filled once in the constructor and never reloaded, so dimension changes
        /// made later in the database are not seen by this instance.
        /// </summary>
        public List<Dimension> _dimensions;
        private string _companyDb = string.Empty;
        public DimensionService(string pCompanyDb)
        {
            _companyDb = pCompanyDb;
            _dimensions = _dimensions = B1Helper.GetAll<Dimension>(_companyDb);
        }

        public bool IsActive(int pDimension)
        {
            var dimension = GetByKey(pDimension);

            // GetByKey throws if the code is absent, so IsActive never returns false for an
            // unknown code. For example, a list holding codes 1 to 5 makes IsActive(6) throw
            // rather than return false.
            return dimension.DimActive == eYesNo.Yes;
        }

        public Dimension GetByKey(int pDimension)
        {
            // Single throws when no dimension has this code and also when more than one does.
            return _dimensions.Single(c => c.DimCode == pDimension);
        }

        /// <summary>
        /// Returns the active cost centers of one dimension, keyed by OcrCode with OcrName as the
        /// value. Only rows matching the given DimCode and Active = "Y" are read.
        /// </summary>
        public Dictionary<object, string> GetCenterConst(short pDimCode)
        {
            var dataDic = new Dictionary<object, string>();

            var centroCustoModel = new CenterCostsCode(_companyDb);
            var qry = new Obberel.DI.TableQuery(centroCustoModel);
            qry.Where.Add(new Obberel.DI.QueryParam(centroCustoModel.Collumns[CenterCostsCode.FieldsName.DimCode], pDimCode));
            qry.Where.Add(new Obberel.DI.QueryParam(centroCustoModel.Collumns[CenterCostsCode.FieldsName.Active], "Y"));
            var dataTable = centroCustoModel.GetData(qry);

            foreach (DataRow item in dataTable.Rows)
            {
                // Dictionary.Add throws if two rows share an OcrCode.
                dataDic.Add(item.Field<string>(CenterCostsCode.FieldsName.OcrCode), item.Field<string>(CenterCostsCode.FieldsName.OcrName));
            }

            return dataDic;
        }
    }
}
