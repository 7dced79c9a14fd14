/*
 * Writes at most one E230 line per call, describing the process linked to an adjustment movement
 * that arrives as the first parent key. An adjustment without a process number writes nothing.
 * Otherwise the document number, process number, origin, process complement and general complement
 * are copied straight from the adjustment.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    using GaldeZa.DI.ApuracaoAjustes;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroE230 : Registro
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha _numeroDocumento = new Alpha("NUM_DA", 255);
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 15);
        private readonly Alpha _indicadorOrigem = new Alpha("IND_PROC", 1);
        private readonly Alpha _descricao = new Alpha("PROC", 255);
        private readonly Alpha _descricaoComplementar = new Alpha("TXT_COMPL", 255);

        public RegistroE230(IFiscalStore fiscalStore)
            : base("E230")
        {
            this._fiscalStore = fiscalStore;
            this.AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            this.AddField<Alpha>(this._numeroDocumento);
            this.AddField<Alpha>(this._numeroProcesso);
            this.AddField<Alpha>(this._indicadorOrigem);
            this.AddField<Alpha>(this._descricao);
            this.AddField<Alpha>(this._descricaoComplementar);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first key is read as an AjusteApuracaoMovimento, the type RegistroE220 hands to
            // AppendFilhos. A null key, or a key of another type, leaves ajusteApuracaoMov null.
            var ajusteApuracaoMov = chaveRegistroSuperior[0] as AjusteApuracaoMovimento;

            // An adjustment whose ProcessoNumero is null or "" emits no line.
            if (string.IsNullOrEmpty(ajusteApuracaoMov.ProcessoNumero))
                return;

            this._numeroDocumento.Value = ajusteApuracaoMov.NumeroDocumento;
            this._numeroProcesso.Value = ajusteApuracaoMov.ProcessoNumero;
            this._indicadorOrigem.Value = ajusteApuracaoMov.OrigemProcessoFiscalId;
            this._descricao.Value = ajusteApuracaoMov.ProcessoComplemento;
            this._descricaoComplementar.Value = ajusteApuracaoMov.Complemento;

            this.AppendLine(stringBuilder);
        }
    }
}
