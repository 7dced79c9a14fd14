/*
 * Writes M410 lines, one per revenue nature code, for the movements passed as the first element of
 * the parent key. Append picks the source from the store's incidence, cumulative-regime and C100
 * indicators: fiscal movements or cash movements, and for fiscal ones the accounting or
 * merchandise value. Each line holds the summed revenue value and the greatest account code, plus
 * a description looked up from the nature repository for fiscal movements. After each line, this
 * same instance is handed to the PIS/COFINS service together with the M400 object at the second
 * key position.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.PisCofins.Settings.RegimeCompetenciaCaixa;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM410 : Registro
    {
        /// <summary>
        /// Supplies the regime indicators that Append reads and the PisCofinsServico that each
        /// emitted line is registered with.
        /// </summary>
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Built over the same store in the constructor; it resolves the nature code for each
        /// movement group and the DESC_COMPL text.
        /// </summary>
        private readonly NaturezaReceitaRepositorioNovo _naturezaReceitaRepositorio;
        private readonly ConfiguracaoLCMRegimeCompetenciaCaixaServico _configuracaoLCMRegimeCompetenciaCaixaServico;

        private readonly NumericoCodigoIdentificacao _naturezaReceita = new NumericoCodigoIdentificacao("NAT_REC", 3, true);
        private readonly Numerico _valorReceita = new Numerico("VL_REC", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60, false, false, null);
        private readonly Alpha _descricaoComplNaturezaReceita = new Alpha("DESC_COMPL", 255, false, false, null);

        /// <summary>
        /// The four properties read the current field values, so right after AppendLine they
        /// describe the line just written; an unset field reads as string.Empty or zero.
        /// </summary>
        public string NaturezaReceita => _naturezaReceita.Value != null ? _naturezaReceita.Value.ToString() : string.Empty;
        public decimal ValorReceita => _valorReceita.Value != null ? _valorReceita.Value.To<decimal>() : decimal.Zero;
        public string CodigoContaAnalitica => _codigoContaAnalitica.Value != null ? _codigoContaAnalitica.Value.ToString() : string.Empty;
        public string DescricaoComplNaturezaReceita => _descricaoComplNaturezaReceita.Value != null ? _descricaoComplNaturezaReceita.Value.ToString() : string.Empty;

        /// <summary>
        /// Field initializers run before this body, so the four field objects already exist when
        /// AddiFields registers them.
        /// </summary>
        public RegistroM410(IContribStore storeContrib) : base("M410")
        {
            _naturezaReceitaRepositorio = new NaturezaReceitaRepositorioNovo(storeContrib);
            _configuracaoLCMRegimeCompetenciaCaixaServico = new ConfiguracaoLCMRegimeCompetenciaCaixaServico();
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

        /// <summary>
        /// There are four branches. Non-cumulative incidence, or detailed competence, combined with
        /// C180_C190_C490 uses fiscal movements by accounting value. Cumulative with consolidated
        /// cash uses cash movements, and cumulative with consolidated competence uses fiscal
        /// movements by accounting value. Every other combination falls through to fiscal movements
        /// by merchandise value.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The OR is parenthesized, so either regime flag reaches this branch only when the
            // C100 indicator is C180_C190_C490.
            if ((_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                 _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaDetalhada) && 
                (_storeContrib.IndicadorApuracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490))
            {
                GerarRegistrosPorMovimentosFiscais(stringBuilder, true, chaveRegistroSuperior);
                return;
            }

            if(_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo && 
                _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada)
            {
                GerarRegistrosPorMovimentoCaixa(stringBuilder, chaveRegistroSuperior);
                return;
            }

            if(_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo && 
                _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada)
            {
                GerarRegistrosPorMovimentosFiscais(stringBuilder, true, chaveRegistroSuperior);
                return;
            }

            GerarRegistrosPorMovimentosFiscais(stringBuilder, false, chaveRegistroSuperior);
        }

        /// <summary>
        /// The first key element must be an enumerable whose items are MovimentoContrib; the Cast
        /// call throws on an item of another type.
        /// </summary>
        private void GerarRegistrosPorMovimentosFiscais(IStringBuilder stringBuilder, bool ehValorContabil, params object[] chaveRegistroSuperior)
        {
            // Movements are grouped on eight attributes first, so GetNatureza runs once per
            // distinct combination. They are then regrouped by the resolved nature, because
            // different combinations can map to the same code. For example, two groups that differ
            // only in CFOP, both resolve to nature 101, and hold accounting values 100 and 50
            // produce a single line of 150.
            var listaCodigoNaturezaReceitaAgrupados = (chaveRegistroSuperior.First() as IEnumerable<object>).Cast<MovimentoContrib>().GroupBy(c => new { c.Entidade, c.Item, c.CstPis, c.CodIBGE, c.CFOP, c.AccountCode, c.ObjType, c.CodigoNaturezaDaReceita }).Select(c => new
            {
                Natureza = _naturezaReceitaRepositorio.GetNatureza(c.Key.Entidade, c.Key.Item, c.Key.CstPis, c.Key.CodIBGE, c.Key.CFOP, c.Key.AccountCode, c.Key.ObjType.ToString(), c.Key.CodigoNaturezaDaReceita),
                ValorContabil = c.Sum(x => x.ValorContabil),
                ValorMercadoria = c.Sum(x => x.ValorMercadoria),
                ValorDescontoLinha = c.Sum(x => x.ValorDescontoLinha),
                AccountCode = c.Max(x => x.AccountCode),
                CstPis = c.Max(x => x.CstPis)
            }).GroupBy(c => c.Natureza);

            foreach (var itemsPorNatureza in listaCodigoNaturezaReceitaAgrupados)
            {
                _naturezaReceita.Value = itemsPorNatureza.Key;
                // ehValorContabil chooses between the summed ValorContabil and the summed
                // ValorMercadoria of every group sharing this nature.
                _valorReceita.Value = ehValorContabil ? itemsPorNatureza.Sum(c => c.ValorContabil) : itemsPorNatureza.Sum(c => c.ValorMercadoria);
                // Max on strings takes the greatest account code in string order, so a single code
                // stands for a nature whose groups used several accounts.
                _codigoContaAnalitica.Value = itemsPorNatureza.Max(c => c.AccountCode);
                // If the nature-and-account lookup returns null, the description falls back to the
                // one found for the greatest CST among this nature's groups.
                _descricaoComplNaturezaReceita.Value =_naturezaReceitaRepositorio.ObterDescricaoNaturezaPorNaturezaEConta(itemsPorNatureza.Key.ToString(), _codigoContaAnalitica.ToString() )
                    ?? _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorCstSimples(itemsPorNatureza.Max(c => c.CstPis));

                // Registration must come after AppendLine and before the next iteration, because
                // the service receives this instance, whose fields are overwritten for every line.
                AppendLine(stringBuilder);
                AdicionarReGistroM410(chaveRegistroSuperior);
            }
        }

        /// <summary>
        /// Cash movements are grouped directly by resolved nature, calling GetNatureza once per
        /// movement and passing string.Empty for the IBGE code; the revenue value is the group's
        /// summed SumAppliedLine.
        /// </summary>
        private void GerarRegistrosPorMovimentoCaixa(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var listaCodigoNaturezaReceitaAgrupados = (chaveRegistroSuperior.First() as IEnumerable<object>).Cast<MovimentoReceitaCaixa>()
                .GroupBy(c => _naturezaReceitaRepositorio.GetNatureza(c.EntidadeId, c.ItemCode, c.CstPis, string.Empty, c.CfopCode, c.AcctCode, c.InvType, c.NaturezaReceita));

            foreach (var itemsPorNatureza in listaCodigoNaturezaReceitaAgrupados)
            {
                _naturezaReceita.Value = itemsPorNatureza.Key;
                _valorReceita.Value = itemsPorNatureza.Sum(c => c.SumAppliedLine);
                _codigoContaAnalitica.Value = itemsPorNatureza.Max(c => c.AcctCode);

                AppendLine(stringBuilder);
                AdicionarReGistroM410(chaveRegistroSuperior);
            }
        }

        /// <summary>
        /// Registration is skipped silently when the key has fewer than two elements or when its
        /// second element is not a PisCofinsM400.
        /// </summary>
        private void AdicionarReGistroM410(params object[] chaveRegistroSuperior)
        {
            if (chaveRegistroSuperior.Length <= 1) return;

            var registroM400 = chaveRegistroSuperior[1] as PisCofinsM400;

            if (registroM400 == null) return;

            _storeContrib.PisCofinsServico.AdicionarRegistroM410(this, registroM400);
        }
    }
}
