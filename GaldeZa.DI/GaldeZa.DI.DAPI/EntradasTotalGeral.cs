/*
 * Writes DAPI record "10" lines that give the general totals of inbound (entry) movements. For
 * each of eleven value kinds it fills the shared field objects with the entity's state
 * registration, the period dates, row "043", a column equal to the kind's number and a decimal
 * total over the store's entry movements, then appends one line. The field objects are registered
 * once in the constructor and overwritten before each line. Movements are sorted into kinds by
 * whether their ICMS CST code ends with one of the suffixes listed in ConstantesDapi, with a null
 * code treated as empty. If the store returns no entry movements, no line is written.
 */
using System;
using System.Linq;
using GaldeZa.DI.DAPI.Settings;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DAPI
{
    /// <summary>
    /// One instance emits up to eleven lines per Append call, one per ValorFiscalEntradas member.
    /// </summary>
    public class EntradasTotalGeral
    : RegistroDapi
    , IRegistroMovimentoGia
    , IRegistroGia
    {
        /// <summary>
        /// Source of the movements, the entity, the period dates, the presumed-credit flag and the
        /// configured utilization ids, all read in Append.
        /// </summary>
        private readonly IDapiStore _dapiStore;
        /// <summary>
        /// The field objects below keep their last values between lines, because each iteration of
        /// Append assigns every one of them again.
        /// </summary>
        private readonly AlphaDapiZerosAEsquerda _inscricaoEstadual = new AlphaDapiZerosAEsquerda("InscricaoEstadual", 13);
        private readonly NumericoDataGiaSp _anoMesDia = new NumericoDataGiaSp("AnoMesDiaReferencia", true);
        private readonly NumericoDia _diaInical = new NumericoDia("DiaInicialReferencia", true);
        private readonly NumericoCodigoIdentificacaoDmaBa _linha = new NumericoCodigoIdentificacaoDmaBa("Linha", 3, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _coluna = new NumericoCodigoIdentificacaoDmaBa("Coluna", 2, true);
        private readonly NumericoGiaSp _valor = new NumericoGiaSp("Valor", 15, true, true, 2);

        /// <summary>
        /// The "10" passed to the base constructor is this record's type code.
        /// </summary>
        public EntradasTotalGeral(IDapiStore dapiStore)
        : base("10")
        {
            _dapiStore = dapiStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_anoMesDia);
            AddField(_diaInical);
            AddField(_linha);
            AddField(_coluna);
            AddField(_valor);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Materialized once so the eleven totals computed below all work over the same list.
            var movimentos = _dapiStore.ObterMovimentosEntrada().ToList();
            // A single-element array whose detail list fixes the order of output lines, which is
            // column 1 through 11.
            var itensMatriz = new[]
                                  {
                                      new
                                          {
                                              Detalhamentos = new[]
                                                  {
                                                      new { TipoValor = ValorFiscalEntradas.ValorContabil },
                                                      new { TipoValor = ValorFiscalEntradas.BaseCalculo },
                                                      new { TipoValor = ValorFiscalEntradas.ImpostoCreditado },
                                                      new { TipoValor = ValorFiscalEntradas.ImpostoSemAproveitamentoCredito },
                                                      new { TipoValor = ValorFiscalEntradas.Isentas },
                                                      new { TipoValor = ValorFiscalEntradas.NaoTributadas },
                                                      new { TipoValor = ValorFiscalEntradas.Reduzida },
                                                      new { TipoValor = ValorFiscalEntradas.Diferidas },
                                                      new { TipoValor = ValorFiscalEntradas.Suspensas },
                                                      new { TipoValor = ValorFiscalEntradas.Substitiucao },
                                                      new { TipoValor = ValorFiscalEntradas.Outras },

                                                  }
                                          }
                                  };

            // The array above always has one element, so this branch is always taken.
            var itemMatriz = itensMatriz.FirstOrDefault();
            if (itemMatriz != null)
            {
                var entidade = _dapiStore.Entidade;
                var ehCreditoPresumidoIcms = _dapiStore.ehCreditoPresumidoICMS;
                var utilizacoesConfiguradas = _dapiStore.IdsUtilizacoesConfiguradas;

                foreach (var matriz in itemMatriz.Detalhamentos)
                {
                    // With an empty movement list every iteration is skipped, so the record
                    // produces no lines at all.
                    if (!(movimentos.IsEmpty()))
                    {
                        _inscricaoEstadual.Value = entidade.IE.NoSimbols();
                        _anoMesDia.Value = _dapiStore.DataFinal;
                        _diaInical.Value = _dapiStore.DataInicio;
                        // The row is fixed for every line, and the column takes the kind's enum
                        // value; for example, Isentas writes column 5.
                        _linha.Value = "043";
                        _coluna.Value = matriz.TipoValor;

                        // Sum of ValorIcmsOutras over the movements whose CST ends in a deferral
                        // suffix. It is assigned only for the Diferidas kind.
                        decimal valorDeDiferidas = movimentos
                            .Where(c => ConstantesDapi.CstDifereridas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                            .Sum(c => c.ValorIcmsOutras);

                        switch (matriz.TipoValor)
                        {
                            case ValorFiscalEntradas.ValorContabil:
                                _valor.Value = movimentos.Sum(c => c.ValorContabil);
                                break;
                            case ValorFiscalEntradas.BaseCalculo:
                                // With presumed ICMS credit, movements whose Utilizacao is among
                                // the configured ids are left out. For example, bases of 100 and
                                // 50 where only the second is configured give 100.
                                _valor.Value = ehCreditoPresumidoIcms
                                    ? movimentos.Where(c => !utilizacoesConfiguradas.Contains(c.Utilizacao)).Sum(c => c.BaseIcms)
                                    : movimentos.Sum(c => c.BaseIcms);
                                break;
                            case ValorFiscalEntradas.ImpostoCreditado:
                                // Uses the same exclusion of configured utilizations as the base,
                                // applied here to the credited ICMS.
                                _valor.Value = ehCreditoPresumidoIcms
                                    ? movimentos.Where(c => !utilizacoesConfiguradas.Contains(c.Utilizacao)).Sum(c => c.ValorIcms)
                                    : movimentos.Sum(c => c.ValorIcms);
                                break;
                            case ValorFiscalEntradas.ImpostoSemAproveitamentoCredito:
                                // This kind is always reported as zero.
                                _valor.Value = decimal.Zero;
                                break;
                            case ValorFiscalEntradas.Isentas:
                                _valor.Value = movimentos
                                    .Where(c => ConstantesDapi.CstIsentas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                    .Sum(c => c.ValorIcsmIsentas);
                                break;
                            case ValorFiscalEntradas.NaoTributadas:
                                // The complement of the isenção/redução suffix list: it sums the
                                // exempt value over movements whose CST matches none of those
                                // suffixes.
                                _valor.Value = movimentos
                                    .Where(c => !ConstantesDapi.CstIsencaoReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                    .Sum(c => c.ValorIcsmIsentas);
                                break;
                            case ValorFiscalEntradas.Reduzida:
                                // Reduced-base movements are totalled with the same exempt-value
                                // property that Isentas uses.
                                _valor.Value = movimentos
                                    .Where(c => ConstantesDapi.CstReducao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                    .Sum(c => c.ValorIcsmIsentas);
                                break;
                            case ValorFiscalEntradas.Diferidas:
                                _valor.Value = valorDeDiferidas;
                                break;
                            case ValorFiscalEntradas.Suspensas:
                                // Suspended and substitution movements are summed from
                                // ValorIcmsOutras, as the deferred ones are.
                                _valor.Value = movimentos
                                    .Where(c => ConstantesDapi.CstSuspensas.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                    .Sum(c => c.ValorIcmsOutras);
                                break;
                            case ValorFiscalEntradas.Substitiucao:
                                _valor.Value = movimentos
                                    .Where(c => ConstantesDapi.CstSubstituicao.Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                    .Sum(c => c.ValorIcmsOutras);
                                break;
                            case ValorFiscalEntradas.Outras:
                                // With presumed credit, this sums ValorContabil over exactly the
                                // configured utilizations that were excluded from the base and
                                // credit columns. Without it, this sums ValorIcmsOutras over
                                // movements whose CST ends in none of the suspension, deferral or
                                // substitution suffixes.
                                _valor.Value = ehCreditoPresumidoIcms
                                    ? movimentos
                                        .Where(c => utilizacoesConfiguradas.Contains(c.Utilizacao))
                                        .Sum(c => c.ValorContabil)
                                    : movimentos
                                        .Where(c => !ConstantesDapi.CstSuspensaoDiferimentoSubstituicaoTributaria
                                                .Any(cst => c.CstIcms.GetEmptyIfNull().EndsWith(cst)))
                                        .Sum(c => c.ValorIcmsOutras);
                                break;
                        }

                        // Called once per kind, after all field values for that line have been
                        // set.
                        AppendLine(stringBuilder, null);
                    }
                }
            }
        }

        /// <summary>
        /// The numeric values are written directly as the column code, so renumbering a member
        /// changes the output.
        /// </summary>
        public enum ValorFiscalEntradas
        {
            ValorContabil = 1,
            BaseCalculo = 2,
            ImpostoCreditado = 3,
            ImpostoSemAproveitamentoCredito = 4,
            Isentas = 5,
            NaoTributadas = 6,
            Reduzida = 7,
            Diferidas = 8,
            Suspensas = 9,
            Substitiucao = 10,
            Outras = 11
        }
    }
}
