/*
 * Writes E116 lines for the obligations in the store's ResumoApuracaoIcmsDetalhe, one for each
 * entry whose ValorRecolher is above zero. AddFields registers the nine fields in a fixed order,
 * and they are reused for every line, so Append fills all of them before each AppendLine. The
 * overload that takes movements only forwards to Append, so both entry points produce the same
 * lines.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    using System.Collections.Generic;
    using System.Linq;

    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroE116 : Registro, IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Alpha _codigoObrigacao = new Alpha("COD_OR", 3);
        private readonly Numerico _valorObrigacao = new Numerico("VL_OR", 18, false, false, 2);
        private readonly NumericoData _dataVencimento = new NumericoData("DT_VCTO", true);
        private readonly Alpha _codigoReceita = new Alpha("COD_REC", 255);
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 15);
        private readonly Alpha _indicadorOrigem = new Alpha("IND_PROC", 1); 
        private readonly Alpha _descricaoProcesso = new Alpha("PROC", 255); 
        private readonly Alpha _descricaoComplementar = new Alpha("TXT_COMPL", 255);
        private readonly NumericoPeriodo _mesReferencia = new NumericoPeriodo("MES_REF", true);

        public RegistroE116(IFiscalStore fiscalStore)
            : base("E116")
        {
            this._fiscalStore = fiscalStore;
            this.AddFields();
        }

        private void AddFields()
        {
            this.AddField<Alpha>(this._codigoObrigacao);
            this.AddField<Numerico>(this._valorObrigacao);
            this.AddField<NumericoData>(this._dataVencimento);
            this.AddField<Alpha>(this._codigoReceita);
            this.AddField<Alpha>(this._numeroProcesso);
            this.AddField<Alpha>(this._indicadorOrigem);
            this.AddField<Alpha>(this._descricaoProcesso);
            this.AddField<Alpha>(this._descricaoComplementar);
            this.AddField<NumericoPeriodo>(this._mesReferencia);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Entries with a ValorRecolher of zero or less are skipped. For example, amounts
            // 120.50, 0 and -3 give a single line with 120.50.
            foreach (var obrigacao in this._fiscalStore.ResumoApuracaoIcmsDetalhe.Where(c => c.ValorRecolher > 0))
            {
                this._codigoObrigacao.Value = obrigacao.CodigoObrigacao;
                this._valorObrigacao.Value = obrigacao.ValorRecolher;
                this._dataVencimento.Value = obrigacao.DataVencimentoObrigacao;
                this._codigoReceita.Value = obrigacao.CodigoReceita;
                // The three process fields always receive null here, because the store entry
                // supplies no process data for them.
                this._numeroProcesso.Value = null;
                this._indicadorOrigem.Value = null;
                this._descricaoProcesso.Value = null;
                this._descricaoComplementar.Value = obrigacao.Complemento;
                // MES_REF takes the period start date from the store, so it is the same on every
                // line.
                this._mesReferencia.Value = this._fiscalStore.DataInicio;

                this.AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// Both the movement list and the parent keys are dropped. The call reaches the override
        /// with an empty key array, and the lines depend only on the store.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            this.Append(stringBuilder);
        }
    }
}
