/*
 * Maps one row of the LcdprListaEntidadeContas table to typed properties through the Obberel.DI
 * TableAdapter base. Each column is described three ways: a column name in FieldsName, a display
 * label in FieldsDescription, and a TableAdapterField that holds the current value. The public
 * properties only read their field with GetInt32 or GetString and write back through Value, so an
 * instance carries one row's state between the base class's load and save calls.
 */
using System;
using System.Text;
using System.Data;
using Obberel.DI;
using System.Windows.Forms;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprListaEntidadeContas : TableAdapter
    {

        /// <summary>
        /// Holds the table name passed to the base constructor; changing it points the adapter at a
        /// different table.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "LcdprListaEntidadeContas";
        }

        /// <summary>
        /// Column names as stored in the table; each TableAdapterField below is built from the
        /// matching entry here, so renaming one renames the column the adapter uses.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";

            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Conta = "Conta";
            public static readonly string Banco = "Banco";
            public static readonly string NumeroConta = "NumeroConta";

            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string LcdprImovelId = "LcdprImovelId";
            public static readonly string CodigoPais = "CodigoPais";
            public static readonly string NomeBanco = "NomeBanco";
            public static readonly string Agencia = "Agencia";

        }

        /// <summary>
        /// Labels paired with the column names; they differ from FieldsName only where a Portuguese
        /// caption is given, e.g. NumeroConta is shown as "Número da Conta".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string Conta = "Conta";
            public static readonly string Banco = "Banco";
            public static readonly string NumeroConta = "Número da Conta";
            public static readonly string ContaContabil = "Conta do Razão";
            public static readonly string LcdprImovelId = "Código do Imóvel no LCDPR";
            public static readonly string CodigoPais = "Código Pais";
            public static readonly string NomeBanco = "Nome do Banco";
            public static readonly string Agencia = "Agência";

        }

        /// <summary>
        /// ID is the only field built with the seven-argument overload (DbType.Int32, 11, 0, true,
        /// true); every other column uses a shorter overload.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Integer columns pass a DbType, while the text columns below pass only a number that
        /// differs per column: 3 for Conta, Banco and CodigoPais, 16 for NumeroConta, 15 for
        /// ContaContabil, 30 for NomeBanco and 4 for Agencia.
        /// </summary>
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_Conta = new TableAdapterField(FieldsName.Conta, FieldsDescription.Conta, 3);
        private TableAdapterField m_Banco = new TableAdapterField(FieldsName.Banco, FieldsDescription.Banco, 3);
        private TableAdapterField m_NumeroConta = new TableAdapterField(FieldsName.NumeroConta, FieldsDescription.NumeroConta, 16);
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 15);
        private TableAdapterField m_LcdprImovelId = new TableAdapterField(FieldsName.LcdprImovelId, FieldsDescription.LcdprImovelId, DbType.Int32);
        private TableAdapterField m_CodigoPais = new TableAdapterField(FieldsName.CodigoPais, FieldsDescription.CodigoPais, 3);
        private TableAdapterField m_NomeBanco = new TableAdapterField(FieldsName.NomeBanco, FieldsDescription.NomeBanco, 30);
        private TableAdapterField m_Agencia = new TableAdapterField(FieldsName.Agencia, FieldsDescription.Agencia, 4);

        public LcdprListaEntidadeContas()
            : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Like every property here, the getter converts the stored value with GetInt32 and the
        /// setter assigns the raw value back into the field, so a read returns whatever was last
        /// set or loaded.
        /// </summary>
        public Int32 ID
        {
            get { return this.m_ID.GetInt32(); }
            set { this.m_ID.Value = value; }
        }

        public Int32 EntidadeId
        {
            get { return this.m_EntidadeId.GetInt32(); }
            set { this.m_EntidadeId.Value = value; }
        }

        public string Conta
        {
            get { return this.m_Conta.GetString(); }
            set { this.m_Conta.Value = value; }
        }

        public string Banco
        {
            get { return this.m_Banco.GetString(); }
            set { this.m_Banco.Value = value; }
        }

        public string NumeroConta
        {
            get { return this.m_NumeroConta.GetString(); }
            set { this.m_NumeroConta.Value = value; }
        }

        public string ContaContabil
        {
            get { return this.m_ContaContabil.GetString(); }
            set { this.m_ContaContabil.Value = value; }
        }

        public Int32 LcdprImovelId
        {
            get { return this.m_LcdprImovelId.GetInt32(); }
            set { this.m_LcdprImovelId.Value = value; }
        }

        public string CodigoPais
        {
            get { return this.m_CodigoPais.GetString(); }
            set { this.m_CodigoPais.Value = value; }
        }

        public string NomeBanco
        {
            get { return this.m_NomeBanco.GetString(); }
            set { this.m_NomeBanco.Value = value; }
        }

        public string Agencia
        {
            get { return this.m_Agencia.GetString(); }
            set { this.m_Agencia.Value = value; }
        }
    }
}
