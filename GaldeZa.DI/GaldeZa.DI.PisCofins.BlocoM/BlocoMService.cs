/*
 * Reads, saves and removes PisCofinsM350 rows through DBTaxOne and TableQuery. Reads filter by
 * entity and a DocDate range, optionally narrowed by a setting id. Saves validate the payroll
 * amounts first and only then open a "default" transaction, so a rejected record never reaches the
 * database. Each write commits only when Complete is reached.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class BlocoMService
    {
        /// <summary>
        /// A pisCofinsSettingId of 0 means no setting filter, so all of the entity's rows in the
        /// date range are returned. How null dates are treated is left to QueryParam.
        /// </summary>
        public List<PisCofinsM350> ObterRegistrosM350Por(int entidadeId, DateTime? dataInicial, DateTime? dataFinal, int pisCofinsSettingId = 0)
        {
            try
            {
                var m350 = DBTaxOne.CreateObject<PisCofinsM350>();
                var builder = new TableQuery(m350);
                builder.Where.Add(new QueryParam(m350.Collumns[PisCofinsM350.FieldsName.EntidadeId], entidadeId));
                builder.Where.Add(new QueryParam(m350.Collumns[PisCofinsM350.FieldsName.DocDate], dataInicial, dataFinal));

                if (pisCofinsSettingId != 0)
                {
                    builder.Where.Add(new QueryParam(m350.Collumns[PisCofinsM350.FieldsName.PisCofinsSettingId], pisCofinsSettingId));
                }

                return m350.FillCollection<PisCofinsM350>(builder).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves a PisCofinsM350 model to the database
        /// </summary>
        /// <param name="pisCofinsM350">The PisCofinsM350 model to save</param>
        public void SaveM350Record(PisCofinsM350 pisCofinsM350)
        {
            try
            {
                // Validate the M350 fields
                ValidateM350Fields(pisCofinsM350);

                using (TransManager transManager = TransManager.GetTrans("default"))
                {
                    // If Save throws, Complete is skipped and the transaction is disposed without
                    // being completed.
                    DBTaxOne.Save(pisCofinsM350);
                    transManager.Complete();
                }

                // Runs after the transaction has been disposed, so a failed save leaves
                // StateRecord as it was.
                pisCofinsM350.StateRecord = eState.Unchanged; // Set state to unchanged after successful save
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Validates that the M350 fields meet the validation criteria specified in the SPED documentation
        /// </summary>
        /// <param name="pisCofinsM350">The PisCofinsM350 model to validate</param>
        private void ValidateM350Fields(PisCofinsM350 pisCofinsM350)
        {
            // Only zero is rejected; negative amounts pass these two checks.
            // ValorTotalFolhaSalarios is not part of the formula below.
            if (pisCofinsM350.ValorTotalFolhaSalarios == 0)
            {
                throw new Exception("Informe o valor total da folha de salário");
            }

            if (pisCofinsM350.ValorTotalContribuiçaoSocialSobreFolhaSalarios == 0)
            {
                throw new Exception("Informe o valor total da contribuição social sobre a folha de salários");
            }

            // Validate that valorTotalContribuiçãoSocialSobreFolhaSalarios = valorTotalBaseCálculo * aliquotaPISPASEPFolhaSalarios / 100
            if (pisCofinsM350.ValorTotalContribuiçaoSocialSobreFolhaSalarios != Math.Round(pisCofinsM350.ValorTotalBaseCalculo * pisCofinsM350.AliquotaPISPASEPFolhaSalarios / 100, 2, MidpointRounding.AwayFromZero))
            {
                // The comparison is exact after the expected value is rounded to two places, with
                // midpoints rounded away from zero. Base 2.50 at rate 1 gives 0.025, which rounds
                // to 0.03, so 0.02 fails. Base 1234.56 at 1.00 gives 12.3456, so only 12.35 is
                // accepted.
                throw new Exception($"Valor total da contribuição social sobre a folha de salários deve ser igual ao valor total da base de cálculo vezes a alíquota do PIS/PASEP ({pisCofinsM350.ValorTotalBaseCalculo} * {pisCofinsM350.AliquotaPISPASEPFolhaSalarios}%).");
            }
        }

        /// <summary>
        /// Removes a PisCofinsM350 model from the database
        /// </summary>
        /// <param name="pisCofinsM350">The PisCofinsM350 model to remove</param>
        public void RemoveM350Record(PisCofinsM350 pisCofinsM350)
        {
            try
            {
                using (TransManager transManager = TransManager.GetTrans("default"))
                {
                    // Remove runs inside the transaction. StateRecord is not changed here, unlike
                    // in SaveM350Record.
                    pisCofinsM350.Remove();
                    transManager.Complete();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
