/*
 * Writes M810 lines, one per revenue nature code, each carrying the summed revenue, an account
 * code and a complementary description. Append picks a source from the store's incidence and
 * regime settings. The three regime checks are tried in order, and the fiscal movement path is
 * used unless the cumulative cash-consolidated regime is set. Movements come in the first element
 * of the parent key. An optional PisCofinsM800 in the second element makes each written line get
 * reported to the store's PIS/COFINS service. The public properties expose the current field
 * values for that service.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM810 : Registro
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Resolves each group's nature code and looks up the description text for a nature code.
        /// </summary>
        private readonly NaturezaReceitaRepositorioNovo _naturezaReceitaRepositorio;
        private readonly ConfiguracaoLCMRegimeCompetenciaCaixaServico _configuracaoLCMRegimeCompetenciaCaixaServico;
        private readonly NumericoCodigoIdentificacao _naturezaReceita = new("NAT_REC", 3, true);
        private readonly Numerico _valorReceita = new("VL_REC", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new("COD_CTA", 60, false);
        private readonly Alpha _descricaoComplNaturezaReceita = new("DESC_COMPL", 255);

        public RegistroM810(IContribStore storeContrib) : base("M810")
        {
            _naturezaReceitaRepositorio = new NaturezaReceitaRepositorioNovo(storeContrib);
            _configuracaoLCMRegimeCompetenciaCaixaServico = new();
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_naturezaReceita);
            AddField(_valorReceita);
            AddField(_codigoContaAnalitica);
            AddField(_descricaoComplNaturezaReceita);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parentheses matter: either NaoCumulativo incidence or the CompetenciaDetalhada
            // regime qualifies, but only together with the C180_C190_C490 indicator for C100.
            bool ehLCMRegimeCompetenciaConsolidada = (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                                                     _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaDetalhada)
                                                  && _storeContrib.IndicadorApuracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490;

            // The cash path is chosen only for Cumulativo incidence together with the
            // CaixaConsolidada regime.
            bool ehLCMRegimeCaixaConsolidada = _storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo &&
                                                _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada;

            bool ehLCMRegimeCompetenciaCaixaConsolidada = _storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo &&
                                                          _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada;

            if (ehLCMRegimeCompetenciaConsolidada)
            {
                GerarRegistrosPorMovimentosFiscais(stringBuilder, true, chaveRegistroSuperior);
            }
            else if (ehLCMRegimeCaixaConsolidada)
            {
                GerarRegistrosPorMovimentoCaixa(stringBuilder, chaveRegistroSuperior);
            }
            else if (ehLCMRegimeCompetenciaCaixaConsolidada)
            {
                // Same call as the first branch: both take the accounting value rather than the
                // goods value.
                GerarRegistrosPorMovimentosFiscais(stringBuilder, true, chaveRegistroSuperior);
            }
            else
            {
                // Example: NaoCumulativo incidence with any other C100 indicator fails all three
                // checks and lands here, so the revenue is summed from ValorMercadoria.
                GerarRegistrosPorMovimentosFiscais(stringBuilder, false, chaveRegistroSuperior);
            }
        }

        /// <summary>
        /// When ehValorContabil is true the revenue is ValorContabil, otherwise ValorMercadoria.
        /// </summary>
        private void GerarRegistrosPorMovimentosFiscais(IStringBuilder stringBuilder, bool ehValorContabil, params object[] chaveRegistroSuperior)
        {
            // Expects the first parent key to be a sequence of MovimentoContrib; Cast throws if an
            // element is of another type.
            var movimentosAgrupados = chaveRegistroSuperior.First() as IEnumerable<object>;

            var movimentoContrib = movimentosAgrupados?.Cast<MovimentoContrib>();

            // Movements are first grouped by nine fields and each group is mapped to a nature code
            // with its values summed. The results are then regrouped by nature, so two groups that
            // resolve to the same code become one line. CstPis is part of the grouping key but is
            // not passed to GetNatureza.
            var movimentosComNaturezaReceita = movimentoContrib!.GroupBy(c => new
            {
                c.Entidade,
                c.Item,
                c.CstPis,
                c.CstCOFINS,
                c.CodIBGE,
                c.CFOP,
                c.AccountCode,
                c.ObjType,
                c.CodigoNaturezaDaReceita
            }).Select(c => new
                {
                    Natureza = _naturezaReceitaRepositorio.GetNatureza(c.Key.Entidade,
                        c.Key.Item,
                        c.Key.CstCOFINS,
                        c.Key.CodIBGE,
                        c.Key.CFOP,
                        c.Key.AccountCode,
                        c.Key.ObjType.ToString(),
                        c.Key.CodigoNaturezaDaReceita),
                    ValorContabil = c.Sum(x => x.ValorContabil),
                    ValorMercadoria = c.Sum(x => x.ValorMercadoria),
                    ValorDescontoLinha = c.Sum(x => x.ValorDescontoLinha),
                    AccountCode = c.Max(x => x.AccountCode),
                    CstCOFINS = c.Max(x => x.CstCOFINS)
                }
            ).GroupBy(c => c.Natureza);

            foreach (var movimentos in movimentosComNaturezaReceita)
            {
                _naturezaReceita.Value = movimentos.Key;
                // Example: two groups resolving to the same nature with ValorContabil 100.00 and
                // 50.00 give one line of 150.00 on the accounting path.
                _valorReceita.Value = ehValorContabil
                    ? movimentos.Sum(c => c.ValorContabil)
                    : movimentos.Sum(c => c.ValorMercadoria);
                // With several accounts in one nature, the greatest account code by string order
                // is written.
                _codigoContaAnalitica.Value = movimentos.Max(c => c.AccountCode);
                // The lookup by nature and account is tried first; the lookup by the group's
                // greatest COFINS CST is used only when the first returns null.
                _descricaoComplNaturezaReceita.Value =
                    _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorNaturezaEConta(movimentos.Key.ToString(), _codigoContaAnalitica.ToString())
                    ?? _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorCstSimples(movimentos.Max(x => x.CstCOFINS));

                AppendLine(stringBuilder);

                // Runs after AppendLine and once per line, while the fields still hold that line's
                // values.
                AdicionarReGistroM810(chaveRegistroSuperior);
            }
        }

        private void GerarRegistrosPorMovimentoCaixa(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Here the first parent key must be a sequence of MovimentoReceitaCaixa.
            var movimentosAgrupados = chaveRegistroSuperior.First() as IEnumerable<object>;

            var movimentos = movimentosAgrupados?.Cast<MovimentoReceitaCaixa>();

            // Grouping here is directly by the nature code that GetNatureza returns for each
            // movement, with an empty string passed in the IBGE code position.
            var movimentosComNaturezaReceita = movimentos!
                .GroupBy(c => _naturezaReceitaRepositorio.GetNatureza(c.EntidadeId,
                    c.ItemCode,
                    c.CstCofins,
                    string.Empty,
                    c.CfopCode,
                    c.AcctCode,
                    c.InvType,
                    c.NaturezaReceita));

            foreach (var m in movimentosComNaturezaReceita)
            {
                _naturezaReceita.Value = m.Key;
                // Cash lines sum SumAppliedLine and do not set the description field.
                _valorReceita.Value = m.Sum(c => c.SumAppliedLine);
                _codigoContaAnalitica.Value = m.Max(c => c.AcctCode);
                AppendLine(stringBuilder);

                AdicionarReGistroM810(chaveRegistroSuperior);
            }
        }

        private void AdicionarReGistroM810(params object[] chaveRegistroSuperior)
        {
            // Without a second parent key nothing is reported to the service.
            if (chaveRegistroSuperior.Length < 2) return;

            // A second key of any other type is ignored through the null check below.
            var pisCofins = chaveRegistroSuperior[1] as PisCofinsM800;

            if (pisCofins is null) return;

            // The service receives this record, read through the properties below.
            _storeContrib.PisCofinsServico.AdicionarRegistroM810(this, pisCofins);
        }

        /// <summary>
        /// Null field values are exposed as an empty string, or as zero for the revenue.
        /// </summary>
        public string NaturezaReceita => _naturezaReceita.Value?.ToString() ?? string.Empty;

        public decimal ValorReceita => _valorReceita.Value?.To<decimal>() ?? decimal.Zero;

        public string CodigoContaAnalitica => _codigoContaAnalitica.Value?.ToString() ?? string.Empty;

        public string DescricaoComplNaturezaReceita => _descricaoComplNaturezaReceita.Value?.ToString() ?? string.Empty;
    }
}
