/*
 * Writes the D105 COFINS lines for the movements handed down by a parent record. It keeps only
 * movements with PIS. It drops those whose PIS CST is in the no-credit list, unless the entity is
 * set to keep such documents. It then groups them by COFINS CST, freight nature, credit base code
 * and COFINS rate, and writes one line per group. The field objects are shared instance state,
 * overwritten for each group just before AppendLine, and the AddField order in AddiFields sets the
 * column order.
 */
using System.Linq;
using GaldeZa.DI.Extensions;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD105 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly Numerico _naturezaFrete = new Numerico("IND_NAT_FRT", 1, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 9, true);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2);
        private readonly NumericoCodigoIdentificacao _codigoBaseCalculoCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2, true);
        private readonly Numerico _baseCofins = new Numerico("VL_BC_COFINS", 19);
        private readonly Numerico _aliquotaCofins = new Numerico("ALIQ_COFINS", 19, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19);
        private readonly Alpha _codigoContaAnalitica = new Alpha("COD_CTA", 60);

        public RegistroD105(IContribStore contribStore) : base("D105")
        {
            _storeContrib = contribStore;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_naturezaFrete);
            AddField(_valorItem);
            AddField(_cstCofins);
            AddField(_codigoBaseCalculoCredito);
            AddField(_baseCofins);
            AddField(_aliquotaCofins);
            AddField(_valorCofins);
            AddField(_codigoContaAnalitica);
            
        }
        /// <summary>
        /// These codes are matched against each movement's CstPis inside Append, not against its
        /// COFINS CST.
        /// </summary>
        private readonly string[] CST_Sem_Direito_Credito = ["70", "71", "72", "73", "74", "75"];
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var movimento in chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComPis().Where(x=> _storeContrib.Entidade.ConsiderarDocumentosComCstNaoGeradoresDeCredito || !CST_Sem_Direito_Credito.Contains(x.CstPis)).GroupBy(c => new
            {
                CstCOFINS = c.CstCOFINS,
                IndNatFrete = c.IndNatFrete,
                BaseCalculoCreditoId = c.BaseCalculoCreditoId,
                AliqCOFINS = c.AliqCOFINS
            }))
            {
                _naturezaFrete.Value = movimento.Key.IndNatFrete;
                // VL_ITEM adds up ValorMercadoria over the group, so two items of 100 and 50 give
                // 150.
                _valorItem.Value = movimento.Sum(c => c.ValorMercadoria);
                _cstCofins.Value = movimento.Key.CstCOFINS;
                _codigoBaseCalculoCredito.Value = movimento.Key.BaseCalculoCreditoId;
                
                // Only the group's first movement decides this branch. When its IndOper is "0",
                // the key's credit base code is replaced by a lookup on that first movement's
                // COFINS CST, CFOP, usage and PIS and COFINS rates. If nothing matches, the first
                // code of a freshly built default configuration is used.
                if (movimento.First().IndOper == "0")
                {
                    _codigoBaseCalculoCredito.Value = _storeContrib.ConfiguracoesNaturezaTipoCredito.FirstOrDefault(x => x.Cst == movimento.First().CstCOFINS &&
                                                                                                                        x.Cfop == movimento.First().CFOP &&
                                                                                                                        x.Utilizacao.ToString() == movimento.First().Utilizacao &&
                                                                                                                        x.AliqPis == movimento.First().AliqPIS &&
                                                                                                                        x.AliqCofins == movimento.First().AliqCOFINS)?.ObterPrimeiroBaseCalculoCredito() ?? new NaturezaTipoCreditoConfig().ObterPrimeiroBaseCalculoCredito();
                }
                
                _baseCofins.Value = movimento.Sum(c => c.BaseCOFINS);
                _aliquotaCofins.Value = movimento.Key.AliqCOFINS;
                _valorCofins.Value = movimento.Sum(c => c.ValorCOFINS);
                // When a group mixes account codes, Max keeps the greatest string, so "1.1" and
                // "2.3" write "2.3".
                _codigoContaAnalitica.Value = movimento.Max(c => c.AccountCode);

                AppendLine(stringBuilder);
            }
        }
    }
}
