/*
 * Translates movement and address values into the short codes the DES records write. Each method
 * keeps no state and returns a default when nothing matches.
 */
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesCuritibaPr.Settings
{
    public class ExtensoesDesCuritibaPr
    {
        /// <summary>
        /// Returns "N" unless ValorIssRetido is above zero. When it is, the result is "S" if
        /// RetOrgaoPublico is exactly "Y" and "R" for any other value.
        /// </summary>
        public string IdentificacaoServicoDesCuritiba(Movimento mov)
        {
            var tipoOperacao = "N";
            if (mov.ValorIssRetido > 0)
            {
                if (mov.RetOrgaoPublico == "Y")
                {
                    tipoOperacao = "S";
                }
                else
                {
                    tipoOperacao = "R";
                }
            }

            return tipoOperacao;
        }
        /// <summary>
        /// Uses the same test as above, but the non-"Y" branch also yields "N", so only "S" or "N"
        /// come back. For example, ValorIssRetido 10 with RetOrgaoPublico "N" gives "N" here and
        /// "R" in the method above.
        /// </summary>
        public string IdentificacaoServicoDesCuritibaEmitidos(Movimento mov)
        {
            var tipoOperacao = "N";
            if (mov.ValorIssRetido > 0)
            {
                if (mov.RetOrgaoPublico == "Y" )
                {
                    tipoOperacao = "S";
                }
                else
                {
                    tipoOperacao = "N";
                }
            }

            return tipoOperacao;
        }
        /// <summary>
        /// Makes an exact, case-sensitive comparison with the same code RegistroTrailler holds in
        /// CodigoIbgeCuritiba. Null or any other value gives "F".
        /// </summary>
        public string LocalPrestacaoDesCuritiba(string localprestacao)
        {
            if (localprestacao == "4106902")
                return "D";

            return "F";
        }

        /// <summary>
        /// Defaults to "1"; only the exact strings "RP" and "67" map to "3" and "6".
        /// </summary>
        public string TipoDocumentoDesCuritiba(string model)
        {
            var tipdoc = "1";

            if (model == "RP")
                tipdoc = "3";
            if (model == "67")
                tipdoc = "6";

            return tipdoc;
        }

        /// <summary>
        /// Returns an empty string for null, whitespace-only or one-character input, and for any
        /// prefix not in the table below.
        /// </summary>
        public string TipoEnderecoDesCuritiba(string endereco)
        {
            var tipeno = string.Empty;
            if (string.IsNullOrWhiteSpace(endereco)) return tipeno;

                var end = endereco.NoSimbols().ToUpper();

            if (endereco.Length <= 1) return tipeno;

            // The checks run in order and are not exclusive, so a later match overwrites an
            // earlier one. For example, "Rodovia" matches "RO" twice and ends as "ROD.", never
            // "ROT.". Matching uses the raw input uppercased, so a leading space stops every check
            // from matching.
            if (endereco.Substring(0, 2).ToUpper() == "AV") tipeno = "AV.";
            if (endereco.Substring(0, 2).ToUpper() == "RU") tipeno = "R.";
            if (endereco.Substring(0, 2).ToUpper() == "RO") tipeno = "ROT.";
            if (endereco.Substring(0, 2).ToUpper() == "AL") tipeno = "AL.";
            if (endereco.Substring(0, 2).ToUpper() == "TR") tipeno = "TV.";
            if (endereco.Substring(0, 2).ToUpper() == "ES") tipeno = "EST.";
            if (endereco.Substring(0, 2).ToUpper() == "RO") tipeno = "ROD.";
            if (endereco.Substring(0, 2).ToUpper() == "VA") tipeno = "VAR.";
            if (endereco.Substring(0, 2).ToUpper() == "PR") tipeno = "PC.";
            if (endereco.Substring(0, 2).ToUpper() == "LA") tipeno = "LG.";
            if (endereco.Substring(0, 2).ToUpper() == "JA") tipeno = "JAR.";
            if (endereco.Substring(0, 2).ToUpper() == "PA") tipeno = "PQ.";
            if (endereco.Substring(0, 2).ToUpper() == "RI") tipeno = "RIO.";
            if (endereco.Substring(0, 2).ToUpper() == "TE") tipeno = "TER.";
            if (endereco.Substring(0, 2).ToUpper() == "AT") tipeno = "AT.";
            if (endereco.Substring(0, 2).ToUpper() == "BE") tipeno = "BC.";
            if (endereco.Substring(0, 2).ToUpper() == "CO") tipeno = "CJTO.";
            if (endereco.Substring(0, 2).ToUpper() == "GA") tipeno = "GL.";
            if (endereco.Substring(0, 2).ToUpper() == "GR") tipeno = "GR.";
            if (endereco.Substring(0, 2).ToUpper() == "LO") tipeno = "LT.";
            // The three-letter checks are guarded by Length > 2 because Substring(0, 3) throws on
            // a two-character string. For example, "Vila" gives "VILA." and "Viela" gives "VEL.".
            if (endereco.Length > 2 && endereco.Substring(0, 3).ToUpper() == "VIL") tipeno = "VILA.";
            if (endereco.Substring(0, 2).ToUpper() == "SA") tipeno = "SL.";
            if (endereco.Substring(0, 2).ToUpper() == "SI") tipeno = "SIT.";
            if (endereco.Length > 2 && endereco.Substring(0, 3).ToUpper() == "VIE") tipeno = "VEL.";
            if (endereco.Length > 2 && endereco.Substring(0, 3).ToUpper() == "VIA") tipeno = "VIAD.";
            if (endereco.Substring(0, 2).ToUpper() == "SE") tipeno = "SER.";

            return tipeno;
        }
    }
}
