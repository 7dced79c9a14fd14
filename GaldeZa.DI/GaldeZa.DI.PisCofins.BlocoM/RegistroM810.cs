/*
 * Writes M810 lines from the movements passed in, grouping them by revenue nature and summing one
 * value per group. The grouping and the summed amount are chosen from the store's incidence,
 * cumulative-regime and C100-generation indicators. A NaturezaReceitaRepositorio built over the
 * same store maps each movement to its nature code. Each group loads the field objects and calls
 * AppendLine, so one group becomes one line.
 */
using System.Collections.Generic;
using System.Linq;

using GaldeZa.DI.PisCofins.Repositories;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.BlocoM
{
    /// <summary>
    /// DETALHAMENTO DOS ITENS DA RECEITA BRUTA DE PIS/PASEP E COFINS, 
    /// DA CONTRIBUIÇÃO PARA A SEGURIDADE SOCIAL – COFINS, REFERENTE AO SOBRESTAMENTO DE RECEITAS NÃO CUMULATIVAS
    /// </summary>
    public class RegistroM810 : Registro, IRegistroFilho
    {

        private readonly IContribStore _storeContrib;

        private readonly NaturezaReceitaRepositorio _naturezaReceitaRepositorio;

        /// <summary>
        /// Natureza da Receita
        /// </summary>
        private readonly NumericoCodigoIdentificacao _naturezaReceita = new NumericoCodigoIdentificacao("NAT_REC", 3, true);

        /// <summary>
        /// Valor da Receita
        /// </summary>
        private readonly Numerico _valorReceita = new Numerico("VL_REC");


        /// <summary>
        /// Código da Conta Analítica
        /// </summary>
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);

        /// <summary>
        /// Descrição Complementar da Natureza da Receita
        /// </summary>
        private readonly Alpha _descricaoComplNaturezaReceita = new Alpha("DESC_COMPL", 255);

        public RegistroM810(IContribStore storeContrib) : base("M810")
        {
            // Both the repository and this record read the same store instance.
            this._naturezaReceitaRepositorio = new NaturezaReceitaRepositorio(storeContrib);
            this._storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            this.AddField(_naturezaReceita);
            this.AddField(_valorReceita);
            this.AddField(_codigoContaAnalitica);
            this.AddField(_descricaoComplNaturezaReceita);
        }


        /// <summary>
        /// Irá escrever um M810
        /// </summary>
        /// <param name="stringBuilder"></param>
        /// <param name="registros"> tantos registros  M205 relacionados </param>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // The parentheses make the C100 indicator apply to both the non-cumulative and the
            // detailed-competence cases; with any other C100 indicator those cases fall through to
            // the later branches.
            if ((_storeContrib.IndicadorIncidenciaTributaria == Settings.IncidenciaTributariaEnum.NaoCumulativo || _storeContrib.IndicadorRegimeCumulativo == Settings.RegimeCumulativoEnum.CompetenciaDetalhada)
                && _storeContrib.IndicadorApuracaoRegistroC100 == Settings.IndicadorGeracaoRegistroC100Enum.C180_C190_C490)
            {
                // Cast throws if an element is not a Movimento. GetNatureza is used directly as
                // the key selector, so movements with the same nature code share a line.
                var agrupados = registros.Cast<Movimento>().SomenteContribuicaoSocial().GroupBy(_naturezaReceitaRepositorio.GetNatureza);

                foreach (var grupo in agrupados)
                {
                    _naturezaReceita.Value = grupo.Key;
                    _valorReceita.Value = grupo.Sum(c => c.ValorContabil);
                    // One line covers many movements, so the greatest account code in the group is
                    // written as its single COD_CTA.
                    _codigoContaAnalitica.Value = grupo.Max(c => c.AccountCode);
                    AppendLine(stringBuilder);
                }
            }
            else if (_storeContrib.IndicadorIncidenciaTributaria == Settings.IncidenciaTributariaEnum.Cumulativo
                  && _storeContrib.IndicadorRegimeCumulativo == Settings.RegimeCumulativoEnum.CaixaConsolidada)
            {
                // This branch expects MovimentoReceitaCaixa items. A temporary Movimento carrying
                // only CFOP, CSTs, entity and item lets GetNatureza be reused. Grouping by nature
                // and account means one nature booked to two accounts yields two lines.
                var agrupamento = registros.Cast<MovimentoReceitaCaixa>().GroupBy(m => new
                {
                    Natureza = _naturezaReceitaRepositorio.GetNatureza(new Movimento()
                    {
                        Cfop = m.CfopCode,
                        CstPis = m.CstPis,
                        CstCofins = m.CstCofins,
                        Entidade = m.EntidadeId,
                        Item = m.ItemCode
                    }),
                    m.AcctCode
                }).ToList();

                foreach (var g in agrupamento)
                {
                    _naturezaReceita.Value = g.Key.Natureza;

                    // The amount is the sum of SumAppliedLine, not merchandise value.
                    _valorReceita.Value = g.Sum(c => c.SumAppliedLine);
                    _codigoContaAnalitica.Value = g.Key.AcctCode;
                    // Only this branch sets DESC_COMPL; the other branches leave that field as
                    // last assigned. The description is looked up by the nature's text form and
                    // the group's account.
                    _descricaoComplNaturezaReceita.Value = _naturezaReceitaRepositorio.ObterDescricaoNaturezaPorNaturezaEConta(_naturezaReceita.Value.ToString(), g.Key.AcctCode);
                    AppendLine(stringBuilder);
                }
            }

            else if (_storeContrib.IndicadorIncidenciaTributaria == Settings.IncidenciaTributariaEnum.Cumulativo
               && _storeContrib.IndicadorRegimeCumulativo == Settings.RegimeCumulativoEnum.CompetenciaConsolidada)
            {
                // Consolidated competence groups by nature only, like the first branch.
                var agrupamento = registros
                    .Cast<Movimento>()
                    .SomenteContribuicaoSocial()
                    .GroupBy(_naturezaReceitaRepositorio.GetNatureza);
                //agrupado apenas por naturezaRec.
                foreach (var grupo in agrupamento)
                {
                    _naturezaReceita.Value = grupo.Key;
                    // Line discounts are taken off the merchandise value. Example: merchandise
                    // summing to 1000 with discounts summing to 50 gives VL_REC 950.
                    _valorReceita.Value = grupo.Sum(c => c.ValorMercadoria) - grupo.Sum(c => c.ValorDescontoLinha);
                    _codigoContaAnalitica.Value = grupo.Max(c => c.AccountCode);
                    AppendLine(stringBuilder);

                }

            }
            else
            {
                // Reached when no earlier condition matched, including the non-cumulative or
                // detailed cases with another C100 indicator.
                var agrupamento = registros
                   .Cast<Movimento>()
                   .SomenteContribuicaoSocial()
                   .GroupBy(_naturezaReceitaRepositorio.GetNatureza);
                //agrupado apenas por naturezaRec.
                foreach (var grupo in agrupamento)
                {
                    _naturezaReceita.Value = grupo.Key;
                    // Here merchandise value is summed with no discount deducted.
                    _valorReceita.Value = grupo.Sum(c => c.ValorMercadoria);
                    _codigoContaAnalitica.Value = grupo.Max(c => c.AccountCode);
                    AppendLine(stringBuilder);

                }
            }
        }

        /// <summary>
        /// This overload writes nothing; M810 output comes only from the overload that takes the
        /// related movements.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {



        }
    }
}
