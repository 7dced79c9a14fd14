/*
 * Reads, validates, saves and removes PisCofinsM350 rows through DBGaldeZa. Reads filter by entity
 * and by a document date range. Saving validates first, then writes inside a "default"
 * transaction, and only then resets the object's StateRecord. Removal uses the same transaction
 * pattern. Every caught exception is thrown again to the caller.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class BlocoMService
    {
        public List<PisCofinsM350> GetRecordM350By(int entityId, DateTime? dateStart, DateTime? dateEnd) 
        {
            try
            {
                var objModel = DBGaldeZa.CreateObject<PisCofinsM350>();
                var queryTable = new TableQuery(objModel);
                queryTable.Where.Add(new QueryParam(objModel.Collumns[PisCofinsM350.FieldsName.EntidadeId], entityId));
                // A single parameter carries both nullable bounds of the document date range.
                queryTable.Where.Add(new QueryParam(objModel.Collumns[PisCofinsM350.FieldsName.DocDate], dateStart, dateEnd));

                var query = SqlDialects.SqlDialectFactory.Generator.GetSelectStatment(queryTable).Item1;

                // The rows come from the queryTable filters built above.
                return objModel.FillCollection<PisCofinsM350>(queryTable).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void SaveM350Record(PisCofinsM350 pisCofinsM350)
        {
            try
            {
                ValidateM350Fields(pisCofinsM350);

                // Complete is reached only when Save returns without throwing.
                using (var mTrans = TransManager.GetTrans("default", true))
                {
                    DBGaldeZa.Save(pisCofinsM350);
                    mTrans.Complete();
                }

                // The state resets to None only after the transaction block ends without an
                // exception, so a failed save leaves the record's state unchanged.
                pisCofinsM350.StateRecord = eState.None;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Rejects a zero payroll total and a zero contribution total. Otherwise the contribution
        /// must equal base times rate / 100 within 0.005. For example, base 10000 at rate 1 expects
        /// 100, so 100.004 passes and 100.01 throws.
        /// </summary>
        private void ValidateM350Fields(PisCofinsM350 pisCofinsM350)
        {
            if (pisCofinsM350.ValorTotalFolhaSalarios == decimal.Zero)
                 throw new Exception("Informe o valor total da folha de salário");

            if (pisCofinsM350.ValorTotalContribuiçaoSocialSobreFolhaSalarios == decimal.Zero)
                throw new Exception("Informe o valor total da contribuição social sobre a folha de salários");

            // Only exact zero is rejected by the checks above; negative totals still reach this
            // comparison.
            if (Math.Abs(pisCofinsM350.ValorTotalContribuiçaoSocialSobreFolhaSalarios - (pisCofinsM350.ValorTotalBaseCalculo * pisCofinsM350.AliquotaPISPASEPFolhaSalarios / 100)) > 0.005m)
                throw new Exception($"Valor total da contribuição social sobre a folha de salários " +
                    $"deve ser igual ao valor total da base de cálculo vezes a alíquota do PIS/PASEP ({pisCofinsM350.ValorTotalBaseCalculo} * {pisCofinsM350.AliquotaPISPASEPFolhaSalarios}%).");
        }
        public void RemoveM350Record(PisCofinsM350 pisCofinsM350) 
        {
            try
            {
                using (var mTrans = TransManager.GetTrans("default", true))
                {
                    pisCofinsM350.Remove();
                    // The transaction completes only if Remove returns without throwing.
                    mTrans.Complete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
