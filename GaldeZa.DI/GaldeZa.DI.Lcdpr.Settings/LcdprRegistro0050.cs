/*
 * Maps one row of the LcdprRegistro0050 table to typed properties through private
 * TableAdapterField instances. The constructor passes the table name to the base TableAdapter.
 * Unlike LcdprRegistro0040, it wires no events and keeps no child rows, so loading and saving are
 * left entirely to the base class.
 */
using System;
using Obberel.DI;

namespace GaldeZa.DI.Lcdpr.Settings
{
    /// <summary>
    /// Table holding the code, country, bank, agency and account number fields declared below; the
    /// class has no behaviour beyond its properties.
    /// </summary>
    public class LcdprRegistro0050 : TableAdapter
    {
        /// <summary>
        /// TableName is handed to the base constructor and is the only member.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "LcdprRegistro0050";
        }
        /// <summary>
        /// Column names used as the first argument of each TableAdapterField.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string CodigoContaBancaria = "CodigoContaBancaria";
            public static readonly string CodigoPais = "CodigoPais";
            public static readonly string Banco = "Banco";
            public static readonly string NomeBanco = "NomeBanco";
            public static readonly string Agencia = "Agencia";
            public static readonly string NumeroConta = "NumeroConta";
            public static readonly string LancamentoSistema = "LancamentoSistema";
        }
        /// <summary>
        /// Descriptions used as the second argument of each TableAdapterField; they are Portuguese
        /// labels and do not match the column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string CodigoContaBancaria = "Código da conta bancária";
            public static readonly string CodigoPais = "Código de identificação do país";
            public static readonly string Banco = "Código do Banco";
            public static readonly string NomeBanco = "Nome da Instituição Financeira";
            public static readonly string Agencia = "Número da Agência Bancária";
            public static readonly string NumeroConta = "Número da Conta com dígito verificador";
            public static readonly string LancamentoSistema = "Lançamento sistema";
        }


        /// <summary>
        /// m_ID gets the same extra arguments, 11, 0, true, true, as the ID fields of the other two
        /// tables.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);                                                              
        private TableAdapterField m_LcprPeriodoId = new TableAdapterField(FieldsName.LcprPeriodoId, FieldsDescription.LcprPeriodoId, System.Data.DbType.Int32);                                                 
        /// <summary>
        /// The text fields use a plain number in place of a DbType and are read through GetString.
        /// CodigoContaBancaria uses 3, the same number as ContaBancaria on LcdprRegistroQ100, and
        /// both share the description "Código da conta bancária".
        /// </summary>
        private TableAdapterField m_CodigoContaBancaria = new TableAdapterField(FieldsName.CodigoContaBancaria, FieldsDescription.CodigoContaBancaria, 3);                        
        private TableAdapterField m_CodigoPais = new TableAdapterField(FieldsName.CodigoPais, FieldsDescription.CodigoPais, 3);                                                    
        private TableAdapterField m_Banco = new TableAdapterField(FieldsName.Banco, FieldsDescription.Banco, 3);                                                                  
        private TableAdapterField m_NomeBanco = new TableAdapterField(FieldsName.NomeBanco, FieldsDescription.NomeBanco, 30);                                                     
        private TableAdapterField m_Agencia = new TableAdapterField(FieldsName.Agencia, FieldsDescription.Agencia, 4);                                                              
        private TableAdapterField m_NumeroConta = new TableAdapterField(FieldsName.NumeroConta, FieldsDescription.NumeroConta, 16);

        /// <summary>
        /// The only Boolean column here; the property reads it through GetBool.
        /// </summary>
        private TableAdapterField m_LancamentoSistema = new TableAdapterField(FieldsName.LancamentoSistema, FieldsDescription.LancamentoSistema, System.Data.DbType.Boolean);                          


        /// <summary>
        /// Passes the table name and false to the base, matching the other two tables, and adds
        /// nothing else.
        /// </summary>
        public LcdprRegistro0050() : base(Definition.TableName, false)
        {
        }

        public Int32 ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public Int32 LcprPeriodoId
        {
            get { return m_LcprPeriodoId.GetInt32(); }
            set { m_LcprPeriodoId.Value = value; }
        }

        public string CodigoContaBancaria
        {
            get { return m_CodigoContaBancaria.GetString(); }
            set { m_CodigoContaBancaria.Value = value; }
        }

        public string CodigoPais
        {
            get { return m_CodigoPais.GetString(); }
            set { m_CodigoPais.Value = value; }
        }

        public string Banco
        {
            get { return m_Banco.GetString(); }
            set { m_Banco.Value = value; }
        }

        public string NomeBanco
        {
            get { return m_NomeBanco.GetString(); }
            set { m_NomeBanco.Value = value; }
        }

        public string Agencia
        {
            get { return m_Agencia.GetString(); }
            set { m_Agencia.Value = value; }
        }

        public string NumeroConta
        {
            get { return m_NumeroConta.GetString(); }
            set { m_NumeroConta.Value = value; }
        }

        /// <summary>
        /// A DbType.Boolean field read through GetBool; LcdprRegistroQ100 declares a column with
        /// the same name and type.
        /// </summary>
        public Boolean LancamentoSistema
        {
            get { return m_LancamentoSistema.GetBool(); }
            set { m_LancamentoSistema.Value = value; }
        }
    }
}
