/*
 * Writes one M400 line for each distinct pair of PIS CST and account code. Append reads the
 * incidence and regime indicators in the store and picks either the fiscal/accounting movement
 * path or the cash path. Each path groups its movements, fills the four fields, writes the line
 * and registers it with PisCofinsServico. It then passes the group and that service's result as
 * the parent key to every register in Registros. The field objects are instance state that each
 * group overwrites, so child registers and the public getters see the values of the group being
 * written.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    public class RegistroM400 : Registro
    {
        /// <summary>
        /// Supplies the indicators, the movement sources, the settings and the service that records
        /// each written line.
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly NaturezaReceitaRepositorioNovo _naturezaReceitaRepositorio;

        private readonly Campos.Alpha _codigoCst = new Campos.Alpha("CST_PIS", 2, false, true, null);

        private readonly Campos.Numerico _totalReceitaBruta = new Campos.Numerico("VL_TOT_REC", 19, true, false, scale: 2);

        private readonly Campos.Alpha _codigoContaAnalitica = new Campos.Alpha("COD_CTA", 60);

        private readonly Campos.Alpha _descricaoComplNaturezaReceita = new Campos.Alpha("DESC_COMPL", 255);

        public RegistroM400(IContribStore storeContrib) : base("M400")
        {
            _storeContrib = storeContrib;
            // The repository is built on the same store passed in, so lookups read the same data
            // as the generation paths.
            _naturezaReceitaRepositorio = new NaturezaReceitaRepositorioNovo(storeContrib);
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoCst);
            AddField(_totalReceitaBruta);
            AddField(_codigoContaAnalitica);
            AddField(_descricaoComplNaturezaReceita);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            // Checks run in order, and the first match wins. Cumulative incidence with
            // cash-consolidated regime fails this test, because it is neither non-cumulative nor
            // competence-detailed, so it reaches the cash path even when the C100 indicator is
            // C180_C190_C490.
            if ((_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                 _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaDetalhada) &&
                _storeContrib.IndicadorApuracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490)
            {
                GerarRegistrosPorMovimentosFiscais(stringBuilder, ehValorContabil: true);
                return;
            }

            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo &&
                _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada)
            {
                GerarRegistrosPorMovimentosCaixa(stringBuilder);
                return;
            }

            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo &&
                _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada)
            {
                GerarRegistrosPorMovimentosFiscais(stringBuilder, ehValorContabil: true);
                return;
            }


            // Any combination not matched above totals ValorMercadoria instead of ValorContabil.
            GerarRegistrosPorMovimentosFiscais(stringBuilder, ehValorContabil: false);

        }

        private void GerarRegistrosPorMovimentosFiscais(IStringBuilder stringBuilder, bool ehValorContabil)
        {
            // Collapses the source movements by six keys and sums only the three value columns.
            // Every other MovimentoContrib property stays at its default in the result.
            var movsContabeis = _storeContrib.MovContibDoBlocoM400andM800().ToList().GroupBy(x => new
            {
                x.CstPis, x.AccountCode, x.Entidade, x.Item, x.CodIBGE, x.CFOP
            })
                .Select(x => new MovimentoContrib()
                {
                    AccountCode = x.Key.AccountCode,
                    CstPis = x.Key.CstPis,
                    Entidade = x.Key.Entidade,
                    Item = x.Key.Item,
                    CodIBGE = x.Key.CodIBGE,
                    CFOP = x.Key.CFOP,
                    ValorContabil = x.Sum(d => d.ValorContabil),
                    ValorMercadoria = x.Sum(d => d.ValorMercadoria),
                    ValorDescontoLinha = x.Sum(d => d.ValorDescontoLinha)
                }).ToList();

            // Each F100 record that passes the CST filter becomes its own movement. ValorItem
            // fills both value columns, so the total is the same whichever column ehValorContabil
            // selects.
            var movsContabeisF100 = _storeContrib.F100Records.Where(c => ConstsPisCofins.CstRegistroM400eM800.Contains(c.CstPis)).Select(c => new MovimentoContrib()
            {
                Entidade = c.EntidadeId,
                Item = c.ItemCode,
                CFOP = c.Cfop,
                CstPis = c.CstPis,
                CstCOFINS = c.CstCofins,
                AliqPIS = c.AliquotaPis,
                AliqCOFINS = c.AliquotaCofins,
                ValorMercadoria = c.ValorItem,
                ValorContabil = c.ValorItem,
                IndOper = 1.ToString(),
                ObjType = c.ObjType,
                DocLanc = c.DocDate,
                Situacao = "00",
                AccountCode = c.ContaContabil,
                Cnpj = c.Cnpj
            }).ToList();

            // F100 movements join after the six-key grouping. They merge with the other movements
            // only in the CST/account grouping below.
            movsContabeis.AddRange(movsContabeisF100);

            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo &&
                _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada)
            {
                // F550 movements are added only under cumulative incidence with the
                // competence-consolidated regime, the same case in which Append asks for
                // accounting values.
                var movsFiscaisF550 = _storeContrib.MovimentosF550PorLCM.SomenteComCst(ConstsPisCofins.CstRegistroM400eM800);
                movsContabeis.AddRange(movsFiscaisF550);
            }

            // Example: movements with CST 06 on account X worth 100 and 50 produce one line whose
            // total is 150.
            foreach (var movsPorCstEContaContabil in movsContabeis
                .GroupBy(c => new { c.CstPis, c.AccountCode }).ToList())
            {
                _codigoCst.Value = movsPorCstEContaContabil.Key.CstPis;
                _codigoContaAnalitica.Value = movsPorCstEContaContabil.Key.AccountCode;
                _totalReceitaBruta.Value = ehValorContabil
                    ? movsPorCstEContaContabil.Sum(c => c.ValorContabil)
                    : movsPorCstEContaContabil.Sum(c => c.ValorMercadoria);
                // Falls back to the CST-only description when the CST-plus-account lookup returns
                // null.
                _descricaoComplNaturezaReceita.Value = _naturezaReceitaRepositorio
                                                           .ObterDescricaoNaturezaPorCstEConta(
                                                               movsPorCstEContaContabil.Key.CstPis,
                                                               movsPorCstEContaContabil.Key.AccountCode)
                                                       ?? _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorCstSimples(
                                                           movsPorCstEContaContabil.Key.CstPis);
                AppendLine(stringBuilder);
                // Called after AppendLine while the fields still hold this group's values, because
                // this instance is passed in.
                var pisCofinsM400 = _storeContrib.PisCofinsServico.AdicionarRegistroM400(this, _storeContrib.PisCofinsSetting);
                // Child registers receive the current group first and the service result second.
                var chaveRegistroSuperior = new object[] { movsPorCstEContaContabil, pisCofinsM400 };
                foreach (var r in Registros)
                {
                    r.Append(stringBuilder, chaveRegistroSuperior);
                }
            }
        }

        /// <summary>
        /// Cash movements are grouped by CST and AcctCode. This path never assigns the description
        /// field.
        /// </summary>
        private void GerarRegistrosPorMovimentosCaixa(IStringBuilder stringBuilder)
        {
            foreach (var movCaixas in _storeContrib.MovimentoReceitaCaixa
                .SomenteComCst(ConstsPisCofins.CstRegistroM400eM800)
                .GroupBy(m => new { m.CstPis, m.AcctCode }).ToList())
            {
                _codigoCst.Value = movCaixas.Key.CstPis;
                // The line total is the sum of SumAppliedLine over the group.
                _totalReceitaBruta.Value = movCaixas.Sum(d => d.SumAppliedLine);
                _codigoContaAnalitica.Value = movCaixas.Key.AcctCode;
                AppendLine(stringBuilder);
                var pisCofinsM400 = _storeContrib.PisCofinsServico.AdicionarRegistroM400(this, _storeContrib.PisCofinsSetting);
                var chaveRegistroSuperior = new object[] { movCaixas, pisCofinsM400 };
                foreach (var r in Registros)
                {
                    r.Append(stringBuilder, chaveRegistroSuperior);
                }
            }

        }

        /// <summary>
        /// Each getter returns an empty string, or 0 for the total, when its field has no value.
        /// </summary>
        public string CodigoCst => _codigoCst?.Value?.ToString() ?? string.Empty;

        public decimal TotalReceitaBruta => _totalReceitaBruta?.Value?.To<decimal>() ?? 0;

        public string CodigoContaAnalitica => _codigoContaAnalitica?.Value?.ToString() ?? string.Empty;

        public string DescricaoComplNaturezaReceita => _descricaoComplNaturezaReceita?.Value?.ToString() ?? string.Empty;
    }
}
