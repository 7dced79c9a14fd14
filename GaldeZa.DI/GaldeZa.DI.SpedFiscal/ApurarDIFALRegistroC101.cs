using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>Valores de Entidade.ApuracaoDIFALRegistroC101 (ApuracaoDIFALRegistroC101Enum) pelos nomes que o C101 usa.</summary>
    public static class ApurarDIFALRegistroC101
    {
        public const int Todas_as_Operacoes = (int)ApuracaoDIFALRegistroC101Enum.TodasOperacoesDevolucao;
        public const int Operacoes_Devolucoes_Com_IE_Substituto_No_Estado = (int)ApuracaoDIFALRegistroC101Enum.SomenteOperacaoPossuemIESubstitutoTributario;
        public const int Operacoes_Sem_Devolucoes = (int)ApuracaoDIFALRegistroC101Enum.NenhumaOperacaoDevolucao;
    }

    /// <summary>Indicador da obrigação do ISS do bloco B (IND_OBR do B460).</summary>
    public enum TipoObrigacaoISSEnum
    {
        Proprio = 0,
        Retido = 1,
        SociedadeUniprofissional = 2
    }
}
