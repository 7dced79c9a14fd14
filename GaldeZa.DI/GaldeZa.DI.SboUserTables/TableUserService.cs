/*
 * Checks, creates and removes SAP Business One user tables. Existence is read with a SQL query
 * against the company database's OUTB table. Creation and removal go through a UserTablesMD
 * business object that is released in a finally block. A non-zero return code from Add or Remove
 * is turned into an exception through ThrowLastError.
 */
using System;
using System.Collections.Generic;
using SAPbobsCOM;
using GaldeZa.DI.Sbo;

namespace GaldeZa.DI.SboUserTables
{
    public class TableUserService
    {
        private readonly Company _company;

        public TableUserService(Company company)
        {
            _company = company;
        }

        public bool TableExists(string tableName)
        {
            // The table is qualified with the company database in brackets. A null name becomes an
            // empty string, and each single quote is doubled so the name stays inside the literal;
            // for example, O'X becomes 'O''X'.
            string query = string.Format("SELECT 1 FROM [{0}]..[OUTB] WHERE TableName = '{1}'", _company.CompanyDB, (tableName ?? string.Empty).Replace("'", "''"));
            int resultSet = Obberel.DI.Connection.Instance.SqlExecuteScalar<int>(query);
            // A matching row yields 1, so any result above zero counts as existing.
            return resultSet > 0;
        }

        public void AddIfNotExists(UserTable userTable)
        {
            if (TableExists(userTable.TableName))
            {
                return;
            }

            AddUserTable(userTable);
        }

        private void AddUserTable(UserTable userTable)
        {
            var userTablesMd = GetUserTablesObject();
            try
            {
                userTablesMd.TableName = userTable.TableName;
                userTablesMd.TableDescription = userTable.TableDescription;
                userTablesMd.TableType = userTable.TableType;

                // Add returns 0 on success; any other code falls through to ThrowLastError.
                if (userTablesMd.Add() == 0)
                {
                    return;
                }

                this._company.ThrowLastError("Criação de Tabela de Usuário.");
            }
            finally
            {
                userTablesMd.ReleaseCom();
            }
        }

        public void DeleteTable(string tableName)
        {
            if (!TableExists(tableName))
            {
                return;
            }

            var userTablesMd = GetUserTablesObject();
            try
            {
                // If GetByKey cannot load a table that the query reported as existing, the method
                // returns without error.
                var wasLoaded = userTablesMd.GetByKey(tableName);
                if (wasLoaded == false)
                {
                    return;
                }

                if (userTablesMd.Remove() == 0)
                {
                    return;
                }

                this._company.ThrowLastError("Remoção da Tabela de Usuário ");
            }
            finally
            {
                userTablesMd.ReleaseCom();
            }
        }

        private UserTablesMD GetUserTablesObject()
        {
            return _company.GetBusinessObject(BoObjectTypes.oUserTables) as UserTablesMD;
        }
    }
}
