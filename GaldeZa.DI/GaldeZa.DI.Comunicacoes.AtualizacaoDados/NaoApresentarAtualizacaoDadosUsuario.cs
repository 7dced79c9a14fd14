/*
 * Maps one row of the NaoApresentarAtualizacaoDadosUsuario table, with the columns Id, CompanyDB
 * and UserId, onto a TableAdapter subclass. Each column is a TableAdapterField built from a column
 * name and a label. Each property's getter converts that field's Value, and its setter writes
 * straight into it.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.Comunicacoes.AtualizacaoDados
{
    public class NaoApresentarAtualizacaoDadosUsuario : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "NaoApresentarAtualizacaoDadosUsuario";
        }

        /// <summary>
        /// Column names as passed to each TableAdapterField; FieldsDescription supplies the
        /// matching label for the same column.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string CompanyDB = "CompanyDB";
            public static readonly string UserId = "UserId";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string CompanyDB = "Banco de Dados";
            public static readonly string UserId = "Usuário";
        }

        /// <summary>
        /// Only Id uses the longer constructor, with an Int32 type, numeric arguments 11 and 0, and
        /// two true flags. The other fields pass just a length.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_CompanyDB = new TableAdapterField(FieldsName.CompanyDB, FieldsDescription.CompanyDB, 100);
        private readonly TableAdapterField m_UserId = new TableAdapterField(FieldsName.UserId, FieldsDescription.UserId, 50);

        /// <summary>
        /// The base receives the table name and false.
        /// </summary>
        public NaoApresentarAtualizacaoDadosUsuario()
            : base(Definition.TableName, false)
        {
        }

        public int Id
        {
            // The getter returns the stored value through GetInt32, while the setter stores the
            // int as given.
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public string CompanyDB
        {
            get { return m_CompanyDB.GetString(); }
            set { m_CompanyDB.Value = value; }
        }

        public string UserId
        {
            get { return m_UserId.GetString(); }
            set { m_UserId.Value = value; }
        }
    }
}
