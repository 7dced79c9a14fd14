/*
 * Declares the D150 parent record for air freight. It holds origin and destination municipality
 * codes, aircraft identification, flight number, tariff type and several tax amounts, plus a child
 * record list that callers assign. It only sets the record code through the base constructor.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD150 : Registro, IRegistroMovimentoPai
    {
        /// <summary>
        /// Municipality codes use NumericoCodigoIdentificacao with size 7, as in D120.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _codigoMunicipioOrig =
            new NumericoCodigoIdentificacao("COD_MUN_ORIG", 7, true);

        private readonly NumericoCodigoIdentificacao _codigoMunicipioDest =
            new NumericoCodigoIdentificacao("COD_MUN_DEST", 7, true);

        private readonly Alpha _indentificacaoAeronave = new Alpha("VEIC_ID", 255, false, false);
        /// <summary>
        /// Flight number is declared with size 1 and zero decimals, like the voyage number in D140.
        /// </summary>
        private readonly Numerico _numeroVoo = new Numerico("VIAGEM", 1, true, false, 0);
        private readonly Alpha _tipoTarefa = new Alpha("IND_TFA", 1, false);
        /// <summary>
        /// The amount fields use the short Numerico form with size 18.
        /// </summary>
        private readonly Numerico _valorPeso = new Numerico("VL_PESO_TX", 18);
        private readonly Numerico _valorTaxaTerrestre = new Numerico("VL_TX_TERR", 18);
        private readonly Numerico _valorTaxaDespacho = new Numerico("VL_TX_RED", 18);
        private readonly Numerico _valorOutras = new Numerico("VL_OUT", 18);
        private readonly Numerico _valorTaxaAdValorem = new Numerico("VL_TX_ADV", 18);

        public RegistroD150() : base("D150")
        {
        }

        /// <summary>
        /// Remains null until a caller assigns it.
        /// </summary>
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
