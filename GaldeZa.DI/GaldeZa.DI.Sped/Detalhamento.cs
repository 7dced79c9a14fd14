namespace GaldeZa.DI.Sped
{
    /// <summary>Um item de um quadro da declaração: o valor do enumerado que o registro escreve e calcula.</summary>
    public class Detalhamento<T>
    {
        public Detalhamento(T tipoValor)
        {
            TipoValor = tipoValor;
        }

        public T TipoValor { get; }
    }

    /// <summary>O quadro de totais da declaração com os seus itens (DIME, quadro 03).</summary>
    public class Totalizacao<T>
    {
        public Totalizacao(T detalhamentos)
        {
            Detalhamentos = detalhamentos;
        }

        public T Detalhamentos { get; }
    }

    /// <summary>O quadro de uma demonstração contábil com os seus itens (DIME, quadro 83).</summary>
    public class Demonstracao<T>
    {
        public Demonstracao(T detalhamentos)
        {
            Detalhamentos = detalhamentos;
        }

        public T Detalhamentos { get; }
    }

    /// <summary>Os itens de um quadro da declaração (DAPI, saídas total geral, linha 065).</summary>
    public class Tipo<T>
    {
        public Tipo(Detalhamento<T>[] detalhamentos)
        {
            Detalhamentos = detalhamentos;
        }

        public Detalhamento<T>[] Detalhamentos { get; }
    }

    /// <summary>Uma linha de um quadro da declaração (o tipo da operação) com as suas colunas (DAPI, entradas dentro do estado).</summary>
    public class TipoOperacaoDetalhada<TTipo, TDetalhes>
    {
        public TipoOperacaoDetalhada(TTipo tipoOperacao, TDetalhes detalhamentos)
        {
            TipoOperacao = tipoOperacao;
            Detalhamentos = detalhamentos;
        }

        public TTipo TipoOperacao { get; }

        public TDetalhes Detalhamentos { get; }
    }

    /// <summary>Uma coluna de uma linha do quadro: o valor fiscal e os CFOPs que a somam.</summary>
    public class TipoValorFiscalDetalhe<TValor, TCfops>
    {
        public TipoValorFiscalDetalhe(TValor tipoValor, TCfops cfops)
        {
            TipoValor = tipoValor;
            Cfops = cfops;
        }

        public TValor TipoValor { get; }

        public TCfops Cfops { get; }
    }
}
