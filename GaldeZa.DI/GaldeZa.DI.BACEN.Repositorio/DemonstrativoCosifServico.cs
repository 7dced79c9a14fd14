/*
 * Loads, lists and saves COSIF demonstratives through DBTaxOne, and imports a demonstrative's
 * accounts from spreadsheet tables. The import first loads the plan period that the demonstrative
 * points to. It turns each sheet row into a ContaDemonstrativoCosif linked to that period's COSIF
 * accounts, and collects unknown codes and repeated IDs along the way. It throws if any were
 * found, before anything is attached. Only after that are parent and reference cells resolved
 * against the imported IDs, and the accounts appended to the demonstrative's list. Nothing is
 * saved by the import itself.
 */
using System;
using System.Linq;
using SAPB1 = Obberel.DI.B1;
using GaldeZa.DI.BACEN.Dominio;
using GaldeZa.DI.BACEN.Dominio.Interfaces;
using Obberel.DI;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Obberel.DI.B1;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.BACEN.Enumeradores;
using GaldeZa.DI.BACEN.Repositorio;

namespace GaldeZa.DI.BACEN.Repositorio
{
    public class DemonstrativoCosifServico : IDemonstrativoCosifServico
    {
        /// <summary>
        /// Returns null when the key is not found; otherwise the same instance is returned with its
        /// lines already filled.
        /// </summary>
        public DemonstrativoCosif ObterDemonstrativoPor(int demonstrativoId)
        {
            var serviceDemonstrativo = DBTaxOne.GetByKey<DemonstrativoCosif>(demonstrativoId);
            var demonstrativo = serviceDemonstrativo;

            demonstrativo?.PreencherLinhas();

            return serviceDemonstrativo;
        }

        public IEnumerable<DemonstrativoCosif> ObterDemonstrativosPor(int entidadeId)
        {
            return DBTaxOne.GetAll<DemonstrativoCosif>(entidadeId, DemonstrativoCosif.FieldsName.EntidadeId);
        }

        public void SalvarDemonstrativo(DemonstrativoCosif demonstrativo)
        {
            DBTaxOne.Save(demonstrativo);
        }

