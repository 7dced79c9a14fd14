/*
 * Writes the E220 adjustment lines for one ICMS-ST settlement. Adjustment movements are joined
 * with the tax table, keeping only ICMS_ST entries whose SEFAZ code fits in eight characters and
 * whose UF matches the parent summary. Each kept adjustment produces one line. The full adjustment
 * movement is then looked up by ID and passed to AppendFilhos, so the child lines receive the
 * entity rather than the projected values.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    using System;
    using System.Linq;

    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;
    using GaldeZa.DI.ValueObjects;

    public class RegistroE220 : Registro
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha _codAjusteApuracao = new Alpha("COD_AJ_APUR", 8);
        private readonly Alpha _descricaoComplementar = new Alpha("DESCR_COMPL_AJ", 255);
        private readonly Numerico _valorAjusteApuracao = new Numerico("VL_AJ_APUR", 18, false, false, 2);

        public RegistroE220(IFiscalStore fiscalStore)
            : base("E220")
        {
            this._fiscalStore = fiscalStore;
            this.AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            this.AddField<Alpha>(this._codAjusteApuracao);
            this.AddField<Alpha>(this._descricaoComplementar);
            this.AddField<Numerico>(this._valorAjusteApuracao);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key must be an ApuracaoPeriodoResumo, and its UF drives the filter below.
            var apuracaoSt = chaveRegistroSuperior[0] as Apuracao.ApuracaoPeriodoResumo;

            // The length limit matches the eight-character COD_AJ_APUR field, so longer codes are
            // left out rather than written.
            foreach (var ajuste in this._fiscalStore.AjusteDaApuracaoMov
                .Join(
                    this._fiscalStore.Impostos,
                    ajm => ajm.Imposto,
                    i => i.ID,
                    (ajm, i) => new { ajm, i })
                .Where(a => a.i.Tipo == (int)Impostos.ImpostoTipoEnum.ICMS_ST && a.ajm.CodigoAjusteSefaz.Length <= 8 && a.ajm.UF == apuracaoSt.UF)
                .Select(a => new
                {
                    a.ajm.ID,
                    CodigoAjusteSefaz = a.ajm.CodigoAjusteSefaz,
                    Complemento = a.ajm.Complemento,
                    ValorAjuste = a.ajm.Valor,
                }))
            {
                this._codAjusteApuracao.Value = ajuste.CodigoAjusteSefaz;
                // Leading and trailing whitespace is removed from the complement before it is
                // written.
                this._descricaoComplementar.Value = ajuste.Complemento.TrimStart().TrimEnd();
                this._valorAjusteApuracao.Value = ajuste.ValorAjuste;

                this.AppendLine(stringBuilder);

                // The projection keeps only four members, so the entity is fetched again by ID. If
                // none is found, no child lines are written.
                var ajusteApuracaoMov = this._fiscalStore.AjusteDaApuracaoMov.FirstOrDefault(c => c.ID == ajuste.ID);
                if (ajusteApuracaoMov != null)
                {
                    AppendFilhos(stringBuilder, ajusteApuracaoMov);
                }
            }
        }
    }
}
