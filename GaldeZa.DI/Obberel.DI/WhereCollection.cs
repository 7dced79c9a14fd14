using System.Collections.Generic;
using System.Linq;

namespace Obberel.DI
{
    /// <summary>Grupo de condições; os grupos de uma consulta se ligam por Relation.</summary>
    public class WhereCollection : List<QueryParam>
    {
        public WhereCollection()
        {
            Relation = eRelationship.erAnd;
        }

        public WhereCollection(params QueryParam[] queryParams)
            : this()
        {
            AddRange(queryParams.Where(p => p != null));
        }

        public eRelationship Relation { get; set; }

        /// <summary>Ligação da tabela do Join que tem este grupo por condição (Left, Inner...); ejrNone deixa a do Join.</summary>
        public eJoinRelationShip RelationShip { get; set; }

        public bool IsEmpty() => Count == 0;
    }
}
