/*
 * Reads and saves COSIF plan periods and their accounts through DBTaxOne, and builds accounts from
 * a spreadsheet table. Saving the accounts stamps each one with the period's current Id before
 * writing them all in one SaveLines call. The spreadsheet import creates one account per row and
 * appends the accounts to the period's list, without saving anything.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using Obberel.DI.B1;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Interfaces;
using GaldeZa.DI.CADOC4111.Dominio;
using GaldeZa.DI.CADOC4111.Dominio.Interfaces;
using GaldeZa.DI.Sped.Repositories;
using DevExpress.Utils.Extensions;

namespace GaldeZa.DI.BACEN.Repositorio
{
    public class PlanoContasCosifPadraoServico : IPlanoContasCosifPadraoServico
    {
        public IEnumerable<PlanoContasCosifPadraoPeriodo> ObterPeriodosPor(int entidadeId)
        {
            return DBTaxOne.GetAll<PlanoContasCosifPadraoPeriodo>(entidadeId, PlanoContasCosifPadraoPeriodo.FieldsName.EntidadeId);
        }

        public IEnumerable<PlanoContasCosifPadrao> ObterPor(int planoContasCosifPeriodoId)
        {
            return DBTaxOne.GetAll<PlanoContasCosifPadrao>(planoContasCosifPeriodoId, PlanoContasCosif.FieldsName.PlanoContasCosifPeriodoId);
        }

        public void SalvarPlanoContasCosifPeriodo(PlanoContasCosifPadraoPeriodo planoContasCosifPadraoPeriodo)
        {
            DBTaxOne.Save(planoContasCosifPadraoPeriodo);
        }

        /// <summary>
        /// Accounts receive whatever Id the period object holds when this is called, so the period
        /// needs its Id set before this call.
        /// </summary>
        public void SalvarPlanosContasCosif(IEnumerable<PlanoContasCosifPadrao> planoContasCosif,
            PlanoContasCosifPadraoPeriodo planoContasCosifPadraoPeriodo)
        {
            planoContasCosif.ForEach(x =>
            {
                x.PlanoContasCosifPeriodoId = planoContasCosifPadraoPeriodo.Id;
            });

            DBTaxOne.SaveLines(planoContasCosif.ToList());
        }

        /// <summary>
        /// A missing sheet returns silently, while the demonstrative import throws in that case.
        /// Every row becomes an account, with no check for blank rows, duplicate codes or existing
        /// accounts.
        /// </summary>
        public void SalvarPlanoContasPorPlanilha(IEnumerable<DataTable> tabelas, PlanoContasCosifPadraoPeriodo planoContasCosifPadraoPeriodo)
        {
            var contas = tabelas.FirstOrDefault(c => c.TableName == PlanoContasCosifPadrao.Definition.TableName);
            if (contas == null)
            {
                return;
            }

            var planoContasCosifList = new List<PlanoContasCosifPadrao>();
            foreach (DataRow contaDataRow in contas.Rows)
            {
                var planoContasCosif = DBTaxOne.CreateObject<PlanoContasCosifPadrao>();
                planoContasCosif.ContaContabil = contaDataRow.ObterValorString(PlanoContasCosifPadrao.FieldsDescription.ContaContabil);
                planoContasCosif.DescricaoContaContabil = contaDataRow.ObterValorString(PlanoContasCosifPadrao.FieldsDescription.DescricaoContaContabil);
                // Nivel and ContaPai are kept as text here, while the demonstrative import parses
                // its level to an integer.
                planoContasCosif.Nivel = contaDataRow.ObterValorString(PlanoContasCosifPadrao.FieldsDescription.Nivel);
                planoContasCosif.ContaPai = contaDataRow.ObterValorString(PlanoContasCosifPadrao.FieldsDescription.ContaPai);

                planoContasCosifList.Add(planoContasCosif);
            }

            // Accounts are appended, so importing the same sheet twice duplicates them on the
            // period.
            planoContasCosifPadraoPeriodo.PlanosContasCosifPadrao.AddRange(planoContasCosifList);
        }
    }
}
