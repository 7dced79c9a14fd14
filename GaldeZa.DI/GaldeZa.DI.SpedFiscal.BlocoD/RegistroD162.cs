/*
 * Declares the D162 record's fields: model, series, document number, date, goods value, volume
 * quantity and gross and net weights. The class is typed as a movimento child register, so it fits
 * the same child lists as D110.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;


namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD162 : Registro, IRegistroMovimentoFilho
    {
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true);
        /// <summary>
        /// SER here is an Alpha of length 4, unlike the numeric three-position series used by D100.
        /// </summary>
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC");
        private readonly Numerico _valorMercadoria = new Numerico("VL_MERC", 18, false, false, 2);
        private readonly Numerico _qtdeVolume = new Numerico("QTD_VOL", 1);
        private readonly Numerico _pesoBrutoVolume = new Numerico("PESO_BRT", 18, false, false, 2);
        private readonly Numerico _pesoLiquidoVolume = new Numerico("PESO_LIQ", 18, false, false, 2);



        public RegistroD162() : base("D162")
        {
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            throw new NotImplementedException();
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new NotImplementedException();
        }
    }
}
