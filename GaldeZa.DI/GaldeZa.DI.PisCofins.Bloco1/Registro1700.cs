/*
 * Writes the 1700 record of block 1, one line per entry in the store's PisCofins1700Records. The
 * seven fields are created once and registered in the constructor. Append then copies each entry's
 * retention values into them and calls AppendLine, so after the loop the fields hold the values of
 * the last entry written.
 */
using GaldeZa.DI;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Models;

namespace GaldeZa.DI.PisCofins.Bloco1
{
    public class Registro1700 : Registro
    {
        private readonly IContribStore _storeContrib;

        #region Campos

        private readonly NumericoCodigoIdentificacao _indNaturezaRetencao = new NumericoCodigoIdentificacao("IND_NAT_RET", 2);
        private readonly NumericoPeriodo _periodoRecebimentoERetencao = new NumericoPeriodo("PR_REC_RET");
        private readonly Numerico _valorRetencao = new Numerico("VL_RET_APU", 19, scale: 2);
        private readonly Numerico _valorRetencaoDeduzida = new Numerico("VL_RET_DED", 19, scale: 2);
        private readonly Numerico _valorRetencaoUtilizadaPedidoRestit = new Numerico("VL_RET_PER", 19, scale: 2);
        private readonly Numerico _valorRetencaoUtilizadaDeclaracaoComp = new Numerico("VL_RET_DCOMP", 19, scale: 2);
        private readonly Numerico _valorSaldoRetencao = new Numerico("SLD_RET", 19, scale: 2);

        #endregion

        /// <summary>
        /// No child records are attached, unlike 1620 and 1800; the store is the only input Append
        /// reads.
        /// </summary>
        public Registro1700(IContribStore storeContrib)
            : base("1700")
        {
            _storeContrib = storeContrib;

            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_indNaturezaRetencao);
            AddField(_periodoRecebimentoERetencao);
            AddField(_valorRetencao);
            AddField(_valorRetencaoDeduzida);
            AddField(_valorRetencaoUtilizadaPedidoRestit);
            AddField(_valorRetencaoUtilizadaDeclaracaoComp);
            AddField(_valorSaldoRetencao);
        }

        /// <summary>
        /// Ignores chaveRegistroSuperior and reads every record from the store, so an empty
        /// collection writes no lines. The fields are shared across iterations, so AppendLine must
        /// come after all seven assignments, or one line would mix values from two entries.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (PisCofins1700 item in _storeContrib.PisCofins1700Records)
            {
                // NaturezaRetencaoFonteEnum goes into a two-digit code field.
                _indNaturezaRetencao.Value = item.NaturezaRetencaoFonteEnum;
                _periodoRecebimentoERetencao.Value = item.Periodo;
                _valorRetencao.Value = item.ValorTotalRetencao;
                _valorRetencaoDeduzida.Value = item.ValorRetencaoDeduzida;
                _valorRetencaoUtilizadaPedidoRestit.Value = item.ValorRetencaoUtilizadaRestituicao;
                _valorRetencaoUtilizadaDeclaracaoComp.Value = item.ValorRetencaoDeclaracaoCompensacao;
                _valorSaldoRetencao.Value = item.SaldoRetencao;

                AppendLine(stringBuilder);
            }
        }
    }
}
