/*
 * Maps one reference chart of accounts onto two storage tables and picks between them with the
 * PlanoContaEnum given at construction. Save sets the record's table name and, when the account
 * code differs from the code passed in, first renames matching rows with raw SQL before saving and
 * reloading the record. GetAll returns the base type either directly or by copying each FCont
 * record column by column through CopyBy. AddByFile hands file import to the static method of the
 * type the enum selects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;

namespace GaldeZa.DI.PlanoContasReferencias
{
    public class PlanoReferencialProxy
    {
        /// <summary>
        /// Fixed for the lifetime of the proxy and checked by every public method to choose the
        /// table or type.
        /// </summary>
        private readonly PlanoContaEnum _planoContaEnum;

        public PlanoReferencialProxy(PlanoContaEnum planoContaEnum)
        {
            _planoContaEnum = planoContaEnum;
        }

        public PlanoContasReferencial Save(PlanoContasReferencial planoConta, string ctaCodRef)
        {
            planoConta.TableName = _planoContaEnum == PlanoContaEnum.SpedFcont
                ? PlanoContasReferencialFCont.Definition.TableName
                : PlanoContasReferencial.Definition.TableName; 
            
            // ctaCodRef is the code the record is matched under before the change; when it differs
            // from the record's current code, rows stored under it are moved to the new code
            // before the save.
            if (!planoConta.CtaCodRef.Equals(ctaCodRef))
            {
                UpdatePlanoReferencialCodigoConta(planoConta, ctaCodRef);
            }

            // Runs after any rename, so the save works on rows already under the new code;
            // GetByKey then refreshes the instance from the database.
            DBTaxOne.Save(planoConta);
            planoConta.GetByKey();
            return planoConta;
        }

        private void UpdatePlanoReferencialCodigoConta(PlanoContasReferencial planoConta, string ctaCodRef)
        {
            try
            {
                var sql =
                    $"UPDATE {planoConta.TableName} SET {PlanoContasReferencial.FieldsName.CtaCodRef} = '{EscapeSql(planoConta.CtaCodRef)}' WHERE {PlanoContasReferencial.FieldsName.CtaCodRef} = '{EscapeSql(ctaCodRef)}'";

                Connection.Instance.SqlServerExecute(sql);
            }
            catch (Exception e)
            {
                // Any failure of the update, whatever its cause, is wrapped in a new Exception
                // that keeps the original as inner exception.
                throw new  Exception("Já existe uma conta com este código!", e);
            }
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so O'X becomes O''X inside the literal; a null value
            // stays null.
            return value?.Replace("'", "''");
        }

        public List<PlanoContasReferencial> GetAll()
        {
            if(_planoContaEnum == PlanoContaEnum.SpedContabil)
            {
                return DBTaxOne.GetAll<PlanoContasReferencial>();
            }

            var result = new List<PlanoContasReferencial>();

            foreach (var planoContasReferencialFCont in DBTaxOne.GetAll<PlanoContasReferencialFCont>())
            {
                var planoConta = new PlanoContasReferencial();
                CopyBy(planoContasReferencialFCont, planoConta);
                // Overwrites the table name that CopyBy took from the source record.
                planoConta.TableName = _planoContaEnum == PlanoContaEnum.SpedFcont
                    ? PlanoContasReferencialFCont.Definition.TableName
                    : PlanoContasReferencial.Definition.TableName;

                result.Add(planoConta);
            }

            return result;
        }

        public void CopyBy<TTFrom, TTTo>(TTFrom from, TTTo to)
            where TTFrom : TableAdapter
            where TTTo : TableAdapter
        {
            to.DBName = from.DBName;
            to.TableName = from.TableName;
            to.StateRecord = from.StateRecord;

            foreach (var fromColumn in from.Collumns)
            {
                // Columns that exist only in the source are skipped; target columns missing from
                // the source keep their values.
                if (to.Collumns.All(c => c.Name != fromColumn.Name)) continue;
                try
                {
                    to.Collumns[fromColumn.Name].LockNotify = true;
                    to.Collumns[fromColumn.Name].Value = from.Collumns[fromColumn.Name].Value;
                }
                finally
                {
                    to.Collumns[fromColumn.Name].LockNotify = false;
                }
            }
        }

        public void AddByFile(string fileName, bool remove)
        {
           if (_planoContaEnum == PlanoContaEnum.SpedContabil)
           {
               PlanoContasReferencial.AddByFile(fileName, remove);
               return;
           }

           PlanoContasReferencialFCont.AddByFile(fileName, remove);
        }
    }
}
