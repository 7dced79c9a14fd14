using System;
using System.Collections.Generic;
using System.Linq;

namespace Obberel.DI
{
    /// <summary>Campos de um registro ou de uma consulta, acessíveis pelo nome.</summary>
    public class TableAdapterFieldCollection : List<TableAdapterField>
    {
        public TableAdapterFieldCollection()
        {
            AllFields = true;
        }

        public TableAdapterFieldCollection(IEnumerable<TableAdapterField> fields)
            : base(fields)
        {
            AllFields = true;
        }

        /// <summary>Sem campos listados, a consulta traz todas as colunas.</summary>
        public bool AllFields { get; set; }

        /// <summary>O campo de nome dado (sem diferença de maiúsculas), senão o que tem esse alias na consulta, ou null.</summary>
        public TableAdapterField this[string name]
        {
            get { return this.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)) ?? this.FirstOrDefault(c => string.Equals(c.Alias, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public bool Exists(string name) => this[name] != null;

        /// <summary>Inclui o campo com o alias da tabela (usarAlias) e o nome da coluna no resultado (nomeCampo).</summary>
        public void Add(TableAdapterField field, string usarAlias, string nomeCampo)
        {
            field.TableAlias = usarAlias;
            field.Alias = nomeCampo;
            Add(field);
        }

        /// <summary>Inclui o campo com o alias da tabela, com o nome da coluna no resultado.</summary>
        public void Add(TableAdapterField field, string tableAlias)
        {
            field.TableAlias = tableAlias;
            Add(field);
        }
    }
}
