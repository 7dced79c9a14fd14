/*
 * Builds a single C605 line that sums the ISS value of a list of movements. The public overload
 * stores the list and then runs the override. The override zeroes VL_ISS, adds each movement's
 * ValorIss to it and appends the line. The other six ISS fields are registered but are not
 * assigned here.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.BlocoC
{
    /// <summary>
    /// Informações Complementares das Reduções Z (ISS) 
    /// </summary>
    public class RegistroC605 : Registro, IRegistroMovimentoFilho
    {
        /// <summary>
        /// Set only by the list overload. The override reads it, so calling the override directly
        /// before any list was given makes the foreach throw on null.
        /// </summary>
        private List<Movimento> _movimentos;

        #region Campos

        private readonly Numerico _vlCancIss = new Numerico("VL_CANC_ISS", 1);
        private readonly Numerico _vlDescIss = new Numerico("VL_DESC_ISS", 1);
        private readonly Numerico _vlAcmoIss = new Numerico("VL_ACMO_ISS", 1);
        private readonly Numerico _vlBcIss = new Numerico("VL_BC_ISS", 1);
        private readonly Numerico _vlIss = new Numerico("VL_ISS", 1);
        private readonly Numerico _vlIsnIss = new Numerico("VL_ISN_ISS", 1);
        private readonly Numerico _vlNtIss = new Numerico("VL_NT_ISS", 1);

        #endregion Campos

        public RegistroC605() : base("C605")
        {
            this.AddField();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            this.Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Reset before summing, so a second call doesn't add onto the previous total. For
            // example, movements of 10.50 and 4.25 give 14.75 on each call, and an empty list
            // gives 0.
            this._vlIss.Value = decimal.Zero;
            foreach (var movimento in _movimentos)
                this.SetMovimento(movimento);
            this.AppendLine(stringBuilder);
        }

        private void SetMovimento(Movimento movimento)
        {
            // The cast relies on the reset above having stored a decimal in Value.
            this._vlIss.Value = (decimal)this._vlIss.Value + movimento.ValorIss;
        }

        private void AddField()
        {
            this.AddField(this._vlCancIss);
            this.AddField(this._vlDescIss);
            this.AddField(this._vlAcmoIss);
            this.AddField(this._vlBcIss);
            this.AddField(this._vlIss);
            this.AddField(this._vlIsnIss);
            this.AddField(this._vlNtIss);
        }
    }
}
