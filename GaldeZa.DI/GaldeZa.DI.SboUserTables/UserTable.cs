/*
 * Holds a user table's name, description and DI table type, with setters that reject a name or
 * description that is too long.
 */
using System;
using SAPbobsCOM;

namespace GaldeZa.DI.SboUserTables
{
    public class UserTable
    {
        private string _tableName;
        private string _tableDescription;

        public string TableName
        {
            get { return _tableName; }
            set
            {
                // A name of 19 characters is accepted and one of 20 throws. A null value fails on
                // Length before the check runs.
                if (value.Length > 19)
                {
                    throw new Exception("Nome de tabela não pode ser superior a 19 caracteres");
                }
                _tableName = value;
            }
        }

        public string TableDescription
        {
            get { return _tableDescription; }
            set
            {
                // The description limit is 30 characters, enforced the same way.
                if (value.Length > 30)
                {
                    throw new Exception("A Descrição da tabela não pode ser superior a 30 caracteres");
                }
                _tableDescription = value;
            }
        }

        public BoUTBTableType TableType { get; set; }
    }
}
