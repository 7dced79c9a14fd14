/*
 * Declares the D140 parent record for waterway freight. It defines fields for consignee, origin
 * and destination municipality, vessel type and identification, navigation type, voyage number and
 * a set of freight amounts, and exposes a list of child records set by callers. It takes no
 * constructor dependencies and has no Append.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD140 : Registro, IRegistroMovimentoPai
    {
        private readonly Alpha _codParticipanteConsig = new Alpha("COD_PART_CONSG", 60, false, true);
        private readonly Numerico _ibgeOrigem = new Numerico("COD_MUN_ORIG", 7, true, false, 0);
        private readonly Numerico _ibgeDestino = new Numerico("COD_MUN_DEST", 7, true, false, 0);
        private readonly Alpha _tipoVeiculo = new Alpha("IND_VEIC", 1, false);
        /// <summary>
        /// Vessel identification is allowed up to 255 characters, far more than the 7-character
        /// road vehicle plate in D130.
        /// </summary>
        private readonly Alpha _identificacaoEmbarcacao = new Alpha("VEIC_ID", 255, false);
        private readonly Alpha _tipoNavegacao = new Alpha("IND_NAV", 1, false);
        /// <summary>
        /// Voyage number is declared with size 1 and zero decimals.
        /// </summary>
        private readonly Numerico _numViagem = new Numerico("VIAGEM", 1, true, false, 0);
        /// <summary>
        /// The six amounts share the short Numerico form with size 18.
        /// </summary>
        private readonly Numerico _valorLiqFrete = new Numerico("VL_FRT_LIQ", 18);
        private readonly Numerico _valorPortuarias = new Numerico("VL_DESP_PORT", 18);
        private readonly Numerico _valorCargaDescarga = new Numerico("VL_DESP_CAR_DESC", 18);
        private readonly Numerico _valorOutras = new Numerico("VL_OUT", 18);
        private readonly Numerico _valorBrutoFrete = new Numerico("VL_FRT_BRT", 18);
        private readonly Numerico _valorAdicionalFrete = new Numerico("VL_FRT_MM", 18);

        public RegistroD140() : base("D140")
        {
        }

        /// <summary>
        /// Null until assigned; the constructor leaves the child list unset.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
