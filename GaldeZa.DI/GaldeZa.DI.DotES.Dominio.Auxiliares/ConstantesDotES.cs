/*
 * Holds the fixed display texts, an enumeration of detail types and a lookup of municipality codes
 * to names, shared by the DOT-ES domain classes. ApresentacaoDotEs reads the five submission-type
 * texts from here to build its lookup. The class keeps no state beyond its static members, which
 * are set once when the type is first used.
 */
using System;
using System.Collections.Generic;

namespace GaldeZa.DI.DotES.Dominio.Auxiliares
{
    public static class ConstantesDotES
    {
        /// <summary>
        /// These first eleven are const, so they can be used as switch case labels and attribute
        /// arguments. The static string fields further down cannot be used that way, because they
        /// are read at run time and can be reassigned by any caller.
        /// </summary>
        public const string INFORMACOES = "Informações";
        public const string QUADRO_A = "Quadro A";
        public const string QUADRO_BCD = "Quadro B, C e D";
        public const string ENERGIA_ELETRICA = "Energia Elétrica";
        public const string TRANSPORTE = "Transporte";
        public const string COMUNICACAO = "Comunicação";
        public const string EXTRACAO_PETROLEO = "Extração de Petróleo";
        public const string AGUA_CANALIZADA = "Água Canalizada";
        public const string PESSOAS_FISICAS = "Pessoas Físicas";
        public const string PRODUCAO_RURAL_PROPRIA = "Produção Rural Própria";
        public const string OUTRAS_ATIVIDADES = "Outras Atividades";
        public static string ES = "ES";
        /// <summary>
        /// Numbering starts at 1 and each later member counts up by one: Transporte is 2,
        /// Comunicacao 3, ProducaoRuralPropria 4, Agua 5, ExtracaoPetroleo 6, PessoaFisica 7 and
        /// Outros 8. No member has the value 0, so default(TiposDetalhamento) and an unset int cast
        /// to this enum match no named member. Reordering or inserting members changes every number
        /// after the change.
        /// </summary>
        public enum TiposDetalhamento { EnergiaEletrica = 1, Transporte, Comunicacao, ProducaoRuralPropria, Agua, ExtracaoPetroleo, PessoaFisica, Outros };
        public static string DADOS_DECLARACAO_DOT = "Dados Declaração DOT";
        public static string DECLARACAO_DOT = "Declaração DOT";
        public static string DETALHAMENTO = "Detalhamento";

        /// <summary>
        /// These five texts are the values in ApresentacaoDotEs.ValoresApresentacao. That
        /// dictionary stores the string references it reads when it is initialised, so reassigning
        /// one of these fields later does not change the dictionary.
        /// </summary>
        public static string NORMAL_DENTRO_PRAZO = "Normal, no prazo regulamentar";
        public static string NORMAL_FORA_PRAZO = "Normal, fora do prazo regulamentar";
        public static string POR_RETIFICACAO = "Por retificação";
        public static string PEDIDO_BAIXA_INSCRICAO = "Por pedido de baixa de inscrição";
        public static string POR_TRANSFERENCIA_MUNICIPIO = "Por transferência de município";

        #region Cidades
        /// <summary>
        /// Maps integer codes to municipality names, and the codes are unique because Dictionary
        /// rejects duplicate keys when it is initialised. Reading with the indexer throws
        /// KeyNotFoundException for a code that is not listed, so use TryGetValue where the code
        /// comes from input. The field is readonly, but only the reference is fixed: callers can
        /// still add or remove entries.
        /// </summary>
        public static readonly Dictionary<int, String> Cidades = new Dictionary<int, string>
        {
            { 50401, "Afonso Cláudio" },
            { 50701, "Alegre" },
            { 50402, "Alfredo Chaves" },
            { 50211, "Alto Rio Novo" },
            { 50801, "Anchieta" },
            { 50702, "Apiacá" },
            { 50301, "Aracruz" },
            { 50703, "Atílio Vivácqua" },
            { 50201, "Baixo Guandu" },
            { 50202, "Barra de São Francisco" },
            { 50203, "Boa Esperança" },
            { 50704, "Bom Jesus do Norte" },
            { 50310, "Brejetuba" },
            { 50705, "Cachoeiro de Itapemirim" },
            { 50501, "Cariacica" },
            { 50601, "Castelo" },
            { 50204, "Colatina" },
            { 50302, "Conceição da Barra" },
            { 50602, "Conceição do Castelo" },
            { 50706, "Divino São Lourenço" },
            { 50403, "Domingos Martins" },
            { 50707, "Dores do Rio Preto" },
            { 50101, "Ecoporanga" },
            { 50303, "Fundão" },
            { 50216, "Governador Lindenberg" },
            { 50802, "Guarapari" },
            { 50708, "Guaçuí" },
            { 50605, "Ibatiba" },
            { 50404, "Ibiraçu" },
            { 50714, "Ibitirama" },
            { 50803, "Iconha" },
            { 50607, "Irupi" },
            { 50405, "Itaguaçu" },
            { 50804, "Itapemirim" },
            { 50406, "Itarana" },
            { 50603, "Iúna" },
            { 50308, "Jaguaré" },
            { 50709, "Jerônimo Monteiro" },
            { 50410, "João Neiva" },
            { 50409, "Laranja da Terra" },
            { 50304, "Linhares" },
            { 50205, "Mantenópolis" },
            { 50715, "Marataizes" },
            { 50412, "Marechal Floriano" },
            { 50209, "Marilândia" },
            { 50710, "Mimoso do Sul" },
            { 50102, "Montanha" },
            { 50103, "Mucurici" },
            { 50604, "Muniz Freire" },
            { 50711, "Muqui" },
            { 50206, "Nova Venécia" },
            { 50207, "Pancas" },
            { 50309, "Pedro Canário" },
            { 50305, "Pinheiros" },
            { 50805, "Piúma" },
            { 50104, "Ponto Belo" },
            { 50806, "Presidente Kennedy" },
            { 50307, "Rio Bananal" },
            { 50807, "Rio Novo do Sul" },
            { 50407, "Santa Leopoldina" },
            { 50411, "Santa Maria de Jetibá" },
            { 50408, "Santa Teresa" },
            { 50502, "Serra" },
            { 50311, "Sooretama" },
            { 50213, "São Domingos do Norte" },
            { 50208, "São Gabriel da Palha" },
            { 50712, "São José do Calçado" },
            { 50306, "São Mateus" },
            { 50413, "São Roque do Canaã" },
            { 50713, "Vargem Alta" },
            { 50606, "Venda Nova do Imigrante" },
            { 50503, "Viana" },
            { 50214, "Vila Pavão" },
            { 50215, "Vila Valério" },
            { 50504, "Vila Velha" },
            { 50505, "Vitória" },
            { 50210, "Água Doce do Norte" },
            { 50212, "Águia Branca" }
        };
        #endregion
    }
}
