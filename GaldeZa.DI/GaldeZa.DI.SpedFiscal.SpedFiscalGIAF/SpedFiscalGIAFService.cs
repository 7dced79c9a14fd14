/*
 * Reads, validates, saves and deletes the rows behind the 1960, 1970, 1975 and 1980 records for
 * one entity and date range through DBTaxOne. Each Get method builds a TableQuery on a fresh
 * object with conditions on entity and DataLancamento. Each Save method validates, saves and
 * completes inside one TransManager transaction, then marks the object Retrieved.
 * CreateSpedFiscal1975 returns the stored 1975 rows or builds four unsaved ones, one per fixed
 * rate. RemoveGIAFByPeriod deletes the matching 1960, 1970 and 1980 rows inside a single
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.SpedFiscalGIAF
{
    public class SpedFiscalGIAFService
    {
        /// <summary>
        /// These rates are used only by CreateSpedFiscal1975, one for each default 1975 row.
        /// </summary>
        const decimal aliquot1 = 3.5m, aliquot2 = 6.0m, aliquot3 = 8.0m, aliquot4 = 10.0m;

        //Informações Adicionais da GIAF
        public const string InfAdGIAF = "PE";

        //1960
        public const string Cod1960 = "01";
        /// <summary>
        /// NaoIncentivada holds the same value as Cod1960, so the two cannot be told apart by value
        /// alone.
        /// </summary>
        public const string Incentivada = "02";
        public const string NaoIncentivada = "01";
        public const string NaoIcentivada1960 = "00";
        /// <summary>
        /// Validation runs inside the transaction. A failed check throws before Save and Complete,
        /// and the transaction is disposed without being completed. StateRecord becomes Retrieved
        /// only after both Save and Complete have returned.
        /// </summary>
        public void SaveSpedFiscal1960(SpedFiscal1960 spedFiscal1960)
        {
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    ValidateSPedFiscal1960(spedFiscal1960);
                    DBTaxOne.Save(spedFiscal1960);
                    trans.Complete();
                    spedFiscal1960.StateRecord = eState.Retrieved;
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        private void ValidateSPedFiscal1960(SpedFiscal1960 spedFiscal1960)
        {
            // DateTime.MinValue is the default of a DateTime, so this rejects a record whose
            // DataLancamento was never assigned.
            if(spedFiscal1960.DataLancamento == DateTime.MinValue)
            {
                throw new Exception("Informe a data da operação.");
            }
            // Rejects null and empty strings. A string of spaces still passes.
            if (spedFiscal1960.IndicadorSubApuracao == string.Empty || spedFiscal1960.IndicadorSubApuracao == null)
            {
                throw new Exception("Informe o indicador de sub-apuração");
            }
        }

        /// <summary>
        /// Filters by entity and by DataLancamento, bounded by dateStart and dateEnd through the
        /// two-value QueryParam. The 1970, 1975 and 1980 getters use the same shape.
        /// </summary>
        public List<SpedFiscal1960> GetSpedFiscal1960(DateTime dateStart, DateTime dateEnd, int entityId)
        {
            try
            {
                var sped = DBTaxOne.CreateObject<SpedFiscal1960>();
                var param = new TableQuery(sped, false);

                param.Where.Add(new QueryParam(sped.Collumns[SpedFiscal1960.FieldsName.EntidadeId], entityId));
                param.Where.Add(new QueryParam(sped.Collumns[SpedFiscal1960.FieldsName.DataLancamento], dateStart, dateEnd));
                return sped.FillCollection<SpedFiscal1960>(param);
                
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        //1970
        public const string Cod1970 = "03";

        public List<SpedFiscal1970> GetSpedFiscal1970(DateTime dateStart, DateTime dateEnd, int entityId)
        {
            try
            {
                var sped = DBTaxOne.CreateObject<SpedFiscal1970>();
                var param = new TableQuery(sped, false);

                param.Where.Add(new QueryParam(sped.Collumns[SpedFiscal1970.FieldsName.EntidadeId], entityId));
                param.Where.Add(new QueryParam(sped.Collumns[SpedFiscal1970.FieldsName.DataLancamento], dateStart, dateEnd));
                return sped.FillCollection<SpedFiscal1970>(param);

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Follows the same validate, save, complete order as SaveSpedFiscal1960.
        /// ValidateSPedFiscal1970 applies the same two checks.
        /// </summary>
        public void SaveSpedFiscal1970(SpedFiscal1970 spedFiscal1970)
        {
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    ValidateSPedFiscal1970(spedFiscal1970);
                    DBTaxOne.Save(spedFiscal1970);
                    trans.Complete();
                    spedFiscal1970.StateRecord = eState.Retrieved;
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        private void ValidateSPedFiscal1970(SpedFiscal1970 spedFiscal1970)
        {
            if (spedFiscal1970.DataLancamento == DateTime.MinValue)
            {
                throw new Exception("Informe a data da operação.");
            }
            if (spedFiscal1970.IndicadorSubApuracao == string.Empty || spedFiscal1970.IndicadorSubApuracao == null)
            {
                throw new Exception("Informe o indicador de sub-apuração.");
            }
        }

        //1975
        public List<SpedFiscal1975> CreateSpedFiscal1975(DateTime dateStart, DateTime dateEnd, int entityId, int spedFiscal1970Id)
        {
            try
            {
                // Stored 1975 rows for this entity, period and 1970 record take priority. If any
                // are found, they are returned and nothing new is built.
                var result = GetSpedFiscal1975(dateStart, dateEnd, entityId, spedFiscal1970Id);
                if (result.Any())
                {
                    return result;
                }
                else
                {
                    // Otherwise four new rows are built, with rates 3.5, 6.0, 8.0 and 10.0. Each
                    // is tied to entityId and spedFiscal1970Id and dated dateStart. They are not
                    // saved here, so a repeat call before they are saved builds four fresh rows
                    // again.
                    var spedList = new List<SpedFiscal1975>();
                    var spedfisc1 = DBTaxOne.CreateObject<SpedFiscal1975>();
                    spedfisc1.AliquotaIncidenteSobreImportacoesBase = aliquot1;
                    spedfisc1.EntidadeId = entityId;
                    spedfisc1.Registro1970Id = spedFiscal1970Id;
                    spedfisc1.DataLancamento = dateStart;
                    spedList.Add(spedfisc1);

                    var spedfisc2 = DBTaxOne.CreateObject<SpedFiscal1975>();
                    spedfisc2.AliquotaIncidenteSobreImportacoesBase = aliquot2;
                    spedfisc2.EntidadeId = entityId;
                    spedfisc2.Registro1970Id = spedFiscal1970Id;
                    spedfisc2.DataLancamento = dateStart;
                    spedList.Add(spedfisc2);

                    var spedfisc3 = DBTaxOne.CreateObject<SpedFiscal1975>();
                    spedfisc3.AliquotaIncidenteSobreImportacoesBase = aliquot3;
                    spedfisc3.EntidadeId = entityId;
                    spedfisc3.Registro1970Id = spedFiscal1970Id;
                    spedfisc3.DataLancamento = dateStart;
                    spedList.Add(spedfisc3);

                    var spedfisc4 = DBTaxOne.CreateObject<SpedFiscal1975>();
                    spedfisc4.AliquotaIncidenteSobreImportacoesBase = aliquot4;
                    spedfisc4.EntidadeId = entityId;
                    spedfisc4.Registro1970Id = spedFiscal1970Id;
                    spedfisc4.DataLancamento = dateStart;
                    spedList.Add(spedfisc4);
             
                    return spedList;
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Adds a third condition on Registro1970Id, so only rows tied to one 1970 record are
        /// returned.
        /// </summary>
        public List<SpedFiscal1975> GetSpedFiscal1975(DateTime dateStart, DateTime dateEnd, int entityId, int spedFiscal1970Id)
        {
            try
            {
                var sped = DBTaxOne.CreateObject<SpedFiscal1975>();
                var param = new TableQuery(sped, false);

                param.Where.Add(new QueryParam(sped.Collumns[SpedFiscal1975.FieldsName.EntidadeId], entityId));
                param.Where.Add(new QueryParam(sped.Collumns[SpedFiscal1975.FieldsName.DataLancamento], dateStart, dateEnd));
                param.Where.Add(new QueryParam(sped.Collumns[SpedFiscal1975.FieldsName.Registro1970Id], spedFiscal1970Id));
                return sped.FillCollection<SpedFiscal1975>(param);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        //1980
        public const string Cod1980 = "04";

        public List<SpedFiscal1980> GetSpedFiscal1980(DateTime dateStart, DateTime dateEnd, int entityId)
        {
            try
            {
                var sped = DBTaxOne.CreateObject<SpedFiscal1980>();
                var param = new TableQuery(sped, false);

                param.Where.Add(new QueryParam(sped.Collumns[SpedFiscal1980.FieldsName.EntidadeId], entityId));
                param.Where.Add(new QueryParam(sped.Collumns[SpedFiscal1980.FieldsName.DataLancamento], dateStart, dateEnd));
                return sped.FillCollection<SpedFiscal1980>(param);

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Follows the same validate, save, complete order as the 1960 and 1970 saves, with one
        /// extra range check in validation.
        /// </summary>
        public void SaveSpedFiscal1980(SpedFiscal1980 spedFiscal1980)
        {
            try
            {
                using (var trans = TransManager.GetTrans())
                {
                    ValidateSPedFiscal1980(spedFiscal1980);
                    DBTaxOne.Save(spedFiscal1980);
                    trans.Complete();
                    spedFiscal1980.StateRecord = eState.Retrieved;
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        private void ValidateSPedFiscal1980(SpedFiscal1980 spedFiscal1980)
        {
            if (spedFiscal1980.DataLancamento == DateTime.MinValue)
            {
                throw new Exception("Informe a data da operação.");
            }
            if (spedFiscal1980.IndicadorSubApuracao == string.Empty || spedFiscal1980.IndicadorSubApuracao == null)
            {
                throw new Exception("Informe o indicador de sub-apuração.");
            }
            // Allows 3 through 4 inclusive. The values 3 and 4 pass, while 2 or 5 throws.
            if (spedFiscal1980.EntradasPercentualIncentivo < 3 || spedFiscal1980.EntradasPercentualIncentivo > 4)
            {
                throw new Exception("O valor da entrada percentual incentivo deve ser maior ou igual a 3 e menor igual a 4.");
            }
        }

        /// <summary>
        /// Wraps all three deletions in one transaction, so Complete is reached only if every
        /// Remove call returns.
        /// </summary>
        public void RemoveGIAFByPeriod(int entityId, DateTime dateStart, DateTime dateEnd, int apuratationId)
        {
            using (var trans = TransManager.GetTrans())
            {

                // The queries filter only by entity and date, and PeriodoApuracaoId is matched in
                // memory. If the range holds five 1960 rows and two carry apuratationId, only
                // those two are removed.
                var spedList = GetSpedFiscal1960(dateStart, dateEnd, entityId).Where(c=>c.PeriodoApuracaoId == apuratationId).ToList();
                var spedList2 = GetSpedFiscal1970(dateStart, dateEnd, entityId).Where(c => c.PeriodoApuracaoId == apuratationId).ToList();
                var spedList3 = GetSpedFiscal1980(dateStart, dateEnd, entityId).Where(c => c.PeriodoApuracaoId == apuratationId).ToList();

                spedList.ForEach(c =>
                {
                    c.Remove();
                });

                spedList2.ForEach(c =>
                {
                    c.Remove();
                });

                spedList3.ForEach(c =>
                {
                    c.Remove();
                });

                trans.Complete();
            }
        }
        /// <summary>
        /// A public instance field holding nine two-letter codes. Each service instance gets its
        /// own list.
        /// </summary>
        public List<string> UFEstadosNE = new List<string> { "AL", "BA", "CE", "MA", "PB", "PE", "PI", "RN", "SE" };
    }
}
