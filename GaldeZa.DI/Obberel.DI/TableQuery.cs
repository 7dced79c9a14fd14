using System.Collections.Generic;

namespace Obberel.DI
{
    /// <summary>Consulta sobre a tabela de um TableAdapter: campos, condições, joins, ordem.</summary>
    public class TableQuery
    {
        public TableQuery()
        {
            Fields = new TableAdapterFieldCollection();
            Where = new WhereCollection();
            Wheres = new List<WhereCollection> { Where };
            Joins = new List<Join>();
            InternalQuery = new List<TableQuery>();
            OrderBy = new List<OrderBy>();
            Top = -1;
        }

        /// <param name="addFields">lista no resultado todas as colunas do registro</param>
        /// <param name="alias">alias da tabela, dado também às colunas do registro (as condições criadas depois o levam)</param>
        public TableQuery(TableAdapter tableAdapter, bool addFields = true, string alias = null)
            : this()
        {
            TableName = tableAdapter.TableName;
            DbName = tableAdapter.DBName;
            Alias = alias;
            SchemaTable = tableAdapter.SchemaTable;
            tableAdapter.Collumns.ForEach(c => c.TableAlias = alias);
            if (addFields)
                Fields.AddRange(tableAdapter.Collumns);
        }

        /// <summary>Cópia da consulta (tabela, condições, joins) para contar as linhas: a lista de campos é nova, a ordem fica vazia.</summary>
        public TableQuery(TableQuery query)
        {
            TableName = query.TableName; DbName = query.DbName; Alias = query.Alias; SchemaTable = query.SchemaTable;
            Distinct = query.Distinct; Top = query.Top; Union = query.Union;
            Fields = new TableAdapterFieldCollection(); Fields.AddRange(query.Fields);
            Where = query.Where; Wheres = query.Wheres; Joins = query.Joins; InternalQuery = query.InternalQuery; OrderBy = new List<OrderBy>();
        }

        public string TableName { get; set; }
        public string DbName { get; set; }
        public string Alias { get; set; }
        public bool SchemaTable { get; set; }
        public bool Distinct { get; set; }

        /// <summary>Quantas linhas trazer; negativo, todas.</summary>
        public int Top { get; set; }

        public TableAdapterFieldCollection Fields { get; set; }
        public WhereCollection Where { get; set; }
        public List<WhereCollection> Wheres { get; set; }
        public List<Join> Joins { get; set; }
        public List<TableQuery> InternalQuery { get; set; }
        /// <summary>Como a consulta se une às anteriores da lista de consultas internas: os geradores só escrevem UNION ALL.</summary>
        public eUnionType Union { get; set; } = eUnionType.UnionAll;
        public List<OrderBy> OrderBy { get; set; }
    }

    public class Join
    {
        public Join(TableQuery tableQuery, WhereCollection on, eJoinRelationShip relationShip = eJoinRelationShip.ejrInnerJoin)
        {
            TableQuery = tableQuery;
            On = on;
            RelationShip = on != null && on.RelationShip != eJoinRelationShip.ejrNone ? on.RelationShip : relationShip;
        }

        public TableQuery TableQuery { get; set; }
        public WhereCollection On { get; set; }
        public eJoinRelationShip RelationShip { get; set; }
    }

    public class OrderBy
    {
        public OrderBy(QueryParam field, eOrder order = eOrder.eoASC)
        {
            Field = field;
            Order = order;
        }

        public QueryParam Field { get; set; }
        public eOrder Order { get; set; }
    }
}
