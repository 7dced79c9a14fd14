using TaxOne.Tipos;

namespace GaldeZa.DI.DCI
{
    /// <summary>
    /// These are shared codes, fixed labels and CNPJ helpers for the DCI files. The origin codes
    /// "0" to "8" are strings. MateriaPrima and ProdutoAcabado reuse "1" and "4" in a different
    /// domain, so compare them only within that domain.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Item não seja produto de origem estrangeira, exceto os cod 3 a 5 = 0
        /// </summary>
        public const string NacExcetoCod3A5 = "0";

        /// <summary>
        /// Itens de estrangeira Oriundos de Importação direta, exceto os cod 6 = 1
        /// </summary>
        public const string EstrgImportDiretaExetoCod6 = "1";

        /// <summary>
        /// Itens de estrangeira Oriundos do Mercado Interno, exceto os cod 7 = 2
        /// </summary>
        public const string EstrgMercadoInternoExetoCod7 = "2";

        /// <summary>
        /// Itens de Fonte Nacional, com Conteúdo de Importação superior a 40% (quarenta por cento) = 3
        /// </summary>
        public const string NacImportSup40PorCento = "3";

        /// <summary>
        /// Itens de produção nacional em conformidade com processos produtivos básicos = 4
        /// </summary>
        public const string NacProdConformeProcessoBasico = "4";

        /// <summary>
        /// Itens de Fonte Nacional, com Conteúdo de Importação inferior ou igual a 40% (quarenta por cento) = 5
        /// </summary>
        public const string NacImportInf40PorCento = "5";

        /// <summary>
        /// Itens de estrangeira Oriundos de importação direta, sem similar nacional, constantes em lista de Resolução CamEx = 6
        /// </summary>
        public const string EstrgImportDiretaSemNacional = "6";

        /// <summary>
        /// Itens de estrangeira Oriundos do Mercado Interno, constantes em lista de Resolução CamEx. = 7
        /// </summary>
        public const string EstrangeiraAdquiridaMercadoInternoConstanteListaCA = "7";

        /// <summary>
        /// Resolução nº 08/2008 do Comitê de Análise – CA.
        /// Itens de Fonte Nacional, cuja soma dos conteúdos de Importação e de origem não determinada, exceder 70% do conteúdo da mercadoria, sem similar nacional constante em lista aprovada pelo Comitê de Análise – CA = 8
        /// </summary>
        public const string FonteNacionalMercadoriaConteudoImportado70 = "8";

        /// <summary>
        /// Matéria Primas / Insumos
        /// </summary>
        public const string MateriaPrima = "1";

        /// <summary>
        /// Produtos Acabados para Revenda
        /// </summary>
        public const string ProdutoAcabado = "4";

        /// <summary>
        /// SPED Contribuições - Item de Matéria Prima de Insumo no Mercado Interno"
        /// </summary>
        public const int ItemMaterial = 2;

        /// <summary>
        /// This is the same limit of 15 that the record writers use when they cut product and input
        /// codes.
        /// </summary>
        public const int TamanhoMaxCodItem = 15;

        public const int TamanhoCnpj = 14;

        public const char DigitoZero = '0';

        public const string ValorZero = "0";

        public const string DCI = "DCI";

        public const string MultaPorAtraso = "Multa por Atraso";

        public const string TaxaDeUtilizacao = "Taxa de Utilização";

        public const string DCI_PE = "DCI - PE";

        public const string DCI_PIComPPB = "DCI - PI com PPB";

        public const string DCI_PISemPPB = "DCI - PI Sem PPB";

        public const string ImpostoDeImportacao = "Imposto de Importação";

        public const string JurosDeMoraII = "Juros de Mora II";

        public const string MultaDeMoraII = "Multa de mora II";

        public const string ImpostoProdutoIndustrializado = "Imposto sobre Produtos Industrializados";

        public const string JurosDeMoraIPI = "Juros de Mora IPI";

        public const string MultaDeMoraIPI = "Multa de Mora IPI";

        public const string PisPasep = "PIS/PASEP";

        public const string JurosDeMoraPisPasep = "Juros de Mora PIS/PASEP";

        public const string MultaDeMoraPisPasep = "Multa de Mora PIS/PASEP";

        public const string Cofins = "COFINS";

        public const string JurosDeMoraCofins = "Juros de Mora COFINS";

        public const string MultaDeMoraCofins = "Multa de Mora COFINS";

