using System;

namespace Obberel.Framework.DB
{
    /// <summary>Tabela ou view de que a classe é lida.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Schema { get; set; }
        public bool DenyInsert { get; set; }
    }

    /// <summary>Coluna de que a propriedade é lida.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class FieldAttribute : Attribute
    {
        public FieldAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public bool PrimaryKey { get; set; }
        public bool Mutable { get; set; }
    }
}
