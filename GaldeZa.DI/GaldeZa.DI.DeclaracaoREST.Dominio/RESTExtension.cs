/*
 * Holds filters and lookups used to build REST data from SAP entry documents. The list filters
 * return new lists, keeping documents by model code, by sequence code or by a municipality other
 * than Goiânia. The service-type rule combines the Simples Nacional flag, the municipality and the
 * withheld ISS amount, and two string helpers cut or zero-pad text to a fixed length.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Sbo.LinhasCabecalhoDocumentosSAP;
using GaldeZa.Infra.FonteDeDadosFiscais.ImpostosRetidos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DeclaracaoREST.Dominio
{
    public static class RESTExtension
    {
        /// <summary>
        /// Model codes kept by SomenteModelos, compared by exact string equality.
        /// </summary>
        public static string[] ModelosServicoDoSap = new string[] { "46" };

        public static int[] CodigoSequenciaExternas = new int[] { -2 };

        public static List<LinhaCabecalhoDocumentoSAP> SomenteModelos(this List<LinhaCabecalhoDocumentoSAP> documentosDeEntradaDoSap)
            => documentosDeEntradaDoSap.Where(c => ModelosServicoDoSap.Contains(c.Model)).ToList();

        public static List<LinhaCabecalhoDocumentoSAP> SomenteComSequenciaExternas(this List<LinhaCabecalhoDocumentoSAP> documentosDeEntradaDoSap)
            => documentosDeEntradaDoSap.Where(x => CodigoSequenciaExternas.Contains(x.SeqCode)).ToList();

        /// <summary>
        /// Retorna a string com apenas os caracteres presentes no indice
        /// </summary>
        public static string SubstringInicioAte(this string valor, int indiceACortar)
        {
            if (valor == null)
            {
                return string.Empty;
            }
            // For example, "abcdef" with 3 gives "abc"; strings of 3 or fewer characters come back
            // unchanged.
            if (valor.Length > indiceACortar)  //Caso Cidade venha com mais Caracteres
            {
                return valor.Substring(0, indiceACortar);
            }
            return valor;
        }

        public static string SubstringInicioAteComZerosAEsquerda(this string valor, int indiceACortar)
        {
            if (valor == null)
            {
                return string.Empty;
            }
            // After NoSimbols, short values are zero-padded on the left and long ones cut: with 7,
            // "123" gives "0000123" and "123456789" gives "1234567".
            if (valor.NoSimbols().Length < indiceACortar) //Preencher o codigo IBGE
            {
                return valor.NoSimbols().PadLeft(indiceACortar, '0').Substring(0, indiceACortar);
            }
            return valor.NoSimbols().Substring(0, indiceACortar);
        }
        /// <summary>
        /// Keeps documents whose municipality does not lowercase to exactly "goiânia", accent
        /// included; a null municipality is kept. This differs from ObterSePrestadorEhDeGoiania,
        /// which runs NoSimbols and compares with an unaccented "goiania".
        /// </summary>
        public static List<LinhaCabecalhoDocumentoSAP> SomentePNsForaDeGoiania(this List<LinhaCabecalhoDocumentoSAP> documentosDeEntradaDoSap)
           => documentosDeEntradaDoSap.Where(c => !(c.Municipio?.ToLower() == "goiânia")).ToList();

        /// <summary>
        /// Returns 5 for Simples Nacional codes "1" or "3". Otherwise it returns 0 for Goiânia, 0
        /// outside Goiânia when ISS withheld is above zero, and 3 outside Goiânia with no ISS
        /// withheld.
        /// </summary>
        public static int ObterTipoServicoDoPrestador(this LinhaCabecalhoDocumentoSAP movimento)
        {
            //CASO DO PN SIMPLES NACIONAL
            if (movimento.SimplesNacional == "1" || movimento.SimplesNacional == "3")
            {
                return 5;
            }
            else
            {
                if (!ObterSePrestadorEhDeGoiania(movimento.Municipio))
                {
                    if (ObterValorISSRF(movimento.LinhasImpostosRetidos) > 0)
                    {
                        return 0;
                    }
                    else
                    {
                        //Não há retenção, nem ações do prestador
                        return 3;
                    }
                }
                else
                {
                    //Tributação normal
                    return 0;
                }
            }
        }

        /// <summary>
        /// Uses only the first line typed "ISS" and gives 0 when there is none; ObterAliquotaISSRF
        /// does the same for the rate.
        /// </summary>
        public static decimal ObterValorISSRF(this List<ImpostoRetido> linhaImpostosRetidos) => linhaImpostosRetidos.FirstOrDefault(c => c.TypeIRF == "ISS")?.TaxSum ?? 0;

        public static decimal ObterAliquotaISSRF(this List<ImpostoRetido> linhaImpostosRetidos) => linhaImpostosRetidos.FirstOrDefault(c => c.TypeIRF == "ISS")?.TaxRate ?? 0;

        /// <summary>
        /// Lowercasing makes "GOIANIA" match as well.
        /// </summary>
        public static bool ObterSePrestadorEhDeGoiania(this string municipio) => municipio.NoSimbols().ToLower().Equals("goiania");
    }
}
