/*
 * Writes one record line for each entry in the store's PisCofins1300Records. The constructor
 * creates seven field objects once and registers them with the base Registro. Append then
 * overwrites their values for each entry, just before calling AppendLine. Because the same field
 * instances are reused on every pass, each line depends on the assignments made earlier in that
 * same pass. An empty collection writes nothing, and chaveRegistroSuperior is ignored.
 */
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.PisCofins.Bloco1 {
    /// <summary>
    /// 1300: RETENÇÕES NA FONTE – PIS/COFINS
    /// </summary>
    public class Registro1300 : Registro {
        /// <summary>
        /// Source of the rows for Append. It is kept from construction and read only when Append
        /// runs, so the collection is enumerated at write time, not when the object is built.
        /// </summary>
        private readonly IContribStore _storeContrib;
        readonly NumericoCodigoIdentificacao _indNaturezaRetencao = new NumericoCodigoIdentificacao("IND_NAT_RET", 2, true);
        readonly NumericoPeriodo _periodoRecebimentoERetencao = new NumericoPeriodo("PR_REC_RET", true);
        readonly Numerico _valorRetencao = new Numerico("VL_RET_APU", 19, true, false, 2);
        readonly Numerico _valorRetencaoDeduzida = new Numerico("VL_RET_DED", 19, true, false, 2);
        readonly Numerico _valorRetencaoUtilizadaPedidoRestit = new Numerico("VL_RET_PER", 19, true, false, 2);
        readonly Numerico _valorRetencaoUtilizadaDeclaracaoComp = new Numerico("VL_RET_DCOMP", 19, true, false, 2);
        readonly Numerico _valorSaldoRetencao = new Numerico("SLD_RET", 19, true, false, 2);

        public Registro1300(IContribStore storeContrib) : base("1300") {
            _storeContrib = storeContrib;
            // Fields are registered once, here; Append only changes their values and never adds
            // fields.
            AddiFields();  
        }

        private void AddiFields() {
            AddField(_indNaturezaRetencao);
            AddField(_periodoRecebimentoERetencao);
            AddField(_valorRetencao);
            AddField(_valorRetencaoDeduzida);
            AddField(_valorRetencaoUtilizadaPedidoRestit);
            AddField(_valorRetencaoUtilizadaDeclaracaoComp);
            AddField(_valorSaldoRetencao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
            // Each item sets all seven fields, so no value from an earlier item carries into a
            // later line.
            foreach(PisCofins1300 item in _storeContrib.PisCofins1300Records) {
                _indNaturezaRetencao.Value = item.NaturezaRetencaoFonteEnum;
                _periodoRecebimentoERetencao.Value = item.Periodo;
                _valorRetencao.Value = item.ValorTotalRetencao;
                _valorRetencaoDeduzida.Value = item.ValorRetencaoDeduzida;
                _valorRetencaoUtilizadaPedidoRestit.Value = item.ValorRetencaoUtilizadaRestituicao;
                _valorRetencaoUtilizadaDeclaracaoComp.Value = item.ValorRetencaoDeclaracaoCompensacao;
                _valorSaldoRetencao.Value = item.SaldoRetencao;

                // Sits inside the loop so it runs once per item while the fields still hold that
                // item's values; after the loop it would see only the last item's values.
                AppendLine(stringBuilder);
            }
        }
    }
}
