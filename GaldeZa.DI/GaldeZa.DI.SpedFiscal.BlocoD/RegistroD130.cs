/*
 * Declares the D130 parent record, whose code is passed to the base Registro. It holds field
 * definitions for consignee and dispatcher participants, origin and destination municipalities,
 * vehicle plate, several freight amounts and state, plus a list of child records assigned from
 * outside. The class has no Append method of its own.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD130 : Registro, IRegistroMovimentoPai
    {
        private readonly Alpha _codParticipanteConsig = new Alpha("COD_PART_CONSG", 60, false, true);
        private readonly Alpha _codParticipanteDespachado = new Alpha("COD_PART_RED", 60, false, true);
        private readonly Numerico _indicadorFrete = new Numerico("IND_FRT_RED", 1, true, false, 0);
        /// <summary>
        /// Municipality codes are plain Numerico with zero decimals here, where D120 uses
        /// NumericoCodigoIdentificacao for the same columns.
        /// </summary>
        private readonly Numerico _ibgeOrigem = new Numerico("COD_MUN_ORIG", 7, true, false, 0);
        private readonly Numerico _ibgeDestino = new Numerico("COD_MUN_DEST", 7, true, false, 0);
        private readonly Alpha _placa = new Alpha("VEIC_ID", 7, false, false);
        /// <summary>
        /// The freight amounts use the two-argument constructor and give only name and size.
        /// </summary>
        private readonly Numerico _valorFrete = new Numerico("VL_LIQ_FRT", 18);
        private readonly Numerico _somaValoresSecCat = new Numerico("VL_SEC_CAT", 18);
        private readonly Numerico _valorDespacho = new Numerico("VL_DESP", 18);
        private readonly Numerico _valorPedagio = new Numerico("VL_PEDG", 18);
        private readonly Numerico _valorOutras = new Numerico("VL_OUT", 18);
        private readonly Numerico _valorTotalFrete = new Numerico("VL_FRT", 18);
        private readonly Alpha _uf = new Alpha("UF_ID", 2, true, true);

        public RegistroD130() : base("D130")
        {
        }

        /// <summary>
        /// Stays null until a caller assigns the children; the constructor does not create the
        /// list.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
