/*
 * Writes C501 PIS credit lines for one parent record. Append turns the parent key into movements
 * that carry PIS and groups them by CST, CFOP, rates, account and a credit-base nature taken from
 * the store's configuration. It sums each group's amounts into the shared field objects and writes
 * one line per group. The constructor must register the fields before Append runs.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.EFDContribuicoes.Store;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC {
    public class RegistroC501 : Registro {
        /// <summary>
        /// Holds the nature-of-credit configuration list, which is searched once per movement while
        /// the group keys are built.
        /// </summary>
        private readonly IContribStore _storeContrib;
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _naturezaBaseCredito = new NumericoCodigoIdentificacao("NAT_BC_CRD", 2, false);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, true, false, 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, true, false, 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, true, false, 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false);

        public RegistroC501(IContribStore storeContrib) : base("C501") {
            _storeContrib = storeContrib;
            AddFields();
        }

        /// <summary>
        /// Fields are added in layout sequence, from CST through account code, and the line is
        /// composed in this order.
        /// </summary>
        private void AddFields() {
            AddField(_cstPis);
            AddField(_valorItem);
            AddField(_naturezaBaseCredito);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
            // Only movements kept by SomenteComPis take part. With none, no groups form and no
            // line is written.
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs().SomenteComPis();

            // A configuration matches on the movement's COFINS CST, its CFOP, its Utilizacao
            // compared as text, and both rates. If none matches, a new default config supplies the
            // base. CFOP and AliqCOFINS are in the key, so two movements with CST 50, equal PIS
            // rate and equal account but different CFOPs give two lines.
            var pegaValueObject = movimentos.GroupBy(c => new {
                c.CstPis,
                c.CFOP,
                AliqPis = c.AliqPIS,
                c.AccountCode,
                naturezaBaseCredito = (_storeContrib.ConfiguracoesNaturezaTipoCredito
                        .FirstOrDefault(x => x.Cst == c.CstCOFINS && x.Cfop == c.CFOP && x.Utilizacao.ToString() == c.Utilizacao && x.AliqPis == c.AliqPIS && x.AliqCofins == c.AliqCOFINS)
                        ?? new GaldeZa.DI.PisCofins.Settings.NaturezaTipoCreditoConfiguracao.NaturezaTipoCreditoConfig())
                    .ObterPrimeiroBaseCalculoCredito(),
                c.AliqPIS,
                c.AliqCOFINS
            });


            // The same field objects are overwritten for each group, so AppendLine must come after
            // all seven assignments. For example, values 100 and 50 in one group give VL_ITEM 150.
            foreach (var item in pegaValueObject) {
                _cstPis.Value = item.Key.CstPis;
                _valorItem.Value = item.Sum(c => c.ValorContabil);
                _naturezaBaseCredito.Value = item.Key.naturezaBaseCredito;
                _valorBasePis.Value = item.Sum(c => c.BasePIS);
                _aliqPis.Value = item.Key.AliqPis;
                _valorPis.Value = item.Sum(c => c.ValorPIS);
                _codigoContaContabil.Value = item.Key.AccountCode;
                AppendLine(stringBuilder);
            }
        }
    }
}
