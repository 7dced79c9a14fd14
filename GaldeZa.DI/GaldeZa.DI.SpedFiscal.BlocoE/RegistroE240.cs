/*
 * Writes at most one E240 line per call, tying an adjustment movement from the first parent key to
 * the fiscal document it refers to. The document is found in the store's Movimentos by matching
 * both DocEntry and ObjType. The participant, model, series, sub-series, number and access key
 * come from that movement. The date, item and adjusted value come from the adjustment itself.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    using System.Linq;

    using GaldeZa.DI.ApuracaoAjustes;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroE240 : Registro
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Alpha _subSerie = new Alpha("SUB", 3);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true, false, 0);
        private readonly NumericoData _dataEmissao = new NumericoData("DT_DOC", true);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _valorAjusteItem = new Numerico("VL_AJ_ITEM", 18, false, false, 2);
        private readonly Alpha _chaveDocumento = new Alpha("CHV_DOC", 44);

        public RegistroE240(IFiscalStore fiscalStore)
            : base("E240")
        {
            this._fiscalStore = fiscalStore;
            this.AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            this.AddField<Alpha>(this._codigoParticipante);
            this.AddField<Alpha>(this._codigoModelo);
            this.AddField<Alpha>(this._serie);
            this.AddField<Alpha>(this._subSerie);
            this.AddField<Numerico>(this._numeroDocumento);
            this.AddField<NumericoData>(this._dataEmissao);
            this.AddField<Alpha>(this._codigoItem);
            this.AddField<Numerico>(this._valorAjusteItem);
            this.AddField<Alpha>(this._chaveDocumento);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Same key rule as RegistroE230: the first key is read as an AjusteApuracaoMovimento.
            var ajusteApuracaoMov = chaveRegistroSuperior[0] as AjusteApuracaoMovimento;

            // A DocEntry of zero means there is no linked document, so nothing is written.
            if (ajusteApuracaoMov.DocEntry == 0)
                return;

            // DocEntry alone does not pick the movement, so ObjType must match as well. If several
            // movements match, the first one is used.
            var movimento = this._fiscalStore.Movimentos
                .FirstOrDefault(c => c.DocEntry == ajusteApuracaoMov.DocEntry && c.ObjType == ajusteApuracaoMov.ObjType);

            // An adjustment that points to a document not in the store writes no line, rather than
            // a line with empty document fields.
            if (movimento == null)
                return;

            this._codigoParticipante.Value = movimento.Participante.Codigo;
            this._codigoModelo.Value = movimento.Model;
            this._serie.Value = movimento.SeriesStr;
            this._subSerie.Value = movimento.SubStr;
            this._numeroDocumento.Value = movimento.Serial;
            // DT_DOC takes the adjustment's date, not the movement's.
            this._dataEmissao.Value = ajusteApuracaoMov.DataDocumento;
            this._codigoItem.Value = ajusteApuracaoMov.Item;
            this._valorAjusteItem.Value = ajusteApuracaoMov.Valor;
            this._chaveDocumento.Value = movimento.ChaveNfe;

            this.AppendLine(stringBuilder);
        }
    }
}
