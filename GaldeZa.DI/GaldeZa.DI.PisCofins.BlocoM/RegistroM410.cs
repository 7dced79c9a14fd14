/*
 * Writes M410 lines, one per revenue nature (and, in one regime, one per nature and account), by
 * summing movement values handed over by a parent. The store's incidence, regime and C100
 * indicators choose one of four aggregation paths, each with its own input type and amount
 * formula. NaturezaReceitaRepositorio maps each movement to its nature code. The element type the
 * caller passes must match the chosen path, because Cast throws InvalidCastException on an element
 * of another type.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Repositories;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    public class RegistroM410 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Built from the same store in the constructor. It supplies the nature code for a movement
        /// and, in the cash path, the complementary description.
        /// </summary>
        private readonly NaturezaReceitaRepositorio _naturezaReceitaRepositorio;

        private readonly NumericoCodigoIdentificacao _naturezaReceita = new NumericoCodigoIdentificacao("NAT_REC", 3, true);
        private readonly Numerico _valorReceita = new Numerico("VL_REC", 19, false, false, 2);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);
        private readonly Alpha _descricaoComplNaturezaReceita = new Alpha("DESC_COMPL", 255);

        public RegistroM410(IContribStore storeContrib) : base("M410")
        {
            _naturezaReceitaRepositorio = new NaturezaReceitaRepositorio(storeContrib);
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

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Path 1 covers non-cumulative incidence or the detailed accrual regime. It applies
            // only when the C100 indicator is C180_C190_C490; otherwise control falls through to
            // the checks below.
            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.NaoCumulativo ||
                _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaDetalhada)
            {
                if (_storeContrib.IndicadorApuracaoRegistroC100 == IndicadorGeracaoRegistroC100Enum.C180_C190_C490)
                {
                    // Keeps only contribution-related movements and groups them by nature. It
                    // totals ValorContabil and reports the greatest AccountCode in the group, so a
                    // nature spanning several accounts still yields a single line.
                    foreach (var registroGrupo in registros.Cast<Movimento>().SomenteContribuicaoSocial()
                        .GroupBy(_naturezaReceitaRepositorio.GetNatureza))
                    {
                        _naturezaReceita.Value = registroGrupo.Key;
                        _valorReceita.Value = registroGrupo.Sum(c => c.ValorContabil);
                        _codigoContaAnalitica.Value = registroGrupo.Max(c => c.AccountCode);
                        AppendLine(stringBuilder);
                    }
                    // The return stops the later paths from writing a second set of lines for the
                    // same movements.
                    return;
                }
            }

            // Path 2 covers cumulative incidence with the consolidated cash regime; its input must
            // be MovimentoReceitaCaixa.
            if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo &&
                _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CaixaConsolidada)
            {
                // The key pairs the nature with AcctCode. Anonymous types compare by value, so one
                // line is written per distinct nature-and-account pair. The nature is resolved by
                // copying the cash entry's CFOP, CST, entity and item codes into a temporary
                // Movimento, the type GetNatureza accepts.
                foreach (var registroGrupo in registros.Cast<MovimentoReceitaCaixa>().ToList().GroupBy(m => new 
                         {
                             Natureza = _naturezaReceitaRepositorio.GetNatureza(new Movimento(){
                                 Cfop = m.CfopCode,
                                 CstPis = m.CstPis,
                                 CstCofins = m.CstCofins,
                                 Entidade = m.EntidadeId,
                                 Item = m.ItemCode
                             }),
                             AcctCode = m.AcctCode
                         })
                         .ToList())
                {
                    _naturezaReceita.Value = registroGrupo.Key.Natureza;
                    _valorReceita.Value = registroGrupo.Sum(c => c.SumAppliedLine);
                    _codigoContaAnalitica.Value = registroGrupo.Key.AcctCode;
                    // Only this path fills DESC_COMPL. It is looked up by the nature just
                    // assigned, passed as text, and the group's account.
                    _descricaoComplNaturezaReceita.Value = _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorNaturezaEConta(_naturezaReceita.Value.ToString(), registroGrupo.Key.AcctCode);
                    AppendLine(stringBuilder);
                }
            }
            else
            {
                // Path 3 covers cumulative incidence with the consolidated accrual regime. The
                // value is goods total minus line discounts: ValorMercadoria 100 and 50 with
                // ValorDescontoLinha 10 and 0 gives 140.
                if (_storeContrib.IndicadorIncidenciaTributaria == IncidenciaTributariaEnum.Cumulativo &&
                    _storeContrib.IndicadorRegimeCumulativo == RegimeCumulativoEnum.CompetenciaConsolidada
                    )
                {
                    foreach (var registroGrupo in registros.Cast<Movimento>().SomenteContribuicaoSocial()
                        .GroupBy(_naturezaReceitaRepositorio.GetNatureza))
                    {
                        _naturezaReceita.Value = registroGrupo.Key;
                        _valorReceita.Value =
                            registroGrupo.Sum(c => c.ValorMercadoria) - registroGrupo.Sum(c => c.ValorDescontoLinha);
                        _codigoContaAnalitica.Value = registroGrupo.Max(c => c.AccountCode);
                        AppendLine(stringBuilder);
                    }
                }
                else
                {
                    // Path 4 catches every other combination, including non-cumulative incidence
                    // without the C180_C190_C490 indicator. It totals ValorMercadoria with no
                    // discount.
                    foreach (var registroGrupo in registros.Cast<Movimento>().SomenteContribuicaoSocial().GroupBy(_naturezaReceitaRepositorio.GetNatureza))
                    {
                        _naturezaReceita.Value = registroGrupo.Key;
                        _valorReceita.Value = registroGrupo.Sum(c => c.ValorMercadoria);
                        _codigoContaAnalitica.Value = registroGrupo.Max(c => c.AccountCode);
                        AppendLine(stringBuilder);
                    }
                }
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
