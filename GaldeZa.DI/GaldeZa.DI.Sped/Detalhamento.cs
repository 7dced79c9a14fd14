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
}
