/*
 * Describes one condition of a query on a single field: the field name, table alias, DbType,
 * comparison operator, a relationship (And by default), and one or two operand values or, in their
 * place, other QueryParam columns. The constructors chain back to the parameterless one, which
 * sets Equal and And. Later steps in the chain then overwrite the name, type, values and operator.
 */
using System.Data;

namespace Obberel.DI
{
    /// <summary>Condição de uma consulta (where, on de join, order by) sobre um campo.</summary>
    public class QueryParam
    {
        public QueryParam()
        {
            Condition = eCondition.ecEqual;
            Relationship = eRelationship.erAnd;
        }

        /// <summary>
        /// Takes the field's name, table alias, type and current value, so a condition built from a
        /// field without a value argument compares against whatever the field holds at that moment.
        /// </summary>
        public QueryParam(TableAdapterField field)
            : this()
        {
            FieldName = field.Name;
            AliasTableName = field.TableAlias;
            DbType = field.DbType;
            Value1 = field.Value;
        }

        public QueryParam(TableAdapterField field, object value)
            : this(field)
        {
            Value1 = value;
        }

        /// <summary>
        /// Two values always mean Between. The chain runs through (field, condition, value1), then
        /// (field, value1), then (field), then the parameterless constructor, and finally sets
        /// Value2.
        /// </summary>
        public QueryParam(TableAdapterField field, object value1, object value2)
            : this(field, eCondition.ecBetween, value1, value2)
        { }

        public QueryParam(TableAdapterField field, eCondition condition)
            : this(field)
        {
            Condition = condition;
        }

        public QueryParam(TableAdapterField field, eCondition condition, object value)
            : this(field, value)
        {
            Condition = condition;
        }

        public QueryParam(TableAdapterField field, eCondition condition, object value1, object value2)
            : this(field, condition, value1)
        {
            Value2 = value2;
        }

        /// <summary>
        /// Built without a TableAdapterField, so AliasTableName stays null.
        /// </summary>
        public QueryParam(string fieldName, DbType dbType, object value, eCondition condition = eCondition.ecEqual)
            : this()
        {
            FieldName = fieldName;
            DbType = dbType;
            Value1 = value;
            Condition = condition;
        }

        /// <summary>
        /// Skips the parameterless constructor because every property is copied. Value1Column and
        /// Value2Column are assigned by reference, so the copy shares those QueryParam instances
        /// with the original.
        /// </summary>
        public QueryParam(QueryParam other)
        {
            FieldName = other.FieldName;
            AliasTableName = other.AliasTableName;
            DbType = other.DbType;
            Condition = other.Condition;
            Relationship = other.Relationship;
            Value1 = other.Value1;
            Value2 = other.Value2;
            Value1Column = other.Value1Column;
            Value2Column = other.Value2Column;
        }

        public string FieldName { get; set; }
        public string AliasTableName { get; set; }
        public DbType DbType { get; set; }
        public eCondition Condition { get; set; }
        public eRelationship Relationship { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }

        /// <summary>Coluna comparada no lugar do valor (on de join).</summary>
        public QueryParam Value1Column { get; set; }
        public QueryParam Value2Column { get; set; }
    }
}
