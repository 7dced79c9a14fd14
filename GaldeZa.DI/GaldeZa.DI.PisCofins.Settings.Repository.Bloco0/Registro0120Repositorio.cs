/*
 * Reads and saves PisCofins0120 records through DBTaxOne. Both query overloads filter by a DocDate
 * range and by entity, and one of them also filters by setting id. Saving happens inside a
 * transaction from TransManager: the record is validated, InfComplementares is replaced with the
 * supplied text when EscrituracaoSemDados is set, and the record is saved. Only after the
 * transaction completes is the record marked as Original.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.PisCofins.Settings.Repository.Bloco0
{
    public class Registro0120Repositorio
    {
        /// <summary>
        /// Upper limit on the length of InfComplementares, checked in ValidarCamposRegistro0120.
        /// The error message repeats the number 90, so change both together.
        /// </summary>
        private const int maxInfComplementares = 90;

        /// <summary>
        /// Adds two conditions, DocDate between the two dates and EntidadeId equal to the given id,
        /// then turns the filled collection into a list.
        /// </summary>
        public List<PisCofins0120> ObterTodosRegistros0120Por(DateTime dataInicial, DateTime dataFinal, int entidadeId)
        {
            try
            {
                var pisCofins0120 = DBTaxOne.CreateObject<PisCofins0120>();
                var tableQuery = new TableQuery(pisCofins0120);
                tableQuery.Where.Add(new QueryParam(pisCofins0120.Collumns[PisCofins0120.FieldsName.DocDate], eCondition.Between, dataInicial, dataFinal));
                tableQuery.Where.Add(new QueryParam(pisCofins0120.Collumns[PisCofins0120.FieldsName.EntidadeId], eCondition.Equals, entidadeId));

                return pisCofins0120.FillCollection<PisCofins0120>(tableQuery).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Validation runs before informacoesSemEscrituracao is copied in, so the length limit is
        /// checked against the InfComplementares value the record already had.
        /// </summary>
        public void SalvarRegistro0120(PisCofins0120 pisCofins0120, string informacoesSemEscrituracao)
        {
            try
            {
                using (var tran = TransManager.GetTrans())
                {
                    ValidarCamposRegistro0120(pisCofins0120);
                    if (pisCofins0120.EscrituracaoSemDados)
                    {
                        pisCofins0120.InfComplementares = informacoesSemEscrituracao;
                    }

                    DBTaxOne.Save(pisCofins0120);

                    tran.Complete();
                    // This is set only after Complete returns, so if Save or Complete throws, the
                    // record keeps its earlier state.
                    pisCofins0120.StateRecord = eState.Original;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ValidarCamposRegistro0120(PisCofins0120 pisCofins0120)
        {
            // DateTime.MinValue is the default for an unset DateTime, so a record whose month was
            // never filled in is rejected here.
            if (pisCofins0120.MesReferencia == DateTime.MinValue)
            {
                throw new Exception("Informe uma data valida para o mes de referência.");
            }

            // For example, a text of 91 characters is rejected and one of exactly 90 passes.
            if (pisCofins0120.InfComplementares.Length > maxInfComplementares)
            {
                throw new Exception("As informações complementares devem ter no máximo 90 caracteres.");
            }
        }
        /// <summary>
        /// Same query as the three-argument overload, plus an equality condition on
        /// PisCofinsSettingId.
        /// </summary>
        public List<PisCofins0120> ObterTodosRegistros0120Por(DateTime dataInicial, DateTime dataFinal, int entidadeId, int pisCofinsSettingId)
        {
            try
            {
                var pisCofins0120 = DBTaxOne.CreateObject<PisCofins0120>();
                var tableQuery = new TableQuery(pisCofins0120);
                tableQuery.Where.Add(new QueryParam(pisCofins0120.Collumns[PisCofins0120.FieldsName.DocDate], eCondition.Between, dataInicial, dataFinal));
                tableQuery.Where.Add(new QueryParam(pisCofins0120.Collumns[PisCofins0120.FieldsName.EntidadeId], eCondition.Equals, entidadeId));
                tableQuery.Where.Add(new QueryParam(pisCofins0120.Collumns[PisCofins0120.FieldsName.PisCofinsSettingId], eCondition.Equals, pisCofinsSettingId));

                return pisCofins0120.FillCollection<PisCofins0120>(tableQuery).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    
    }
}
