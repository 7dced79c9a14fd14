/*
 * Writes C405 lines for an ECF equipment. The parent record passes an EquipamentoEcf as its first
 * key, and Append picks the store's Z reductions whose EquipamentoId matches that equipment's
 * Codigo. For each reduction it copies the values into the six shared field objects and emits one
 * line. It then hands the same reduction to the child records through AppendFilhos.
 */
using GaldeZa.DI.ImpressoraFiscal;
using GaldeZa.DI.Sped;
using System.Linq;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC405 : Registro
    {
        private readonly IFiscalStore _fiscalStore;

        /// <summary>
        /// These field objects are reused across reductions: each loop pass overwrites all six
        /// Values before the line is written.
        /// </summary>
        private readonly Campos.NumericoData _dataMovimento = new Campos.NumericoData("DT_DOC", true);
        private readonly Campos.Numerico _contadorReinicioOperacao = new Campos.Numerico("CRO", 3, true, false, 0);
        private readonly Campos.Numerico _contadorReducaoZ = new Campos.Numerico("CRZ", 6, true, false, 0);
        private readonly Campos.Numerico _numeroCooFinal = new Campos.Numerico("NUM_COO_FIN", 6, true, false, 0);
        private readonly Campos.Numerico _granTotalFim = new Campos.Numerico("GT_FIN", 18, true, false, 2);
        private readonly Campos.Numerico _vendaTotalBruta = new Campos.Numerico("VL_BRT", 18, true, false, 2);

        public RegistroC405(IFiscalStore fiscalStore) : base("C405")
        {
            this._fiscalStore = fiscalStore;
            // Fields are registered once, at construction, in the order AddFields adds them.
            AddFields();
        }

        private void AddFields()
        {
            AddField(this._dataMovimento);
            AddField(this._contadorReinicioOperacao);
            AddField(this._contadorReducaoZ);
            AddField(this._numeroCooFinal);
            AddField(this._granTotalFim);
            AddField(this._vendaTotalBruta);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // With no key, or with a first key of another type, the method writes nothing and
            // visits no children.
            if (!(chaveRegistroSuperior.FirstOrDefault() is EquipamentoEcf equipamento))
                return;

            foreach (var reducao in this._fiscalStore.ReducoesZ.Where(c => c.EquipamentoId == equipamento.Codigo))
            {
                this._dataMovimento.Value = reducao.DataEmissao;
                this._contadorReinicioOperacao.Value = reducao.CooReinicio;
                this._contadorReducaoZ.Value = reducao.ContadorReducao;
                this._numeroCooFinal.Value = reducao.CooFinal;
                this._granTotalFim.Value = reducao.GranTotalFinal;
                this._vendaTotalBruta.Value = reducao.VendaBruta;

                AppendLine(stringBuilder);
                // The children run after this reduction's own line is appended, and they receive
                // the reduction itself as their key.
                AppendFilhos(stringBuilder, reducao);
            }
        }
    }
}
