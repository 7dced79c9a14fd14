/*
 * Writes one E115 line for each entry of the fiscal store's ResumoApuracaoIcmsInfAdicional
 * collection. It copies each entry's code, value and complement into three field objects that the
 * constructor registers in output order. The same field objects are reused for every line, so
 * Append overwrites all three before each AppendLine call.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroE115 : Registro
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha _codInformacaoAdicional = new Alpha("COD_INF_ADIC", 8);
        private readonly Numerico _valorInformacaoAdicional = new Numerico("VL_INF_ADIC", 18, false, false, 2);
        private readonly Alpha _descricao = new Alpha("DESCR_COMPL_AJ", 255);

        public RegistroE115(IFiscalStore fiscalStore)
            : base("E115")
        {
            this._fiscalStore = fiscalStore;
            this.AddFields();
        }

        private void AddFields()
        {
            this.AddField<Alpha>(this._codInformacaoAdicional);
            this.AddField<Numerico>(this._valorInformacaoAdicional);
            this.AddField<Alpha>(this._descricao);
        }

        /// <summary>
        /// The parent keys are ignored, because the lines come from the whole store collection. An
        /// empty collection writes nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var informacaoAdicional in _fiscalStore.ResumoApuracaoIcmsInfAdicional)
            {
                this._codInformacaoAdicional.Value = informacaoAdicional.CodInfAdicional;
                this._valorInformacaoAdicional.Value = informacaoAdicional.Valor;
                this._descricao.Value = informacaoAdicional.Complemento;

                this.AppendLine(stringBuilder);
            }
        }
    }
}