        /// <summary>
        /// Throws when the accounts sheet is missing, the period cannot be loaded, any COSIF code
        /// is unknown, or an ID repeats. On success, accounts are only added in memory.
        /// </summary>
        public void SalvarContasDemonstrativoPorPlanilha(IEnumerable<DataTable> tabelas, DemonstrativoCosif demonstrativo, TipoDemonstrativoCosifEnum tipoDemonstrativo)
        {
            var contas = tabelas.FirstOrDefault(c => c.TableName == ContaDemonstrativoCosif.Definition.TableName);
            if (contas == null)
            {
                throw new Exception("Planilha não contém a aba de Contas do Demonstrativo!");
            }

            PlanoContasCosifPadraoPeriodo periodo = null;
            // An id of zero or less skips the lookup and ends in the same exception as a missing
            // period.
            if (demonstrativo.PeriodoPlanoCosifId > 0)
            {
                periodo = DBTaxOne.GetByKey<PlanoContasCosifPadraoPeriodo>(demonstrativo.PeriodoPlanoCosifId);
                // The period's lines are filled here because PlanosContasCosifPadrao is searched
                // for every code below.
                periodo?.PreencherLinhas();
            }

            if (periodo == null)
            {
                throw new Exception("Período de Plano COSIF não está definido no demonstrativo!");
            }

            var contasTemporarias = new List<ContaTemporaria>();
            var codigosInvalidos = new List<string>();
            var idsContasIndisponiveis = new List<string>();
            // Holds the raw ID cell text of each accepted row; a later row with the same text is
            // listed once in idsContasIndisponiveis.
            var idContasCarregadas = new HashSet<string>();

            foreach (DataRow contaDataRow in contas.Rows)
            {
                var codigoConta = contaDataRow.ObterValorString(ContaDemonstrativoCosif.FieldsDescription.CodigoConta);
                var idConta = contaDataRow.ObterValorString(ContaDemonstrativoCosif.FieldsDescription.IDConta);

                // A blank code skips the row only when the ID cell is non-null; a row with a blank
                // code and a null ID goes on to be imported.
                if (string.IsNullOrWhiteSpace(codigoConta) && (idConta != null))
                {
                    continue;
                }

                // Duplicates are found by comparing the raw cell strings, not the parsed integers.
                if (idContasCarregadas.Contains(idConta))
                {
                    if (!idsContasIndisponiveis.Contains(idConta))
                    {
                        idsContasIndisponiveis.Add(idConta);
                    }

                    continue;
                }

                var conta = DBTaxOne.CreateObject<ContaDemonstrativoCosif>();
                conta.CodigoConta = codigoConta;
                conta.DescricaoConta = contaDataRow.ObterValorString(ContaDemonstrativoCosif.FieldsDescription.DescricaoConta);
                conta.Nivel = contaDataRow.ObterStringParaInt(ContaDemonstrativoCosif.FieldsDescription.Nivel);
                conta.IDConta = contaDataRow.ObterStringParaInt(ContaDemonstrativoCosif.FieldsDescription.IDConta);
                conta.TipoDemonstrativo = (int)tipoDemonstrativo;
                var codigoContaPai = contaDataRow.ObterValorString(ContaDemonstrativoCosif.FieldsDescription.ContaPaiId);
                var codigoIdReferencia = contaDataRow.ObterValorString(ContaDemonstrativoCosif.FieldsDescription.IdReferencia);

                // This column is read by its literal header text, not by a FieldsDescription
                // constant.
                var codigoContaCOSIF = contaDataRow.ObterValorString("Código Conta COSIF");
                if (!string.IsNullOrEmpty(codigoContaCOSIF))
                {
                    // Example: "1.1.0, ,2.3.0" becomes ["1.1.0", "2.3.0"], because blanks are
                    // dropped after trimming.
                    var codigos = codigoContaCOSIF.Split(',')
                                                   .Select(c => c.Trim())
                                                   .Where(c => !string.IsNullOrWhiteSpace(c))
                                                   .ToList();
                    var codigosValidos = new List<string>();

                    foreach (var codigo in codigos)
                    {
                        // The match on ContaContabil is exact and case-sensitive.
                        var contaPeriodo = periodo.PlanosContasCosifPadrao.FirstOrDefault(c => c.ContaContabil == codigo);
                        if (contaPeriodo == null)
                        {
                            // codigosValidos gathers the codes that have no match in the period.
                            codigosValidos.Add(codigo);
                            continue;
                        }

                        var vinculoConta = DBTaxOne.CreateObject<VinculoContaDemonstrativoCosif>();
                        vinculoConta.PlanoContasCosifPadraoId = contaPeriodo.Id;
                        conta.VinculosContasCosif.Add(vinculoConta);
                    }

                    // One unknown code drops the whole row, together with the links already added
                    // to conta. Its ID is not recorded, so a later row with that ID is not flagged
                    // as a duplicate.
                    if (codigosValidos.Any())
                    {
                        codigosInvalidos.AddRange(codigosValidos);
                        continue;
                    }
                }

                // A row whose COSIF column is empty is imported with no links.
                contasTemporarias.Add(new ContaTemporaria { Conta = conta, CodigoContaPai = codigoContaPai, CodigoIdReferencia = codigoIdReferencia });
                idContasCarregadas.Add(idConta);
            }

            // Unknown codes are reported ahead of duplicate IDs. Both errors stop the import
            // before any account reaches the demonstrative.
            if (codigosInvalidos.Any())
            {
                var codigosFormatados = string.Join(", ", codigosInvalidos.Distinct());
                throw new Exception($"Os seguintes Códigos de Conta COSIF não existem no Período de Plano COSIF selecionado: {codigosFormatados}");
            }

            if (idsContasIndisponiveis.Any())
            {
                var contasRepetidas = string.Join(", ", idsContasIndisponiveis);
                throw new Exception($"Existem ID duplicados na planilha: {contasRepetidas}");
            }

            // Links are resolved only after every row has been read, so a parent may appear below
            // its child in the sheet.
            ResolverRelacionamentos(contasTemporarias);

            var contasParaAdicionar = contasTemporarias.Select(ct => ct.Conta).ToList();
            // Accounts are appended, so any accounts the demonstrative already holds are kept.
            demonstrativo.ContasDemonstrativoCosif.AddRange(contasParaAdicionar);
        }

        /// <summary>
        /// Matches each parent and reference cell against the IDConta.ToString() of imported
        /// accounts with a positive ID. Example: the cell "12" finds the account with IDConta 12
        /// and sets 12; "012", or an ID not in the sheet, finds nothing and sets 0. A blank cell
        /// leaves the field as created.
        /// </summary>
        private void ResolverRelacionamentos(List<ContaTemporaria> contasTemporarias)
        {
            var lookupPorIdConta = contasTemporarias
                .Where(ct => ct.Conta.IDConta > 0)
                .ToLookup(ct => ct.Conta.IDConta.ToString(), ct => ct);

            foreach (var contaTemporaria in contasTemporarias)
            {
                if (!string.IsNullOrWhiteSpace(contaTemporaria.CodigoContaPai))
                {
                    var contaPai = lookupPorIdConta[contaTemporaria.CodigoContaPai].FirstOrDefault();
                    contaTemporaria.Conta.ContaPaiId = contaPai?.Conta.IDConta ?? 0;
                }

                if (!string.IsNullOrWhiteSpace(contaTemporaria.CodigoIdReferencia))
                {
                    var contaIdReferencia = lookupPorIdConta[contaTemporaria.CodigoIdReferencia].FirstOrDefault();
                    contaTemporaria.Conta.IdReferencia = contaIdReferencia?.Conta.IDConta ?? 0;
                }
            }
        }

        /// <summary>
        /// Keeps an account with its raw parent and reference cell text until all rows are read and
        /// the links can be resolved.
        /// </summary>
        private class ContaTemporaria
        {
            public ContaDemonstrativoCosif Conta { get; set; }

            public string CodigoContaPai { get; set; }

            public string CodigoIdReferencia { get; set; }
        }
    }
}
