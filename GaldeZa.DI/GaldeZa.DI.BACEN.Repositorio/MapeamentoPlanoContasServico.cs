/*
 * Reads COSIF plan accounts and periods, and imports links between COSIF accounts and SAP account
 * codes from a "VinculosPlanoContas" sheet. The import checks the sheet and the period, then
 * matches each row's COSIF code against the period's accounts, ignoring case and outer spaces. It
 * splits the SAP column on commas and drops repeated pairs. Unknown COSIF codes are thrown
 * together before any link is created. New VinculoPlanoContas objects are then added to each
 * account's VinculosContas, skipping SAP codes that are already linked. Nothing is saved here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.Utils.Extensions;
using Obberel.DI;
using Obberel.DI.B1;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Interfaces;
using GaldeZa.DI.BACEN.Enumeradores;
using GaldeZa.DI.CADOC4111.Dominio;
using GaldeZa.DI.CADOC4111.Dominio.Interfaces;
using GaldeZa.DI.Sped.Repositories;

namespace GaldeZa.DI.BACEN.Repositorio
{
    public class MapeamentoPlanoContasServico : IMapeamentoPlanoContasServico
    {
        /// <summary>
        /// Only an id of exactly zero short-circuits to an empty list; any other value is queried.
        /// </summary>
        public IEnumerable<PlanoContasCosifPadrao> ObterPor(int periodoId)
        {
            if (periodoId == 0)
            {
                return new List<PlanoContasCosifPadrao>();
            }

            return DBTaxOne.GetAll<PlanoContasCosifPadrao>(periodoId, PlanoContasCosifPadrao.FieldsName.PlanoContasCosifPeriodoId);
        }

        public IEnumerable<PlanoContasCosifPadraoPeriodo> ObterPeriodosPor(int entidadeId)
        {
            return DBTaxOne.GetAll<PlanoContasCosifPadraoPeriodo>(entidadeId, PlanoContasCosifPadraoPeriodo.FieldsName.EntidadeId);
        }

        public void SalvarVinculosPorPlanilha(IEnumerable<DataTable> tabelas, PlanoContasCosifPadraoPeriodo periodo)
        {
            try
            {
                var sheetVinculos = tabelas.FirstOrDefault(c => c.TableName == "VinculosPlanoContas");
                if (sheetVinculos == null)
                {
                    throw new Exception("Planilha não contém a aba 'VinculosPlanoContas'!");
                }

                if (periodo == null)
                {
                    throw new Exception("Período de Plano COSIF não está definido!");
                }

                // The period's accounts must already be loaded on the object; an unfilled or empty
                // list throws.
                if (periodo.PlanosContasCosifPadrao == null || !periodo.PlanosContasCosifPadrao.Any())
                {
                    throw new Exception("O período selecionado não possui contas COSIF cadastradas!");
                }

                var vinculosParaSalvar = new List<(PlanoContasCosifPadrao conta, string codigoSAP)>();
                var codigosInvalidos = new List<string>();
                var vinculoDuplicado = new HashSet<string>();

                foreach (DataRow vinculoRow in sheetVinculos.Rows)
                {
                    var codigoContaCosif = vinculoRow.ObterValorString("Código Conta COSIF");
                    var codigoContaSAP = vinculoRow.ObterValorString("Código Conta SAP");

                    // A row missing either code is skipped without being reported.
                    if (string.IsNullOrWhiteSpace(codigoContaCosif) || string.IsNullOrWhiteSpace(codigoContaSAP))
                    {
                        continue;
                    }

                    // Example: " 1.1.0 " matches the account "1.1.0", and so does "1.1.0" written
                    // in lowercase letters.
                    var contaCosif = periodo.PlanosContasCosifPadrao
                        .FirstOrDefault(c => c.ContaContabil.Trim().Equals(codigoContaCosif.Trim(), StringComparison.OrdinalIgnoreCase));

                    if (contaCosif == null)
                    {
                        // Each unknown code is reported once, as written in the sheet.
                        if (!codigosInvalidos.Contains(codigoContaCosif))
                        {
                            codigosInvalidos.Add(codigoContaCosif);
                        }
                        continue;
                    }

                    // Example: "100, 200,,100" gives ["100", "200", "100"]; the second "100" is
                    // dropped by the key check below.
                    var contasSAP = codigoContaSAP.Split(',')
                        .Select(c => c.Trim())
                        .Where(c => !string.IsNullOrWhiteSpace(c))
                        .ToList();

                    foreach (var contaSAP in contasSAP)
                    {
                        // The key uses the raw COSIF cell, so "1.1.0" and " 1.1.0" form different
                        // keys even though both resolve to the same account. The VinculosContas
                        // check below catches that case.
                        var chaveUnica = $"{codigoContaCosif}|{contaSAP}";
                        if (!vinculoDuplicado.Contains(chaveUnica))
                        {
                            vinculosParaSalvar.Add((contaCosif, contaSAP));
                            vinculoDuplicado.Add(chaveUnica);
                        }
                    }
                }

                if (codigosInvalidos.Any())
                {
                    throw new Exception($"Códigos de conta COSIF não encontrados no período selecionado: {string.Join(", ", codigosInvalidos)}");
                }

                var vinculosCriados = 0;
                var vinculosExistentes = 0;

                foreach (var (contaCosif, codigoContaSAP) in vinculosParaSalvar)
                {
                    // VinculosContas already includes links added earlier in this loop, so a pair
                    // reached through two spellings is counted as existing and not added twice.
                    var vinculoExistente = contaCosif.VinculosContas.Any(v => v.ContaSAPCodigo == codigoContaSAP);

                    if (vinculoExistente)
                    {
                        vinculosExistentes++;
                        continue;
                    }

                    var novoVinculo = DBTaxOne.CreateObject<VinculoPlanoContas>();
                    novoVinculo.PlanoContasCosifPadraoId = contaCosif.Id;
                    novoVinculo.ContaSAPCodigo = codigoContaSAP;

                    contaCosif.VinculosContas.Add(novoVinculo);
                    vinculosCriados++;
                }              
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
