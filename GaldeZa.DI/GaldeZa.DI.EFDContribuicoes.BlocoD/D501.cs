/*
 * Writes D501 lines for one D500 document from the movement list its parent passes as key.
 * Movements with PIS, excluding the CSTs in CST_Sem_Direito_Credito, are grouped by PIS and COFINS
 * CST and rate, CFOP, Utilizacao and account. Each group becomes one line with summed amounts.
 * NAT_BC_CRED comes from the store's first credit-nature configuration matching that group.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao;

namespace GaldeZa.DI.EFDContribuicoes.BlocoD
{
    public class RegistroD501 : Registro
    {
        private readonly IContribStore _storeContrib;
        
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2);

        private readonly Numerico _valorItens = new Numerico("VL_ITEM", 119, 2);

        private readonly NumericoCodigoIdentificacao _codigoBaseCalculoCredito = new NumericoCodigoIdentificacao("NAT_BC_CRED", 2);

        private readonly Numerico _basePis = new Numerico("VL_BC_PIS", 19, 2, isMandatory: false);

        private readonly Numerico _aliquotaPis = new Numerico("ALIQ_PIS", 8, 4, isMandatory: false);

        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, 2, isMandatory: false);

        private readonly Alpha _contaAnalitica = new Alpha("COD_CTA", 60, isFixed: false, isMandatory: false);

        public RegistroD501(IContribStore contribStore)
            : base("D501")
        {
            _storeContrib = contribStore;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_cstPis);
            AddField(_valorItens);
            AddField(_codigoBaseCalculoCredito);
            AddField(_basePis);
            AddField(_aliquotaPis);
            AddField(_valorPis);
            AddField(_contaAnalitica);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            var movimentosD501 = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs()
                                .SomenteComPis()
                                .SomenteSemCst(CST_Sem_Direito_Credito);

            // COFINS CST and rate are part of the key although only PIS values are written. Groups
            // that differ only in those, in CFOP or in account therefore become separate D501
            // lines with the same PIS CST.
            var documentos = movimentosD501
                .GroupBy(c => new { c.CstPis, c.CstCOFINS, c.AliqPIS, c.AliqCOFINS, c.CFOP, c.Utilizacao, c.AccountCode });

            foreach (var movimento in documentos)
            {
                _cstPis.Value = movimento.Key.CstPis;

                // Utilizacao is compared as text against the configuration's value. When no
                // configuration matches, an empty NaturezaTipoCreditoConfig is used, so the code
                // is whatever ObterPrimeiroBaseCalculoCredito returns for it.
                _codigoBaseCalculoCredito.Value = (_storeContrib.ConfiguracoesNaturezaTipoCredito
                    .FirstOrDefault(x => x.Cst == movimento.Key.CstPis &&
                        x.Cfop == movimento.Key.CFOP &&
                        x.Utilizacao.ToString() == movimento.Key.Utilizacao &&
                        x.AliqPis == movimento.Key.AliqPIS &&
                        x.AliqCofins == movimento.Key.AliqCOFINS) ?? new NaturezaTipoCreditoConfig())
                    .ObterPrimeiroBaseCalculoCredito();

                _contaAnalitica.Value = movimento.Key.AccountCode;
                _aliquotaPis.Value = movimento.Key.AliqPIS;
                // VL_ITEM sums ValorContabil, and the PIS base and value are also summed over the
                // group, while ALIQ_PIS is the rate shared by the key.
                _valorItens.Value = movimento.Sum(c => c.ValorContabil);
                _basePis.Value = movimento.Sum(c => c.BasePIS);
                _valorPis.Value = movimento.Sum(c => c.ValorPIS);

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Codes passed to SomenteSemCst to drop the movements that carry them.
        /// </summary>
        private readonly string[] CST_Sem_Direito_Credito = new[] { "70", "71", "72", "73", "74", "75" };
    }
}
