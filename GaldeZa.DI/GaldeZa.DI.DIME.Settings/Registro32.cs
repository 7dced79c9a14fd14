/*
 * Builds the ICMS-ST block of a DIME declaration as a series of type-32 lines, all in frame "11".
 * Append first derives every total from the store: SC rows of the ST apportionment summary,
 * internal outgoing movements, internal incoming movements with the item-116 CFOPs, and two joined
 * adjustment queries. It then walks a fixed item list and writes one line per item, setting the
 * value only when that item's rule holds. The three fields are reused for every line and
 * overwritten before each AppendLine, so lines never keep values from the one before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.Framework;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Settings;
using GaldeZa.DI.DIME.Settings.Dominio;

namespace GaldeZa.DI.DIME.Settings
{
    /// <summary>
    /// One record instance holds a single set of field objects (frame, item, value) and turns each
    /// Append call into several output lines.
    /// </summary>
    public class Registro32 : RegistroDime, IRegistroMovimentoDime
    {
        /// <summary>
        /// Source of every figure used by Append: movements, the ST apportionment summary,
        /// adjustment tables and the period bounds.
        /// </summary>
        private readonly IDimeStore _dimeStore;

        /// <summary>
        /// Each member's numeric value is the item code written into the item field. Enum order is
        /// not the output order; the list below sets that.
        /// </summary>
        public enum Registro32Quadro11Enum
        {
            BaseICMSSt = 60,
            ImpostoRetidoApuradoPorOperacao = 65,
            ImpostoRetidoApuracaoMensal = 70,
            ImpostoRetidoPeloAEHCRegimeEspecial = 73,
            OutrosDebitos = 74,
            SaldoDevedoreRecebidosEstabelecimentosConsolidados = 75,
            TotalDebitos = 80,
            SaldoCredorPeriodoAnteriorSt = 90,
            CreditoDeclaradosDCIP = 105,
            RessarcimentoIcmsSt = 115,
            DevolucaoMercadoriasDesfazimentoVendas = 116,
            SaldoCredoreRecebidoEstabelecimentoConsolidados = 125,
            TotalCreditos = 130,
            AntecipacoesCombustiveisLiquidos = 155,
            TotalAjustesAntecipacoesCombustiveis = 160,
            SaldoDevedor = 170,
            SaldoDevedorTransferidoEstabelecimentoConsolidador = 180,
            ImpostoRecolherSt = 999,
            SaldoCredor = 190,
            SaldoCredorTransferidoEstabelecimentoConsolidador = 200,
            DebitosEspeciaisSubstituicaoTributaria = 899,
            SaldoCredorPeridoSeguinte = 998,
        }
        
        /// <summary>
        /// Two-character frame code; Append always sets it to "11".
        /// </summary>
        private readonly Alpha _quadro = new Alpha("quadro", 2);
        /// <summary>
        /// Three-digit item code taken from the ID of the current list entry, for example 060 or
        /// 999.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _item = new NumericoCodigoIdentificacao("item", 3, true);
        /// <summary>
        /// Amount field, 17 wide with 2 decimal places; it is set to null at the start of every
        /// line, so an item whose rule fails is written without a value.
        /// </summary>
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("ValorTotal", 17, scale: 2);

        /// <summary>
        /// Only entries in this list produce lines, and they come out in list order. That is why
        /// 999 sits between 180 and 190, and 899 and 998 come last. Each entry pairs the enum
        /// member, used by the switch, with its integer ID, used as the item code.
        /// </summary>
        private List<object> _registro32Quadro11Enum = new List<object>()
        {
               new { registro = Registro32Quadro11Enum.BaseICMSSt, ID = Registro32Quadro11Enum.BaseICMSSt.To<int>() },
               new { registro = Registro32Quadro11Enum.ImpostoRetidoApuradoPorOperacao, ID = Registro32Quadro11Enum.ImpostoRetidoApuradoPorOperacao.To<int>() },
               new { registro = Registro32Quadro11Enum.ImpostoRetidoApuracaoMensal, ID = Registro32Quadro11Enum.ImpostoRetidoApuracaoMensal.To<int>() },
               new { registro = Registro32Quadro11Enum.ImpostoRetidoPeloAEHCRegimeEspecial, ID = Registro32Quadro11Enum.ImpostoRetidoPeloAEHCRegimeEspecial.To<int>() },
               new { registro = Registro32Quadro11Enum.OutrosDebitos, ID = Registro32Quadro11Enum.OutrosDebitos.To<int>() },
               new { registro = Registro32Quadro11Enum.SaldoDevedoreRecebidosEstabelecimentosConsolidados, ID = Registro32Quadro11Enum.SaldoDevedoreRecebidosEstabelecimentosConsolidados.To<int>() },
               new { registro = Registro32Quadro11Enum.TotalDebitos, ID = Registro32Quadro11Enum.TotalDebitos.To<int>() },
               new { registro = Registro32Quadro11Enum.SaldoCredorPeriodoAnteriorSt, ID = Registro32Quadro11Enum.SaldoCredorPeriodoAnteriorSt.To<int>() },
               new { registro = Registro32Quadro11Enum.CreditoDeclaradosDCIP, ID = Registro32Quadro11Enum.CreditoDeclaradosDCIP.To<int>() },
               new { registro = Registro32Quadro11Enum.RessarcimentoIcmsSt, ID = Registro32Quadro11Enum.RessarcimentoIcmsSt.To<int>() },
               new { registro = Registro32Quadro11Enum.DevolucaoMercadoriasDesfazimentoVendas, ID = Registro32Quadro11Enum.DevolucaoMercadoriasDesfazimentoVendas.To<int>() },
               new { registro = Registro32Quadro11Enum.SaldoCredoreRecebidoEstabelecimentoConsolidados, ID = Registro32Quadro11Enum.SaldoCredoreRecebidoEstabelecimentoConsolidados.To<int>() },
               new { registro = Registro32Quadro11Enum.TotalCreditos, ID = Registro32Quadro11Enum.TotalCreditos.To<int>() },
               new { registro = Registro32Quadro11Enum.SaldoDevedor, ID = Registro32Quadro11Enum.SaldoDevedor.To<int>() },
               new { registro = Registro32Quadro11Enum.SaldoDevedorTransferidoEstabelecimentoConsolidador, ID = Registro32Quadro11Enum.SaldoDevedorTransferidoEstabelecimentoConsolidador.To<int>() },
               new { registro = Registro32Quadro11Enum.ImpostoRecolherSt, ID = Registro32Quadro11Enum.ImpostoRecolherSt.To<int>() },
               new { registro = Registro32Quadro11Enum.SaldoCredor, ID = Registro32Quadro11Enum.SaldoCredor.To<int>() },
               new { registro = Registro32Quadro11Enum.SaldoCredorTransferidoEstabelecimentoConsolidador, ID = Registro32Quadro11Enum.SaldoCredorTransferidoEstabelecimentoConsolidador.To<int>() },
               new { registro = Registro32Quadro11Enum.DebitosEspeciaisSubstituicaoTributaria, ID = Registro32Quadro11Enum.DebitosEspeciaisSubstituicaoTributaria.To<int>() },
               new { registro = Registro32Quadro11Enum.SaldoCredorPeridoSeguinte, ID = Registro32Quadro11Enum.SaldoCredorPeridoSeguinte.To<int>() }
        };
        
        /// <summary>
        /// Passes "32" to the base as the record type and registers the fields once. Every later
        /// Append reuses these same field objects.
        /// </summary>
        public Registro32(IDimeStore dimeStore) : base("32")
        {
            _dimeStore = dimeStore;
            AddFields();
        }
        
        /// <summary>
        /// Registration order fixes the column order on each line: frame, then item, then value.
        /// </summary>
        private void AddFields()
        {
            AddField(_quadro);
            AddField(_item);
            AddField(_valor);
        }
        
        /// <summary>
        /// Computes all totals up front, then returns without writing anything when there are no SC
        /// rows in the summary. Otherwise it writes exactly one line per list entry.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {           
            decimal icmsPar = 0;
            decimal basepar = 0;

            // Base for item 60: the sum of BaseIcmsSt over outgoing internal movements, or 0 when
            // there are none.
            var movimentoSaidasInternos = _dimeStore.Movimentos.SomenteSaidas().SomenteSaidasInternas();
            decimal baseCalctST = movimentoSaidasInternos.Any()
                                      ? movimentoSaidasInternos.Sum(c => c.BaseIcmsSt)
                                      : 0m;

            // Deferred filter on UF "SC", so every Sum below re-enumerates the summary. Items 65,
            // 70, 80, 90, 105, 115, 170, 190, 999 and 998 all read from these rows.
            var resumoApuracao = _dimeStore.ResumoApuracaoIcmsSt.Where(c => c.UF == "SC");
            decimal vlTotalAntecipacoes = resumoApuracao.Any()
                                             ? resumoApuracao.Sum(c => c.ValorAjusteDebitoDocFiscal)
                                             : 0m;           
            decimal vlAntecipacaoCredito = resumoApuracao.Any()
                                                 ? resumoApuracao.Sum(m => m.ValorAjusteDebito)
                                                 : 0m;
            decimal vlImpostoRecolher = resumoApuracao.Any()
                                            ? resumoApuracao.Sum(c => c.ValorDebitoMovFiscal)
                                            : 0m;           
            // Total debits equal items 65 and 70 added together, counted before their
            // positive-only checks. Example: doc-fiscal adjustments 150 plus adjustments 50 plus
            // fiscal-movement debits 300 gives 500.
            decimal vlTotalDebitos = vlTotalAntecipacoes + vlAntecipacaoCredito + vlImpostoRecolher;

            // Item 116 value: ICMS-ST highlighted on internal incoming movements whose CFOP is in
            // the item-116 set.
            var movimentosDevolucao = _dimeStore.Movimentos.SomenteEntradas().SomenteInternas().SomenteComCfops(ConstantesDaDime.CfopsCampo116);
            decimal vlDevMercDesfVendas = movimentosDevolucao.Any()
                                              ? movimentosDevolucao.Sum(c => c.ValorICMSSTDestacado)
                                              : 0m;

            // Total credits equal items 90, 105, 115 and 116 added together. Example: 100 carried
            // over, plus 40 and 10 of adjustments, plus 0 reimbursed, plus 50 of returns gives
            // 200.
            decimal vltotal_credito_notas = resumoApuracao.Sum(c => c.ValorSaldoCredorAnterior) +
                                            resumoApuracao.Sum(c => c.ValorAjusteCredito) +
                                            resumoApuracao.Sum(c => c.ValorAjusteCreditoDocFiscal) +
                                            resumoApuracao.Sum(c => c.ValorRessarcimento) +
                                            vlDevMercDesfVendas;

            // A positive result goes to item 170 and a negative one to item 190. With the examples
            // above, 500 - 200 = 300, so item 170 gets 300 and item 190 stays empty.
            decimal vltotaldevedor = vlTotalDebitos - vltotal_credito_notas;

            var dataCorte = new DateTime(2024, 04, 01);
            // Strictly later than the first cut-off, so a period that starts exactly on it still
            // counts as before and keeps items 60 and 65.
            bool dataCorte01 = _dimeStore.DataInicio > dataCorte;
            // Inclusive second cut-off: from this start date on, items 74 and 899 may carry
            // values.
            bool dataCorte02 = _dimeStore.DataInicio >= new DateTime(2024, 05, 01);

            // Adjustment-code prefixes used to select rows for items 74 and 899. Prefixes in the
            // "511" arrays need a code exactly 8 characters long; those in the "53" arrays need
            // exactly 10.
            string[] campo074Tabela511 = {"SC10", "SC11"};
            string[] campo074Tabela53 = {"SC31", "SC41", "SC51"};
            string[] campo899Tabela511 = {"SC15"};
            string[] campo899Tabela53 = {"SC71"};

            // Item 899 amount: SC adjustment movements dated inside the period, both ends
            // inclusive, for tax type 3 and group "5", whose UF code matches one of the 899 prefix
            // and length pairs. Because && binds tighter than ||, "SC15" must come with length 8
            // and "SC71" with length 10. The inner joins keep only movements that have a matching
            // adjustment, tax and UF row. A movement whose adjustment has several matching UF rows
            // is added once per matching row.
            var debitoespST = (from aj0 in _dimeStore.AjusteDaApuracaoMov
                                         join ch0 in _dimeStore.AjusteDaApuracao on aj0.AjusteApuracao equals ch0.ID
                                         join it0 in _dimeStore.Impostos on aj0.Imposto equals it0.ID
                                         join ehf0 in _dimeStore.AjusteApuracaoUfs on ch0.ID equals ehf0.AjusteApuracaoID
                                         where it0.Tipo == 3 && ch0.Grupo == "5" && aj0.UF == "SC"
                                               && aj0.DataDocumento >= _dimeStore.DataInicio && aj0.DataDocumento <= _dimeStore.DataFinal
                                               && (campo899Tabela511.Any(cod => ehf0.Sefaz.StartsWith(cod)) && ehf0.Sefaz.Length == 8
                                                  || campo899Tabela53.Any(cod => ehf0.Sefaz.StartsWith(cod)) && ehf0.Sefaz.Length == 10)
                                         select aj0.Valor).Sum();

            // Item 74 amount, found the same way but for group "0" and the 074 prefixes. For
            // example, "SC100001" (8 characters) is included, while "SC31000001" is included only
            // because it is 10 characters long.
            var ajsteDeb1 = (from aj0 in _dimeStore.AjusteDaApuracaoMov
                             join ch0 in _dimeStore.AjusteDaApuracao on aj0.AjusteApuracao equals ch0.ID
                             join it0 in _dimeStore.Impostos on aj0.Imposto equals it0.ID
                             join ehf0 in _dimeStore.AjusteApuracaoUfs on ch0.ID equals ehf0.AjusteApuracaoID
                             where it0.Tipo == 3 && ch0.Grupo == "0" && aj0.UF == "SC"
                                   && aj0.DataDocumento >= _dimeStore.DataInicio && aj0.DataDocumento <= _dimeStore.DataFinal
                                   && (campo074Tabela511.Any(cod => ehf0.Sefaz.StartsWith(cod)) && ehf0.Sefaz.Length == 8
                                      || campo074Tabela53.Any(cod => ehf0.Sefaz.StartsWith(cod)) && ehf0.Sefaz.Length == 10)
                             select aj0.Valor).Sum();

            // With no SC summary rows, the record writes no lines at all, even though item 60 or
            // 116 might be non-zero.
            if (!resumoApuracao.ToList().Any())
            {
                return ;
            }

            // Entries are anonymous types, so they are read through dynamic. The property names
            // registro and ID must match the list exactly, or the lookup fails at runtime.
            foreach (dynamic codigo in _registro32Quadro11Enum)
            {
                // Frame, item and value are reset on every pass, so the line for each entry
                // depends only on that entry's rule.
                _quadro.Value = "11";
                _item.Value = codigo.ID;
                _valor.Value = null;
                
                // The switch compares the boxed enum member. An entry with no matching case is
                // still written, with an empty value.
                switch (codigo.registro)
                {
                    // Only for periods starting on or before the first cut-off, and only when the
                    // base is positive.
                    case Registro32Quadro11Enum.BaseICMSSt:
                        {
                            if (!dataCorte01)
                            {
                                if (baseCalctST > 0)
                                    _valor.Value = baseCalctST;
                            }
                            break;
                        }

                    // Uses the same two sums that make up part of total debits. From the first
                    // cut-off on, this line is written without a value.
                    case Registro32Quadro11Enum.ImpostoRetidoApuradoPorOperacao:
                        {
                            if (!dataCorte01)
                            {
                                decimal vlTotal = resumoApuracao.Sum(c => c.ValorAjusteDebitoDocFiscal) +
                                                  resumoApuracao.Sum(c => c.ValorAjusteDebito);
                                if (vlTotal > 0)
                                    _valor.Value = vlTotal;
                            }
                            break;
                        }

                    // Written only when positive; the same figure is part of item 80.
                    case Registro32Quadro11Enum.ImpostoRetidoApuracaoMensal:
                        {
                            decimal vlTotal = resumoApuracao.Sum(c => c.ValorDebitoMovFiscal);
                            if (vlTotal > 0)
                                _valor.Value = vlTotal;
                            break;
                        }

                    case Registro32Quadro11Enum.ImpostoRetidoPeloAEHCRegimeEspecial:
                        {
                            if (icmsPar > 0)
                                _valor.Value = 0m;
                            break;
                        }

                    // Needs both the second cut-off and a positive adjustment total; otherwise the
                    // line carries no value.
                    case Registro32Quadro11Enum.OutrosDebitos:
                        {
                            if (dataCorte02 && ajsteDeb1 > 0)
                            {
                                _valor.Value = ajsteDeb1;
                            }
                            break;
                        }

                    case Registro32Quadro11Enum.SaldoDevedoreRecebidosEstabelecimentosConsolidados:
                        {
                            if (icmsPar > 0)
                                _valor.Value = 0m;
                            break;
                        }

                    // Written without a positivity check, so zero or a negative total still
                    // appears as a value.
                    case Registro32Quadro11Enum.TotalDebitos:
                        {
                            _valor.Value = vlTotalDebitos;
                            break;
                        }

                    case Registro32Quadro11Enum.SaldoCredorPeriodoAnteriorSt:
                        {
                            var vlSaldoCredorPeridoAnterior = resumoApuracao.Sum(c => c.ValorSaldoCredorAnterior);

                            if (vlSaldoCredorPeridoAnterior > 0)
                                _valor.Value = vlSaldoCredorPeridoAnterior;
                            break;
                        }

                    case Registro32Quadro11Enum.CreditoDeclaradosDCIP:
                        {
                            decimal vlTotal = resumoApuracao.Sum(c => c.ValorAjusteCredito) +
                                              resumoApuracao.Sum(c => c.ValorAjusteCreditoDocFiscal);
                            if (vlTotal > 0)
                                _valor.Value = vlTotal;
                            break;
                        }

                    case Registro32Quadro11Enum.RessarcimentoIcmsSt:
                        {
                            var vlRessarcimento = resumoApuracao.Sum(c => c.ValorRessarcimento);
                            if (vlRessarcimento > 0)
                                _valor.Value = vlRessarcimento;
                            break;
                        }

                    case Registro32Quadro11Enum.DevolucaoMercadoriasDesfazimentoVendas:
                        {
                            if (vlDevMercDesfVendas > 0)
                                _valor.Value = vlDevMercDesfVendas;
                            break;
                        }

                    case Registro32Quadro11Enum.SaldoCredoreRecebidoEstabelecimentoConsolidados:
                        {
                            if (icmsPar > 0)
                                _valor.Value = 0m;
                            break;
                        }

                    case Registro32Quadro11Enum.TotalCreditos:
                        {
                            if (vltotal_credito_notas > 0)
                                _valor.Value = vltotal_credito_notas;
                            break;
                        }

                    // Zero counts as a debit balance: with debits equal to credits, item 170 gets
                    // 0 and item 190 stays empty.
                    case Registro32Quadro11Enum.SaldoDevedor:
                        {
                            if (vltotaldevedor >= 0)
                                _valor.Value = vltotaldevedor;
                            break;
                        }

                    case Registro32Quadro11Enum.SaldoDevedorTransferidoEstabelecimentoConsolidador:
                        {
                            if (basepar > 0)
                                _valor.Value = 0m;
                            break;
                        }

                    // Always written from the summary's own amount-to-pay column rather than
                    // derived from the totals above, so it can be 0.
                    case Registro32Quadro11Enum.ImpostoRecolherSt:
                        {
                            _valor.Value = resumoApuracao.Sum(c => c.ValorImpostoRecolher);
                            break;
                        }

                    // Written as a positive amount. Example: debits 500 and credits 700 give -200,
                    // so item 190 gets 200.
                    case Registro32Quadro11Enum.SaldoCredor:
                        {
                            if (vltotaldevedor < 0)
                                _valor.Value = Math.Abs(vltotaldevedor);
                            break;
                        }

                    case Registro32Quadro11Enum.SaldoCredorTransferidoEstabelecimentoConsolidador:
                        {
                            if (basepar > 0)
                                _valor.Value = 0m;
                            break;
                        }

                    // Only from the second cut-off on, and only when the 899 adjustment sum is
                    // positive.
                    case Registro32Quadro11Enum.DebitosEspeciaisSubstituicaoTributaria:
                        {
                            if (dataCorte02)
                            {
                                if (debitoespST > 0)
                                    _valor.Value = debitoespST;
                            }
                            break;
                        }

                    // Taken directly from the summary's carried-forward credit column, not from
                    // the computed balance, and written only when positive.
                    case Registro32Quadro11Enum.SaldoCredorPeridoSeguinte:
                        {
                            var SaldoCreSeguinte = resumoApuracao.Sum(c => c.ValorSaldoCredorTransp);
                            if (SaldoCreSeguinte > 0)
                                _valor.Value = SaldoCreSeguinte;


                            break;
                        }


                }

                // Emits the current frame, item and value as one type-32 line; this runs for every
                // list entry once the early return has not fired.
                AppendLine(stringBuilder);
            }


        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }
    }
}
