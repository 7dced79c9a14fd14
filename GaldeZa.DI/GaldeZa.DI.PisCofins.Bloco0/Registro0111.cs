/*
 * Writes one 0111 line that splits gross revenue from the store's movements into non-cumulative
 * taxed, non-taxed and export amounts, a cumulative amount, and their total. Each amount filters
 * the movements to outgoing entries with PIS under the matching contribution regime, then sums
 * ValorContabil minus ValorIpi minus ValorIcmsSt.
 */
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    class Registro0111 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly Numerico _naoCumulativaTributada = new Numerico("REC_BRU_NCUM_TRIB_MI", 20, scale: 2);
        private readonly Numerico _naoCumulativaNaoTributada = new Numerico("REC_BRU_ NCUM_NT_MI", 20, scale: 2);
        private readonly Numerico _naoCumulativaExportacao = new Numerico("REC_BRU_ NCUM_EXP", 20, scale: 2);
        private readonly Numerico _cumulativa = new Numerico("REC_BRU_CUM", 20, scale: 2);
        private readonly Numerico _total = new Numerico("REC_BRU_TOTAL", 20, scale: 2);

        public Registro0111(IContribStore storeContrib) : base("0111")
        {
            _storeContrib = storeContrib;

            AddFields();
        }

        private void AddFields()
        {
            this.AddField(_naoCumulativaTributada);
            this.AddField(_naoCumulativaNaoTributada);
            this.AddField(_naoCumulativaExportacao);
            this.AddField(_cumulativa);
            this.AddField(_total);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Example: a movement with ValorContabil 1000, ValorIpi 100 and ValorIcmsSt 50 adds
            // 850, and CST 01, 02 or 03 places it here; when no movement matches, the sum is 0.
            decimal naoCumulativaTributada = _storeContrib.Movimentos
                .SomenteComCodigoContribuicaoApuradaNaoCumulativas()
                .SomenteSaidas()
                .SomenteComPis()
                .SomenteComCst("01", "02", "03")
                .Sum(v => v.ValorContabil - v.ValorIpi - v.ValorIcmsSt);

            _naoCumulativaTributada.Value = naoCumulativaTributada;

            // CST 04 to 09 selects non-taxed revenue under the same non-cumulative, outgoing and
            // PIS filters.
            decimal naoCumulativaNaoTributada = _storeContrib.Movimentos
                .SomenteComCodigoContribuicaoApuradaNaoCumulativas()
                .SomenteSaidas()
                .SomenteComPis()
                .SomenteComCst("04", "05", "06", "07", "08", "09")
                .Sum(v => v.ValorContabil - v.ValorIpi - v.ValorIcmsSt);

            _naoCumulativaNaoTributada.Value = naoCumulativaNaoTributada;

            // Export revenue is picked by SomenteExportacao instead of a CST list.
            decimal naoCumulativaExportacao = _storeContrib.Movimentos
                .SomenteComCodigoContribuicaoApuradaNaoCumulativas()
                .SomenteSaidas()
                .SomenteComPis()
                .SomenteExportacao()
                .Sum(v => v.ValorContabil - v.ValorIpi - v.ValorIcmsSt);

            _naoCumulativaExportacao.Value = naoCumulativaExportacao;

            // Cumulative revenue applies no CST or export filter, only regime, direction and PIS.
            decimal cumulativa = _storeContrib.Movimentos
                .SomenteComCodigoContribuicaoApuradaCumulativas()
                .SomenteSaidas()
                .SomenteComPis()
                .Sum(v => v.ValorContabil - v.ValorIpi - v.ValorIcmsSt);

            _cumulativa.Value = cumulativa;

            // The total reuses the four computed sums rather than querying the movements again, so
            // it equals the sum of the four amounts on the line.
            _total.Value = naoCumulativaTributada + naoCumulativaNaoTributada + naoCumulativaExportacao + cumulativa;

            AppendLine(stringBuilder);
        }
    }
}
