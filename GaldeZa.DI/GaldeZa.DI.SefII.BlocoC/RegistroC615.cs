/*
 * Declares the C615 record with five ISS item fields and registers them with the base. Both Append
 * overloads have empty bodies, so calling either one writes no line.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoC
{

    /// <summary>
    ///        Itens dos Documentos Fiscais com Impressora de Documento Fiscal (ISS) 
    /// </summary>
    public class RegistroC615 : Registro, IRegistroMovimentoFilho
    {
        #region Campos

        private readonly Numerico _vlBcIssI = new Numerico("VL_BC_ISS_I", 1);
        private readonly Numerico _aliqIss = new Numerico("ALIQ_ISS", 1);
        private readonly Numerico _vlIssI = new Numerico("VL_ISS_I", 1);
        private readonly Numerico _vlIsnIssI = new Numerico("VL_ISN_ISS_I", 1);
        private readonly Numerico _vlNtIssI = new Numerico("VL_NT_ISS_I", 1);

        #endregion Campos

        public RegistroC615() : base("C615")
        {
            this.AddField();
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
        }

        /// <summary>
        /// The fields are added in a different sequence from their declarations: aliquot, base,
        /// exempt, tax, then non-taxed.
        /// </summary>
        private void AddField()
        {
            this.AddField(this._aliqIss);
            this.AddField(this._vlBcIssI);
            this.AddField(this._vlIsnIssI);
            this.AddField(this._vlIssI);
            this.AddField(this._vlNtIssI);
        }
    }

}
