/*
 * Maps one record of the table named Arquivo_4_2_1_FornecedoresEClientes onto typed C# properties,
 * using the TableAdapter base class and its TableAdapterField columns. Each private field pairs a
 * column name from FieldsName with a display label from FieldsDescription, plus type and size
 * arguments. Each public property reads its field through a typed getter and writes by assigning
 * the field's Value. The copy constructor builds a fresh, empty instance first and then copies the
 * source into it.
 */
using System;
using Obberel.DI;
using Obberel.DI.B1;

namespace GaldeZa.DI.IN86.Dominio.Registros_4_2_ArquivosFornecedoresEClientes
{
    /// <summary>
    /// Entity for the supplier and customer file rows: fourteen columns, declared in the same order
    /// as the properties below.
    /// </summary>
    public class Arquivo_4_2_1_FornecedoresEClientes : TableAdapter
    {
        /// <summary>
        /// ID is the only column given the two trailing true flags, along with 11 and 0 after its
        /// Int32 type; the other Int32 column passes no extra arguments.
        /// </summary>
        TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Links the row to an IN86Apuracao record by its integer id, with no size arguments.
        /// </summary>
        TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, System.Data.DbType.Int32);
        /// <summary>
        /// Text columns pass one number and no DbType; here it is 28, and the other text fields use
        /// 14, 50, 1, 3 and 12.
        /// </summary>
        TableAdapterField _CodigoDaContaAnalitica = new TableAdapterField(FieldsName.CodigoDaContaAnalitica, FieldsDescription.CodigoDaContaAnalitica, 28);
        TableAdapterField _CodigoDoParticipante = new TableAdapterField(FieldsName.CodigoDoParticipante, FieldsDescription.CodigoDoParticipante, 14);
        /// <summary>
        /// Date columns pass only the DbType, with no size arguments, like the two dates further
        /// down.
        /// </summary>
        TableAdapterField _DataDaOperacao = new TableAdapterField(FieldsName.DataDaOperacao, FieldsDescription.DataDaOperacao, System.Data.DbType.Date);
        TableAdapterField _Historico = new TableAdapterField(FieldsName.Historico, FieldsDescription.Historico, 50);
        /// <summary>
        /// Decimal columns pass 17 and 2 after the type; ValorOriginalDoTitulo below uses the same
        /// pair.
        /// </summary>
        TableAdapterField _ValorDaOperacao = new TableAdapterField(FieldsName.ValorDaOperacao, FieldsDescription.ValorDaOperacao, System.Data.DbType.Decimal, 17, 2);
        TableAdapterField _TipoDeOperacao = new TableAdapterField(FieldsName.TipoDeOperacao, FieldsDescription.TipoDeOperacao, 1);
        TableAdapterField _TipoDeDocumento = new TableAdapterField(FieldsName.TipoDeDocumento, FieldsDescription.TipoDeDocumento, 3);
        TableAdapterField _NumeroDoDocumento = new TableAdapterField(FieldsName.NumeroDoDocumento, FieldsDescription.NumeroDoDocumento, 12);
        TableAdapterField _ValorOriginalDoTitulo = new TableAdapterField(FieldsName.ValorOriginalDoTitulo, FieldsDescription.ValorOriginalDoTitulo, System.Data.DbType.Decimal, 17, 2);
        TableAdapterField _DataDeEmissaoDoDocumento = new TableAdapterField(FieldsName.DataDeEmissaoDoDocumento, FieldsDescription.DataDeEmissaoDoDocumento, System.Data.DbType.Date);
        TableAdapterField _DataDoVencimento = new TableAdapterField(FieldsName.DataDoVencimento, FieldsDescription.DataDoVencimento, System.Data.DbType.Date);
        TableAdapterField _NumeroDeArquivamento = new TableAdapterField(FieldsName.NumeroDeArquivamento, FieldsDescription.NumeroDeArquivamento, 12);
        /// <summary>
        /// Passes the table name and false to the base constructor; every instance goes through
        /// here, including copies.
        /// </summary>
        public Arquivo_4_2_1_FornecedoresEClientes() : base(Definition.TableName, false) { }
        /// <summary>
        /// Calls this() first so the base is set up with the table name, then CopyBy fills this new
        /// instance from the given one.
        /// </summary>
        public Arquivo_4_2_1_FornecedoresEClientes(Arquivo_4_2_1_FornecedoresEClientes arquivo_4_2_1_FornecedoresEClientes) : this() { CopyBy<Arquivo_4_2_1_FornecedoresEClientes>(arquivo_4_2_1_FornecedoresEClientes); }
        /// <summary>
        /// Holds the table name handed to the base constructor; the name matches the class name.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Arquivo_4_2_1_FornecedoresEClientes";
        }
        /// <summary>
        /// Column names used by the field initializers above; each one equals its property name,
        /// but editing a string here renames only the column, not the property.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string CodigoDaContaAnalitica = "CodigoDaContaAnalitica";
            public static readonly string CodigoDoParticipante = "CodigoDoParticipante";
            public static readonly string DataDaOperacao = "DataDaOperacao";
            public static readonly string Historico = "Historico";
            public static readonly string ValorDaOperacao = "ValorDaOperacao";
            public static readonly string TipoDeOperacao = "TipoDeOperacao";
            public static readonly string TipoDeDocumento = "TipoDeDocumento";
            public static readonly string NumeroDoDocumento = "NumeroDoDocumento";
            public static readonly string ValorOriginalDoTitulo = "ValorOriginalDoTitulo";
            public static readonly string DataDeEmissaoDoDocumento = "DataDeEmissaoDoDocumento";
            public static readonly string DataDoVencimento = "DataDoVencimento";
            public static readonly string NumeroDeArquivamento = "NumeroDeArquivamento";
        }
        /// <summary>
        /// Human-readable Portuguese labels passed alongside each column name; they do not affect
        /// the typed values.
        /// </summary>
        public struct FieldsDescription
        {
            /// <summary>
            /// The ID column is labelled with the word for code rather than with its name.
            /// </summary>
            public static readonly string ID = "Código";
            public static readonly string IN86ApuracaoId = "ID IN86Apuracao";
            public static readonly string CodigoDaContaAnalitica = "Código da Conta Analítica";
            public static readonly string CodigoDoParticipante = "Código do Participante";
            public static readonly string DataDaOperacao = "Data da Operação";
            public static readonly string Historico = "Histórico";
            public static readonly string ValorDaOperacao = "Valor da Operação";
            public static readonly string TipoDeOperacao = "Tipo de Operação";
            public static readonly string TipoDeDocumento = "Tipo de Documento";
            public static readonly string NumeroDoDocumento = "Número do Documento";
            public static readonly string ValorOriginalDoTitulo = "Valor Original do Título";
            public static readonly string DataDeEmissaoDoDocumento = "Data de Emissão do Documento";
            public static readonly string DataDoVencimento = "Data do Vencimento";
            public static readonly string NumeroDeArquivamento = "Número de Arquivamento";
        }
        /// <summary>
        /// Getters return the field's value converted by GetInt32, GetString, GetDateTime or
        /// GetDecimal; setters store the raw value in Value without any conversion here.
        /// </summary>
        public int ID { get { return _ID.GetInt32(); } set { _ID.Value = value; } }
        public int IN86ApuracaoId { get { return _IN86ApuracaoId.GetInt32(); } set { _IN86ApuracaoId.Value = value; } }
        public string CodigoDaContaAnalitica { get { return _CodigoDaContaAnalitica.GetString(); } set { _CodigoDaContaAnalitica.Value = value; } }
        public string CodigoDoParticipante { get { return _CodigoDoParticipante.GetString(); } set { _CodigoDoParticipante.Value = value; } }
        /// <summary>
        /// DateTime properties have no nullable form, so whatever GetDateTime returns for an unset
        /// field is what callers see.
        /// </summary>
        public DateTime DataDaOperacao { get { return _DataDaOperacao.GetDateTime(); } set { _DataDaOperacao.Value = value; } }
        public string Historico { get { return _Historico.GetString(); } set { _Historico.Value = value; } }
        /// <summary>
        /// Both monetary values are exposed as decimal, backed by the 17 and 2 column definitions.
        /// </summary>
        public decimal ValorDaOperacao { get { return _ValorDaOperacao.GetDecimal(); } set { _ValorDaOperacao.Value = value; } }
        public string TipoDeOperacao { get { return _TipoDeOperacao.GetString(); } set { _TipoDeOperacao.Value = value; } }
        public string TipoDeDocumento { get { return _TipoDeDocumento.GetString(); } set { _TipoDeDocumento.Value = value; } }
        public string NumeroDoDocumento { get { return _NumeroDoDocumento.GetString(); } set { _NumeroDoDocumento.Value = value; } }
        public decimal ValorOriginalDoTitulo { get { return _ValorOriginalDoTitulo.GetDecimal(); } set { _ValorOriginalDoTitulo.Value = value; } }
        public DateTime DataDeEmissaoDoDocumento { get { return _DataDeEmissaoDoDocumento.GetDateTime(); } set { _DataDeEmissaoDoDocumento.Value = value; } }
        public DateTime DataDoVencimento { get { return _DataDoVencimento.GetDateTime(); } set { _DataDoVencimento.Value = value; } }
        /// <summary>
        /// Last column, a 12-character text field read and written the same way as the other string
        /// properties.
        /// </summary>
        public string NumeroDeArquivamento { get { return _NumeroDeArquivamento.GetString(); } set { _NumeroDeArquivamento.Value = value; } }
    }
}
