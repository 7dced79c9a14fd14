/*
 * Maps an IBGE municipality code to the code held in a per-state table, using the state
 * abbreviation to pick which static table to scan. Each case searches that state's collection in
 * order for the entry whose key equals the IBGE code and returns the Key of that entry's Value. An
 * abbreviation outside the 27 cases yields an empty string.
 */
using System.Linq;
using GaldeZa.DI.CodigosMunicipiosINGSF302;

namespace GaldeZa.DI.CodigosMunicipiosINGSF302
{
    public class CodigoMunicipioINGSF302
    {
        /// <summary>
        /// UF must be an exact uppercase two-letter abbreviation, because the string switch
        /// compares ordinally: "sp" or " SP" fall through to the default branch and return
        /// string.Empty, and so does a null UF. codigoIbge is also matched with plain string
        /// equality, so it must be written exactly like the table keys, with the same digits and no
        /// padding or mask characters.
        /// </summary>
        public static string ObterCodigoMunicipioPorCodigoIBGE(string UF,string codigoIbge)
        {
            switch ((UF))
            {
                case "AC" :
                    // FirstOrDefault walks the table in order and stops at the first match, so if
                    // a key appeared twice the earlier entry would win.
                    return CodigoMunicipiosAcre.MunicipiosAC.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "AL" :
                    return CodigoMunicipiosAlagoas.MunicipiosAL.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "AP" :
                    return CodigoMunicipiosAmapa.MunicipiosAP.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "AM" :
                    return CodigoMunicipiosAmazonas.MunicipiosAM.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "BA" :
                    return CodigoMunicipiosBahia.MunicipiosBA.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "CE" :
                    return CodigoMunicipiosCeara.MunicipiosCE.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "DF" :
                    return CodigoMunicipiosDF.MunicipiosDF.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "ES" :
                    return CodigoMunicipiosEspiritoSanto.MunicipiosES.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "GO" :
                    return CodigoMunicipiosGoias.MunicipiosGO.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "MA" :
                    return CodigoMunicipiosMaranhao.MunicipiosMA.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "MT" :
                    return CodigoMunicipiosMatoGrosso.MunicipiosMT.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "MS" :
                    return CodigoMunicipiosMatoGrossoDoSul.MunicipiosMS.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "MG" :
                    return CodigoMunicipiosMinasGerais.MunicipiosMG.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "PA" :
                    return CodigoMunicipiosPara.MunicipiosPA.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "PB" :
                    return CodigoMunicipiosParaiba.MunicipiosPB.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "PR" :
                    return CodigoMunicipiosParana.MunicipiosPR.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "PE" :
                    return CodigoMunicipiosPernambuco.MunicipiosPE.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "PI" :
                    return CodigoMunicipiosPiaui.MunicipiosPI.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "RJ" :
                    return CodigoMunicipiosRioDeJaneiro.MunicipiosRJ.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "RN" :
                    return CodigoMunicipiosRioGrandeDoNorte.MunicipiosRN.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "RS" :
                    return CodigoMunicipiosRioGrandeDoSul.MunicipiosRS.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "RO" :
                    return CodigoMunicipiosRondonia.MunicipiosRO.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "RR" :
                    return CodigoMunicipiosRoraima.MunicipiosRR.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "SC" :
                    return CodigoMunicipiosSantaCatarina.MunicipiosSC.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "SP" :
                    return CodigoMunicipiosSaoPaulo.MunicipiosSP.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "SE" :
                    return CodigoMunicipiosSergipe.MunicipiosSE.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                case "TO" :
                    // Tocantins reads a member named MunicipiosDeTocantins, unlike the
                    // Municipios-plus-abbreviation pattern used by every other state, so keep this
                    // name in mind when editing that table.
                    return CodigoMunicipiosTocantins.MunicipiosDeTocantins.FirstOrDefault(c => c.Key == codigoIbge).Value.Key;
                // An unsupported state returns an empty string instead of throwing, so callers
                // must check for string.Empty themselves.
                default :
                    return string.Empty;
            }
        }
    }
}
