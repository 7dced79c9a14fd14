using Obberel.DI;

namespace GaldeZa.DI.Cat15Text.Cat15
{
    /// <summary>Tabela das configurações da CAT 15; o banco só remove dela as colunas que deixaram de existir.</summary>
    public class Cat15Setting : TableAdapter
    {
        public struct Definition
        {
            /// <summary>
            /// Static, so it can be passed to the base constructor call below.
            /// </summary>
            public static readonly string TableName = "Cat15Setting";
        }

        public Cat15Setting() : base(Definition.TableName) { }
    }
}
