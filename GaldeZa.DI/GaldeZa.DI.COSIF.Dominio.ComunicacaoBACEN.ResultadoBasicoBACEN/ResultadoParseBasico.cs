/*
 * Plain classes for a parsed result: Resultado holds one Arquivo, which nests its Emissor,
 * EstadoAtual, SituacaoAtual and a Respostas with a protocol number. They carry no logic, and
 * nested objects stay null until the code filling them sets them.
 */
using System;

namespace GaldeZa.DI.COSIF.Dominio.ComunicacaoBACEN.ResultadoBasicoBACEN
{
    /// <summary>
    /// Protocolo is an int here, while ComunicacaoBACEN.Resultado keeps its protocol as a string.
    /// </summary>
    public class Arquivo
    {
        public int Protocolo { get; set; }
        public string TipoArquivo { get; set; }
        public string CodigoDocumento { get; set; }
        public int TamanhoArquivo { get; set; }
        public string NomeArquivoOrigem { get; set; }
        public string Hash { get; set; }
        public DateTime DataHoraTransmissao { get; set; }
        public DateTime DataHoraDisponibilizacao { get; set; }
        public string Observacao { get; set; }
        public EstadoAtual EstadoAtual { get; set; }
        public SituacaoAtual SituacaoAtual { get; set; }
        public Emissor Emissor { get; set; }
        public Respostas Respostas { get; set; }
    }

    public class Destinatario
    {
        public int Unidade { get; set; }
        public int Dependencia { get; set; }
        public string Operador { get; set; }
        public string NomeInstituicao { get; set; }
    }

    public class Emissor
    {
        public int Unidade { get; set; }
        public int Dependencia { get; set; }
        public string Operador { get; set; }
        public string NomeInstituicao { get; set; }
    }

    public class EstadoAtual
    {
        public DateTime DataHora { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public int CodigoDescricaoComplementar { get; set; }
        public string DescricaoComplementar { get; set; }
    }

    public class Respostas
    {
        public int Protocolo { get; set; }
    }

    /// <summary>
    /// Shares its name with ComunicacaoBACEN.Resultado; the namespace in scope decides which one a
    /// file uses.
    /// </summary>
    public class Resultado
    {
        public Arquivo Arquivo { get; set; }
    }

    public class SituacaoAtual
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
