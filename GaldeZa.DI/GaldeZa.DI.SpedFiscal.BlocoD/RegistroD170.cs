/*
 * Declares the D170 parent record for multimodal transport. It holds consignee and dispatcher
 * participant codes, origin and destination municipalities, the OTM identifier, freight nature
 * indicator and freight amounts, then vehicle plate and state. Children are assigned through
 * RegistroFilhos, and the class itself writes nothing.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD170 : Registro, IRegistroMovimentoPai
    {
        private readonly Alpha _codigoParticipanteConsig = new Alpha("COD_PART_CONSG", 60, false, true);
        private readonly Alpha _codigoParticipanteCDespa = new Alpha("COD_PART_RED", 60, false, true);

        private readonly NumericoCodigoIdentificacao _codigoMunicipioOrig =
            new NumericoCodigoIdentificacao("COD_MUN_ORIG", 7, true);

        private readonly NumericoCodigoIdentificacao _codigoMunicipioDest =
            new NumericoCodigoIdentificacao("COD_MUN_DEST", 7, true);

        /// <summary>
        /// OTM is free text of up to 255 characters.
        /// </summary>
        private readonly Alpha _otm = new Alpha("OTM", 255, false, false);
        /// <summary>
        /// Single-digit indicator with zero decimals.
        /// </summary>
        private readonly Numerico _indicadorFrete = new Numerico("IND_NAT_FRT", 1, true, false, 0);
        /// <summary>
        /// Amounts use the short Numerico form with size 18.
        /// </summary>
        private readonly Numerico _valorLiquidoFrete = new Numerico("VL_LIQ_FRT", 18);
        private readonly Numerico _valorGris = new Numerico("VL_GRIS", 18);
        private readonly Numerico _valorTotalPedagio = new Numerico("VL_PDG", 18);
        private readonly Numerico _valorOutras = new Numerico("VL_OUT", 18);
        private readonly Numerico _valorTotalFrete = new Numerico("VL_FRT", 18);
        private readonly Alpha _placa = new Alpha("VEIC_ID", 7, false, false);
        /// <summary>
        /// The state field passes false for both flags, while D120 and D130 pass true for the same
        /// UF_ID column.
        /// </summary>
        private readonly Alpha _uf = new Alpha("UF_ID", 2, false, false);


        public RegistroD170() : base("D170")
        {
        }

        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
