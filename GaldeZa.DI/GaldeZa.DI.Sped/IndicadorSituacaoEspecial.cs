using Obberel.DI;

namespace GaldeZa.DI.Sped
{
    /// <summary>Tabela antiga do indicador de situação especial, que a atualização do banco remove.</summary>
    public class IndicadorSituacaoEspecial : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "IndicadorSituacaoEspecial";
        }

        public IndicadorSituacaoEspecial() : base(Definition.TableName) { }
    }
}
