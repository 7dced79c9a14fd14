/*
 * Maps one row of ListaDebitosSuspensos: a decimal amount linked to a suspension through
 * IdSuspensao, read and written through private TableAdapterFields. ListaSuspensoes keeps these
 * rows in a list. After it is added, it fills IdSuspensao from its own Id and hands the list to
 * SaveLines. ObterColunasParaExcel pairs each column name with its display label.
 */
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.DCTF.Settings
{
    public class ListaDebitosSuspensos : TableAdapter
    {
        #region Propriedades

        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_IdSuspensao = new TableAdapterField(FieldsName.IdSuspensao, FieldsDescription.IdSuspensao, DbType.Int32);
        /// <summary>
        /// ValorSuspenso is the only decimal column and is read back with GetDecimal.
        /// </summary>
        private TableAdapterField m_ValorSuspenso = new TableAdapterField(FieldsName.ValorSuspenso, FieldsDescription.ValorSuspenso, DbType.Decimal);

        public struct Definition
        {
            public static readonly string TableName = "ListaDebitosSuspensos";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string IdSuspensao = "IdSuspensao";
            public static readonly string ValorSuspenso = "ValorSuspenso";
        }
        public struct FieldsDescription
        {
            public static readonly string Id = "ID Débito";
            public static readonly string IdSuspensao = "ID Suspensão";
            public static readonly string ValorSuspenso = "Valor Total";
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// ListaSuspensoes overwrites this in its after-add handler before saving, so a value set
        /// here beforehand is replaced by the parent's Id.
        /// </summary>
        public int IdSuspensao
        {
            get { return m_IdSuspensao.GetInt32(); }
            set
            {
                m_IdSuspensao.Value = value;
            }
        }

        public decimal ValorSuspenso
        {
            get { return m_ValorSuspenso.GetDecimal(); }
            set
            {
                m_ValorSuspenso.Value = value;
            }
        }

        /// <summary>
        /// Static, so callers get the mapping without an instance. Keys come from FieldsName and
        /// values from FieldsDescription. The collection initializer calls Add, so listing a key
        /// twice would throw ArgumentException.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>
            {
                {FieldsName.IdSuspensao, FieldsDescription.IdSuspensao},
                {FieldsName.Id, FieldsDescription.Id},
                {FieldsName.ValorSuspenso, FieldsDescription.ValorSuspenso}
            };
        }

        #endregion Propriedades

        public ListaDebitosSuspensos() : base(Definition.TableName, false)
        {
        }
    }
}