        /// <summary>
        /// Both patterns are unanchored, and every digit group may be shorter or empty. They
        /// therefore match masked text anywhere in a string, including one with missing digits.
        /// </summary>
        public const string regexCPF = @"[0-9]{0,3}\.[0-9]{0,3}\.[0-9]{0,3}\-[0-9]{0,2}";

        public const string regexCNPJ = @"[0-9]{0,2}\.[0-9]{0,3}\.[0-9]{0,3}/[0-9]{0,4}\-[0-9]{0,2}";

        /// <summary>
        /// These are the two-letter state codes used as case labels in GetNomeUF.
        /// </summary>
        public const string AC = "AC";
        public const string AL = "AL";
        public const string AP = "AP";
        public const string AM = "AM";
        public const string BA = "BA";
        public const string CE = "CE";
        public const string DF = "DF";
        public const string ES = "ES";
        public const string GO = "GO";
        public const string MA = "MA";
        public const string MT = "MT";
        public const string Ms = "MS";
        public const string MG = "MG";
        public const string PA = "PA";
        public const string PB = "PB";
        public const string PR = "PR";
        public const string PE = "PE";
        public const string PI = "PI";
        public const string RJ = "RJ";
        public const string RN = "RN";
        public const string RS = "RS";
        public const string RO = "RO";
        public const string RR = "RR";
        public const string SC = "SC";
        public const string SP = "SP";
        public const string SE = "SE";
        public const string TO = "TO";

        /// <summary>
        /// This removes symbols and then spaces, leaving the plain digits that the file layout
        /// expects.
        /// </summary>
        public static string NormalizarCnpjParaArquivo(string cnpj)
        {
            return cnpj.NoSimbols().NoSpaces();
        }

        /// <summary>
        /// The alphanumeric CNPJ is used when it holds a non-zero digit after normalizing.
        /// Otherwise the numeric one is left-padded to 14 with zeros. For example, 1234567000189
        /// becomes "01234567000189". Longer values are not cut.
        /// </summary>
        public static string ObterCnpjParaArquivo(string cnpjAlfa, long cnpjNumerico)
        {
            var normalizado = NormalizarCnpjParaArquivo(cnpjAlfa);

            if (!PossuiCnpj(normalizado))
            {
                return cnpjNumerico.ToString().PadLeft(TamanhoCnpj, DigitoZero);
            }

            return normalizado;
        }

        /// <summary>
        /// This returns false for null, for blank text, and for text that is only zeros once
        /// symbols and spaces are removed, such as "00.000.000/0000-00". The blank check runs
        /// first, so normalizing never receives null.
        /// </summary>
        public static bool PossuiCnpj(string cnpj)
        {
            return !string.IsNullOrWhiteSpace(cnpj) && NormalizarCnpjParaArquivo(cnpj).Trim(DigitoZero) != string.Empty ? true : false;
        }

        /// <summary>
        /// This maps a state code to its name. The match is case-sensitive, so "sp" and null both
        /// fall to "Estrangeiro".
        /// </summary>
        public static string GetNomeUF(string estado)
        {
            switch (estado)
            {
                case AC:
                    return "Acre";
                case AL:
                    return "Alagoas";
                case AP:
                    return "Amapá";
                case AM:
                    return "Amazonas";
                case BA:
                    return "Bahia";
                case CE:
                    return "Ceará";
                case DF:
                    return "Distrito Federal";
                case ES:
                    return "Espirito Santo";
                case GO:
                    return "Goiás";
                case MA:
                    return "Maranhão";
                case MT:
                    return "Mato Grosso";
                case Ms:
                    return "Mato Grosso do Sul";
                case MG:
                    return "Minas Gerais";
                case PA:
                    return "Pará";
                case PB:
                    return "Paraíba";
                case PR:
                    return "Paraná";
                case PE:
                    return "Pernambuco";
                case PI:
                    return "Piauí";
                case RJ:
                    return "Rio de Janeiro";
                case RN:
                    return "Rio Grande do Norte";
                case RS:
                    return "Rio Grande de Sul";
                case RO:
                    return "Rondônia";
                case RR:
                    return "Roraima";
                case SC:
                    return "Santa Catarina";
                case SP:
                    return "São Paulo";
                case SE:
                    return "Sergipe";
                case TO:
                    return "Tocantins";
                default:
                    return "Estrangeiro";
            }          
        }
    }
}
