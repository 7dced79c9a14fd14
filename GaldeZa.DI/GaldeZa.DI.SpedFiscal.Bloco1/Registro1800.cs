/*
 * Declares record 1800 with nine numeric fields: eight amounts 18 wide with 2 decimals, and
 * IND_RAT 8 wide with 6 decimals. The constructor passes only the record code to the base, and
 * Append writes no line, so this record adds nothing to the output.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1800 : Registro
    {
        #region Propriedades

        private readonly Numerico _valorCargaTrib = new Numerico("VL_CARGA", 18, false, false, 2);
        private readonly Numerico _valorCargaNaoTrib = new Numerico("VL_PASS", 18, false, false, 2);
        private readonly Numerico _valorFaturamento = new Numerico("VL_FAT", 18, false, false, 2);
        private readonly Numerico _indiceRateo = new Numerico("IND_RAT", 8, false, false, 6);
        private readonly Numerico _totalCreditoIcms = new Numerico("VL_ICMS_ANT", 18, false, false, 2);
        private readonly Numerico _baseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcmsApurado = new Numerico("VL_ICMS_APUR", 18, false, false, 2);
        private readonly Numerico _baseIcmsApurado = new Numerico("VL_BC_ICMS_APUR", 18, false, false, 2);
        private readonly Numerico _valorDiferenca = new Numerico("VL_DIF", 18, false, false, 2);

        #endregion

        public Registro1800() : base("1800")
        {

        }

        /// <summary>
        /// Receives the parent key array, ignores it and appends nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
