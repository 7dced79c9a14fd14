/*
 * Describes one user field with plain settable properties: its target table, name and description,
 * DI field type and subtype, size, valid values, links, default and mandatory flag. GetTableName
 * picks the table name used in error messages.
 */
using System.Collections.Generic;
using SAPbobsCOM;

namespace GaldeZa.DI.SboUserTables
{
    public class UserField
    {
        public string SboTableName { get; set; }
        public string UserTableName { get; set; }
        public string FieldName { get; set; }
        public string FieldDescription { get; set; }
        public BoFieldTypes Type { get; set; }
        public BoFldSubTypes SubType { get; set; }
        public int EditSize { get; set; }
        public Dictionary<string, string> ValidValues { get; set; }
        public string LinkedTo { get; set; }
        public string LinkedToUdo { get; set; }
        public string DefaultValue { get; set; }
        public BoYesNoEnum Mandatory { get; set; }

        /// <summary>
        ///     Nome da tabela que será mostrada na mensagem de erro
        /// </summary>
        public string GetTableName()
        {
            // SboTableName wins when it is non-null; otherwise UserTableName is formatted, which
            // turns a null into an empty string. For example, SboTableName null and UserTableName
            // "X" give "X".
            return SboTableName ?? string.Format("{0}", UserTableName);
        }
    }
}
