/*
 * Declares the D530 record by passing its code to the base constructor, and holds its typed field
 * definitions. Through IRegistroMovimentoPai it exposes a settable list of child records.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD530 : Registro, IRegistroMovimentoPai
    {
        private readonly Alpha _tipoServico = new Alpha("IND_SERV", 1, false);
        private readonly NumericoData _dataInicioServico = new NumericoData("DT_INI_SERV", true);
        private readonly NumericoData _dataFimServico = new NumericoData("DT_FIM_SERV", true);
        private readonly NumericoPeriodo _periodoFiscal = new NumericoPeriodo("PER_FISCAL", true);
        private readonly Alpha _codigoArea = new Alpha("COD_AREA", 255, false);
        private readonly Numerico _terminal = new Numerico("TERMINAL", 1, true, false, 0);

        public RegistroD530() : base("D530")
        {
        }

        /// <summary>
        /// Stays null until a caller assigns it, because the constructor does not populate it.
        /// </summary>
        public System.Collections.Generic.IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
