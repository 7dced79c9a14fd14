/*
 * Writes C505 COFINS credit lines for one parent record, mirroring the PIS pass. Movements kept by
 * SomenteComCofins are grouped by COFINS CST, CFOP, account, the COFINS rate and a credit-base
 * nature looked up in the store. Each group's item, base and COFINS values are summed into the
 * reused field objects, and each group is written as a single line.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.EFDContribuicoes.Store;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC {
    public class RegistroC505 : Registro {
        /// <summary>
        /// Supplies the nature-of-credit configurations that are scanned for every movement during
        /// grouping.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _naturezaBaseCredito = new NumericoCodigoIdentificacao("NAT_BC_CRD", 2, false);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19, true, false, 2);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, true, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19, true, false, 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false);

        public RegistroC505(IContribStore storeContrib) : base("C505") {
            _storeContrib = storeContrib;
            AddFields();
        }

        /// <summary>
        /// The registration sequence matches the line layout, from CST_COFINS through COD_CTA.
        /// </summary>
        private void AddFields() {
            AddField(_cstCofins);
            AddField(_valorItem);
            AddField(_naturezaBaseCredito);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
            // An empty selection produces no groups and therefore no lines.
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComCofins();

            // AliqPIS is not part of the key. Movements that differ only in PIS rate merge unless
            // the lookup, which does compare AliqPIS, gives them different natures. If no
            // configuration matches, a freshly built default config provides the base.
            var pegaValueObject = movimentos.GroupBy(c => new {
                CstCofins = c.CstCOFINS,
                c.CFOP,
                c.AccountCode,
                naturezaBaseCredito = (_storeContrib.ConfiguracoesNaturezaTipoCredito
                        .FirstOrDefault(x => x.Cst == c.CstCOFINS && x.Cfop == c.CFOP && x.Utilizacao.ToString() == c.Utilizacao && x.AliqPis == c.AliqPIS && x.AliqCofins == c.AliqCOFINS)
                        ?? new GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao.NaturezaTipoCreditoConfig())
                    .ObterPrimeiroBaseCalculoCredito(),
                c.AliqCOFINS
            });


            // Fields are shared across iterations, so every value must be set before AppendLine.
            // For example, BaseCOFINS amounts of 200 and 300 in one group emit VL_BC_COFINS 500.
            foreach (var item in pegaValueObject) {
                _cstCofins.Value = item.Key.CstCofins;
                _valorItem.Value = item.Sum(c => c.ValorContabil);
                _naturezaBaseCredito.Value = item.Key.naturezaBaseCredito;

                _valorBaseCofins.Value = item.Sum(c => c.BaseCOFINS);
                _aliqCofins.Value = item.Key.AliqCOFINS;
                _valorCofins.Value = item.Sum(c => c.ValorCOFINS);
                _codigoContaContabil.Value = item.Key.AccountCode;
                AppendLine(stringBuilder);
            }
        }
    }
}
