/*
 * Maps one row of the LcdprRegistroQ100 table, with its date, amount, balance and participant
 * columns, to typed properties through private TableAdapterField instances. The constructor only
 * passes the table name to the base TableAdapter, and no events or child rows are involved.
 * ObterColunas exposes a name-to-description map for a subset of the columns. MesAno is a plain
 * property that no TableAdapterField backs.
 */
using System;
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Lcdpr.Settings
{
    /// <summary>
    /// The widest of the three tables. It holds amounts, balances and references to a property, a
    /// bank account and a transaction.
    /// </summary>
    public class LcdprRegistroQ100 : TableAdapter
    {
        /// <summary>
        /// TableName is passed to the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "LcdprRegistroQ100";
        }

        /// <summary>
        /// Column names used as the first argument of each field below and as the keys in
        /// ObterColunas.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string DataRecursos = "DataRecursos";
            public static readonly string LcdprImovelId = "LcdprImovelId";
            public static readonly string ContaBancaria = "ContaBancaria";
            public static readonly string Documento = "Documento";
            public static readonly string TipoDocumento = "TipoDocumento";
            public static readonly string NomeTipoDocumento = "NomeTipoDocumento";
            public static readonly string Historico = "Historico";
            public static readonly string CPFCNPJParticipante = "CPFCNPJParticipante";
            public static readonly string TipoLancamento = "TipoLancamento";
            public static readonly string ValorEntrada = "ValorEntrada";
            public static readonly string ValorSaida = "ValorSaida";
            public static readonly string ValorOriginalEntrada = "ValorOriginalEntrada";
            public static readonly string ValorOriginalSaida = "ValorOriginalSaida";
            public static readonly string SaldoFinal = "SaldoFinal";
            public static readonly string NaturezaSaldo = "NaturezaSaldo";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string TransId = "TransId";
            public static readonly string LancamentoSistema = "LancamentoSistema";
        }
        /// <summary>
        /// Descriptions used as the second argument of each field and as the values in
        /// ObterColunas.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcprPeriodoId = "LcprPeriodoId";
            public static readonly string DataRecursos = "Data da entrada ou da saída dos recursos";
            public static readonly string LcdprImovelId = "Código do Imóvel";
            public static readonly string ContaBancaria = "Código da conta bancária";
            public static readonly string Documento = "Número do documento";
            public static readonly string TipoDocumento = "Código Tipo";
            public static readonly string NomeTipoDocumento = "Tipo de Documento";
            public static readonly string Historico = "Histórico";
            public static readonly string CPFCNPJParticipante = "CPF/CNPJ do participante";
            public static readonly string TipoLancamento = "Tipo de Lançamento";
            public static readonly string ValorEntrada = "Valor de entrada dos recursos";
            public static readonly string ValorSaida = "Valor de saída dos recursos";
            public static readonly string ValorOriginalEntrada = "Valor Original de entrada";
            public static readonly string ValorOriginalSaida = "Valor Original de saída";
            public static readonly string SaldoFinal = "Saldo Final";
            public static readonly string NaturezaSaldo = "Natureza do Saldo Final";
            public static readonly string CardCode = "Cod.PN";
            public static readonly string CardName = "Nome PN";
            public static readonly string TransId = "Nº transação";
            public static readonly string LancamentoSistema = "Lançamento sistema";
        }

        /// <summary>
        /// Builds a new dictionary on every call, so a caller may change the result without
        /// affecting other callers. It maps 15 column names to their descriptions. ID,
        /// LcprPeriodoId, CardCode, CardName, TransId and LancamentoSistema are left out, so code
        /// driven by this map never sees those six columns. A column added to FieldsName only
        /// appears here if an entry is also added to this map.
        /// </summary>
        public static Dictionary<string, string> ObterColunas() => new Dictionary<string, string>
            {
                { FieldsName.DataRecursos, FieldsDescription.DataRecursos },
                { FieldsName.LcdprImovelId, FieldsDescription.LcdprImovelId },
                { FieldsName.ContaBancaria, FieldsDescription.ContaBancaria },
                { FieldsName.Documento, FieldsDescription.Documento },
                { FieldsName.TipoDocumento, FieldsDescription.TipoDocumento },
                { FieldsName.NomeTipoDocumento, FieldsDescription.NomeTipoDocumento },
                { FieldsName.Historico, FieldsDescription.Historico },
                { FieldsName.CPFCNPJParticipante, FieldsDescription.CPFCNPJParticipante },
                { FieldsName.TipoLancamento, FieldsDescription.TipoLancamento },
                { FieldsName.ValorEntrada, FieldsDescription.ValorEntrada },
                { FieldsName.ValorSaida, FieldsDescription.ValorSaida },
                { FieldsName.ValorOriginalEntrada, FieldsDescription.ValorOriginalEntrada },
                { FieldsName.ValorOriginalSaida, FieldsDescription.ValorOriginalSaida },
                { FieldsName.SaldoFinal, FieldsDescription.SaldoFinal },
                { FieldsName.NaturezaSaldo, FieldsDescription.NaturezaSaldo }
            };

        /// <summary>
        /// m_ID gets the extra arguments 11, 0, true, true; no other field here has them.
        /// </summary>
        private TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);                                                          
        private TableAdapterField m_LcprPeriodoId = new TableAdapterField(FieldsName.LcprPeriodoId, FieldsDescription.LcprPeriodoId, System.Data.DbType.Int32);                                             
        /// <summary>
        /// The only DateTime column in the three tables; the DataRecursos property reads it through
        /// GetDateTime.
        /// </summary>
        private TableAdapterField m_DataRecursos = new TableAdapterField(FieldsName.DataRecursos, FieldsDescription.DataRecursos, System.Data.DbType.DateTime);                                              
        /// <summary>
        /// Declared with the same name and DbType.Int32 as LcdprImovelId on LcdprRegistro0040.
        /// </summary>
        private TableAdapterField m_LcdprImovelId = new TableAdapterField(FieldsName.LcdprImovelId, FieldsDescription.LcdprImovelId, System.Data.DbType.Int32);                                             
        /// <summary>
        /// Uses the same number, 3, and the same description as CodigoContaBancaria on
        /// LcdprRegistro0050.
        /// </summary>
        private TableAdapterField m_ContaBancaria = new TableAdapterField(FieldsName.ContaBancaria, FieldsDescription.ContaBancaria, 3);                                             
        private TableAdapterField m_Documento = new TableAdapterField(FieldsName.Documento, FieldsDescription.Documento, 20);                                                    
        /// <summary>
        /// TipoDocumento is an Int32 code, and NomeTipoDocumento beside it is a separate text
        /// column; setting one does not set the other.
        /// </summary>
        private TableAdapterField m_TipoDocumento = new TableAdapterField(FieldsName.TipoDocumento, FieldsDescription.TipoDocumento, System.Data.DbType.Int32);                                              
        private TableAdapterField m_NomeTipoDocumento = new TableAdapterField(FieldsName.NomeTipoDocumento, FieldsDescription.NomeTipoDocumento, 200);                           
        private TableAdapterField m_Historico = new TableAdapterField(FieldsName.Historico, FieldsDescription.Historico, 100);                                               
        private TableAdapterField m_CPFCNPJParticipante = new TableAdapterField(FieldsName.CPFCNPJParticipante, FieldsDescription.CPFCNPJParticipante, 20);                           
        private TableAdapterField m_TipoLancamento = new TableAdapterField(FieldsName.TipoLancamento, FieldsDescription.TipoLancamento, System.Data.DbType.Int32);                                             
        /// <summary>
        /// The five decimal columns from here through m_SaldoFinal pass only DbType.Decimal,
        /// without the 19 and 2 that Percentual gets on LcdprRegistro0040.
        /// </summary>
        private TableAdapterField m_ValorEntrada = new TableAdapterField(FieldsName.ValorEntrada, FieldsDescription.ValorEntrada, System.Data.DbType.Decimal);                                               
        private TableAdapterField m_ValorSaida = new TableAdapterField(FieldsName.ValorSaida, FieldsDescription.ValorSaida, System.Data.DbType.Decimal);                                                 
        private TableAdapterField m_ValorOriginalEntrada = new TableAdapterField(FieldsName.ValorOriginalEntrada, FieldsDescription.ValorOriginalEntrada, System.Data.DbType.Decimal);                     
        private TableAdapterField m_ValorOriginalSaida = new TableAdapterField(FieldsName.ValorOriginalSaida, FieldsDescription.ValorOriginalSaida, System.Data.DbType.Decimal);                         
        private TableAdapterField m_SaldoFinal = new TableAdapterField(FieldsName.SaldoFinal, FieldsDescription.SaldoFinal, System.Data.DbType.Decimal);                                                 
        /// <summary>
        /// NaturezaSaldo is a text field created with the number 1, the smallest in the three
        /// files.
        /// </summary>
        private TableAdapterField m_NaturezaSaldo = new TableAdapterField(FieldsName.NaturezaSaldo, FieldsDescription.NaturezaSaldo, 1);                                          
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 100);                                                       
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);                                                       
        /// <summary>
        /// TransId and LancamentoSistema are typed columns that ObterColunas leaves out.
        /// </summary>
        private TableAdapterField m_TransId = new TableAdapterField(FieldsName.TransId, FieldsDescription.TransId, System.Data.DbType.Int32);
        private TableAdapterField m_LancamentoSistema = new TableAdapterField(FieldsName.LancamentoSistema, FieldsDescription.LancamentoSistema, System.Data.DbType.Boolean);

       



        /// <summary>
        /// Passes the table name and false to the base, as the other two tables do, and wires no
        /// events.
        /// </summary>
        public LcdprRegistroQ100() : base(Definition.TableName, false)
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


        /// <summary>
        /// Backed by the DateTime field and read through GetDateTime.
        /// </summary>
        public DateTime DataRecursos
        {
            get { return m_DataRecursos.GetDateTime(); }
            set { m_DataRecursos.Value = value; }
        }

        public Int32 LcdprImovelId
        {
            get { return m_LcdprImovelId.GetInt32(); }
            set { m_LcdprImovelId.Value = value; }
        }

        public string ContaBancaria
        {
            get { return m_ContaBancaria.GetString(); }
            set { m_ContaBancaria.Value = value; }
        }

        public string Documento
        {
            get { return m_Documento.GetString(); }
            set { m_Documento.Value = value; }
        }

        /// <summary>
        /// Declared before TipoDocumento here but after it in FieldsName; the property order has no
        /// effect on the column mapping, which comes from the field constructors.
        /// </summary>
        public string NomeTipoDocumento
        {
            get { return m_NomeTipoDocumento.GetString(); }
            set { m_NomeTipoDocumento.Value = value; }
        }

        public Int32 TipoDocumento
        {
            get { return m_TipoDocumento.GetInt32(); }
            set { m_TipoDocumento.Value = value; }
        }

        public string Historico
        {
            get { return m_Historico.GetString(); }
            set { m_Historico.Value = value; }
        }

        public string CPFCNPJParticipante
        {
            get { return m_CPFCNPJParticipante.GetString(); }
            set { m_CPFCNPJParticipante.Value = value; }
        }

        public Int32 TipoLancamento
        {
            get { return m_TipoLancamento.GetInt32(); }
            set { m_TipoLancamento.Value = value; }
        }

        /// <summary>
        /// The four value properties and SaldoFinal all read through GetDecimal. Entrada and Saida
        /// each have a separate original-value column, and each of the four has its own setter.
        /// </summary>
        public decimal ValorEntrada
        {
            get { return m_ValorEntrada.GetDecimal(); }
            set { m_ValorEntrada.Value = value; }
        }

        public decimal ValorSaida
        {
            get { return m_ValorSaida.GetDecimal(); }
            set { m_ValorSaida.Value = value; }
        }

        public decimal ValorOriginalEntrada
        {
            get { return m_ValorOriginalEntrada.GetDecimal(); }
            set { m_ValorOriginalEntrada.Value = value; }
        }

        public decimal ValorOriginalSaida
        {
            get { return m_ValorOriginalSaida.GetDecimal(); }
            set { m_ValorOriginalSaida.Value = value; }
        }

        public decimal SaldoFinal
        {
            get { return m_SaldoFinal.GetDecimal(); }
            set { m_SaldoFinal.Value = value; }
        }

        /// <summary>
        /// Read through GetString from a field built with the number 1.
        /// </summary>
        public string NaturezaSaldo
        {
            get { return m_NaturezaSaldo.GetString(); }
            set { m_NaturezaSaldo.Value = value; }
        }


        /// <summary>
        /// CardCode and CardName are text columns that ObterColunas does not list.
        /// </summary>
        public string CardCode
        {
            get { return m_CardCode.GetString(); }
            set { m_CardCode.Value = value; }
        }


        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }

        /// <summary>
        /// An Int32 column that ObterColunas does not list.
        /// </summary>
        public Int32 TransId
        {
            get { return m_TransId.GetInt32(); }
            set { m_TransId.Value = value; }
        }

        /// <summary>
        /// The same column name and Boolean type as LancamentoSistema on LcdprRegistro0050.
        /// </summary>
        public Boolean LancamentoSistema
        {
            get { return m_LancamentoSistema.GetBool(); }
            set { m_LancamentoSistema.Value = value; }
        }

        /// <summary>
        /// An auto-property with no TableAdapterField behind it, unlike every other property in
        /// this class. Its value lives only on the object and is not one of the declared columns.
        /// </summary>
        public String MesAno
        {
            get; set;
        }
        
    }
}
