/*
 * Maps one row of the CenarioContabilizacaoPISCOFINSLinha table onto typed properties, using the
 * TableAdapter base from Obberel.DI. Each column is a TableAdapterField built from a column name
 * in FieldsName and a caption in FieldsDescription. Each public property only reads that field
 * with GetInt32 or GetString and writes by assigning its Value, so the class keeps no state
 * outside these fields. Besides Id, a row holds an integer CenarioContabilizacaoPISCOFINSId, an
 * integer CampoApuracao, a note, five dimension codes, a project code, a debit and credit account
 * and partner code for each of PIS and COFINS, and a state code.
 */
using Obberel.DI;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings.ProvisaoContabilizacao
{
    public class CenarioContabilizacaoPISCOFINSLinha : TableAdapter
    {
        /// <summary>
        /// Passes the table name from Definition and the flag false to the base constructor, then
        /// hands the instance to the relation-log service. In C#, field initializers run before the
        /// base constructor, so every TableAdapterField below already exists when the log service
        /// receives this.
        /// </summary>
        public CenarioContabilizacaoPISCOFINSLinha() : base(CenarioContabilizacaoPISCOFINSLinha.Definition.TableName, false)
        {
            // Runs on every construction, so each new instance makes this call once, after the
            // base constructor has finished.
            GaldeZa.DI.LogTables.ServicoLogDeRelacao.CriarTabelaDeLogDaRelacao(this);
        }

        /// <summary>
        /// Id is the only field built with the extra arguments 11, 0, true, true; the other integer
        /// columns pass just their DbType.
        /// </summary>
        readonly TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Integer columns pass DbType.Int32, while the string columns below pass a single integer
        /// in its place (255, 8, 25, 20 or 5 here).
        /// </summary>
        readonly TableAdapterField _CenarioContabilizacaoPISCOFINSId = new TableAdapterField(FieldsName.CenarioContabilizacaoPISCOFINSId, FieldsDescription.CenarioContabilizacaoPISCOFINSId, DbType.Int32);
        readonly TableAdapterField _CampoApuracao = new TableAdapterField(FieldsName.CampoApuracao, FieldsDescription.CampoApuracao, DbType.Int32);
        /// <summary>
        /// Observacoes gets 255, the largest number among the string columns of this class.
        /// </summary>
        readonly TableAdapterField _Observacoes = new TableAdapterField(FieldsName.Observacoes, FieldsDescription.Observacoes, 255);
        /// <summary>
        /// The five Dimensao fields share one shape and the number 8, so a change to one usually
        /// means checking all five.
        /// </summary>
        readonly TableAdapterField _Dimensao1 = new TableAdapterField(FieldsName.Dimensao1, FieldsDescription.Dimensao1, 8);
        readonly TableAdapterField _Dimensao2 = new TableAdapterField(FieldsName.Dimensao2, FieldsDescription.Dimensao2, 8);
        readonly TableAdapterField _Dimensao3 = new TableAdapterField(FieldsName.Dimensao3, FieldsDescription.Dimensao3, 8);
        readonly TableAdapterField _Dimensao4 = new TableAdapterField(FieldsName.Dimensao4, FieldsDescription.Dimensao4, 8);
        readonly TableAdapterField _Dimensao5 = new TableAdapterField(FieldsName.Dimensao5, FieldsDescription.Dimensao5, 8);
        readonly TableAdapterField _CodigoProjeto = new TableAdapterField(FieldsName.CodigoProjeto, FieldsDescription.CodigoProjeto, 25);
        /// <summary>
        /// PIS and COFINS each get four columns of the same shape: account and partner code for the
        /// debit side and for the credit side, all with 20.
        /// </summary>
        readonly TableAdapterField _CodigoContaDebitoPIS = new TableAdapterField(FieldsName.CodigoContaDebitoPIS, FieldsDescription.CodigoContaDebitoPIS, 20);
        readonly TableAdapterField _CodigoParceiroDebitoPIS = new TableAdapterField(FieldsName.CodigoParceiroDebitoPIS, FieldsDescription.CodigoParceiroDebitoPIS, 20);
        readonly TableAdapterField _CodigoContaCreditoPIS = new TableAdapterField(FieldsName.CodigoContaCreditoPIS, FieldsDescription.CodigoContaCreditoPIS, 20);
        readonly TableAdapterField _CodigoParceiroCreditoPIS = new TableAdapterField(FieldsName.CodigoParceiroCreditoPIS, FieldsDescription.CodigoParceiroCreditoPIS, 20);
        readonly TableAdapterField _CodigoContaDebitoCOFINS = new TableAdapterField(FieldsName.CodigoContaDebitoCOFINS, FieldsDescription.CodigoContaDebitoCOFINS, 20);
        readonly TableAdapterField _CodigoParceiroDebitoCOFINS = new TableAdapterField(FieldsName.CodigoParceiroDebitoCOFINS, FieldsDescription.CodigoParceiroDebitoCOFINS, 20);
        readonly TableAdapterField _CodigoContaCreditoCOFINS = new TableAdapterField(FieldsName.CodigoContaCreditoCOFINS, FieldsDescription.CodigoContaCreditoCOFINS, 20);
        readonly TableAdapterField _CodigoParceiroCreditoCOFINS = new TableAdapterField(FieldsName.CodigoParceiroCreditoCOFINS, FieldsDescription.CodigoParceiroCreditoCOFINS, 20);
        /// <summary>
        /// Estado gets 5, the smallest number among the string columns here.
        /// </summary>
        readonly TableAdapterField _Estado = new TableAdapterField(FieldsName.Estado, FieldsDescription.Estado, 5);

        /// <summary>
        /// Properties are pure pass-throughs: no check or default is applied in this class, so any
        /// conversion of an empty or missing value happens in GetInt32 or GetString.
        /// </summary>
        public int Id { get => _Id.GetInt32(); set => _Id.Value = value; }
        public int CenarioContabilizacaoPISCOFINSId { get => _CenarioContabilizacaoPISCOFINSId.GetInt32(); set => _CenarioContabilizacaoPISCOFINSId.Value = value; }
        public int CampoApuracao { get => _CampoApuracao.GetInt32(); set => _CampoApuracao.Value = value; }
        /// <summary>
        /// String properties follow the same pattern through GetString; setting one replaces the
        /// field's Value directly.
        /// </summary>
        public string Observacoes { get => _Observacoes.GetString(); set => _Observacoes.Value = value; }
        public string Dimensao1 { get => _Dimensao1.GetString(); set => _Dimensao1.Value = value; }
        public string Dimensao2 { get => _Dimensao2.GetString(); set => _Dimensao2.Value = value; }
        public string Dimensao3 { get => _Dimensao3.GetString(); set => _Dimensao3.Value = value; }
        public string Dimensao4 { get => _Dimensao4.GetString(); set => _Dimensao4.Value = value; }
        public string Dimensao5 { get => _Dimensao5.GetString(); set => _Dimensao5.Value = value; }
        public string CodigoProjeto { get => _CodigoProjeto.GetString(); set => _CodigoProjeto.Value = value; }
        public string CodigoContaDebitoPIS { get => _CodigoContaDebitoPIS.GetString(); set => _CodigoContaDebitoPIS.Value = value; }
        public string CodigoParceiroDebitoPIS { get => _CodigoParceiroDebitoPIS.GetString(); set => _CodigoParceiroDebitoPIS.Value = value; }
        public string CodigoContaCreditoPIS { get => _CodigoContaCreditoPIS.GetString(); set => _CodigoContaCreditoPIS.Value = value; }
        public string CodigoParceiroCreditoPIS { get => _CodigoParceiroCreditoPIS.GetString(); set => _CodigoParceiroCreditoPIS.Value = value; }
        public string CodigoContaDebitoCOFINS { get => _CodigoContaDebitoCOFINS.GetString(); set => _CodigoContaDebitoCOFINS.Value = value; }
        public string CodigoParceiroDebitoCOFINS { get => _CodigoParceiroDebitoCOFINS.GetString(); set => _CodigoParceiroDebitoCOFINS.Value = value; }
        public string CodigoContaCreditoCOFINS { get => _CodigoContaCreditoCOFINS.GetString(); set => _CodigoContaCreditoCOFINS.Value = value; }
        public string CodigoParceiroCreditoCOFINS { get => _CodigoParceiroCreditoCOFINS.GetString(); set => _CodigoParceiroCreditoCOFINS.Value = value; }
        public string Estado { get => _Estado.GetString(); set => _Estado.Value = value; }

        /// <summary>
        /// Holds the table name that the constructor passes to the base, kept as a static readonly
        /// string in its own struct.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CenarioContabilizacaoPISCOFINSLinha";
        }

        /// <summary>
        /// Column names handed to each TableAdapterField as its first argument; each string equals
        /// its member name, so renaming a member does not rename the column unless the string
        /// changes too.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string CenarioContabilizacaoPISCOFINSId = "CenarioContabilizacaoPISCOFINSId";
            public static readonly string CampoApuracao = "CampoApuracao";
            public static readonly string Observacoes = "Observacoes";
            public static readonly string Dimensao1 = "Dimensao1";
            public static readonly string Dimensao2 = "Dimensao2";
            public static readonly string Dimensao3 = "Dimensao3";
            public static readonly string Dimensao4 = "Dimensao4";
            public static readonly string Dimensao5 = "Dimensao5";
            public static readonly string CodigoProjeto = "CodigoProjeto";
            public static readonly string CodigoContaDebitoPIS = "CodigoContaDebitoPIS";
            public static readonly string CodigoParceiroDebitoPIS = "CodigoParceiroDebitoPIS";
            public static readonly string CodigoContaCreditoPIS = "CodigoContaCreditoPIS";
            public static readonly string CodigoParceiroCreditoPIS = "CodigoParceiroCreditoPIS";
            public static readonly string CodigoContaDebitoCOFINS = "CodigoContaDebitoCOFINS";
            public static readonly string CodigoParceiroDebitoCOFINS = "CodigoParceiroDebitoCOFINS";
            public static readonly string CodigoContaCreditoCOFINS = "CodigoContaCreditoCOFINS";
            public static readonly string CodigoParceiroCreditoCOFINS = "CodigoParceiroCreditoCOFINS";
            public static readonly string Estado = "Estado";
        }

        /// <summary>
        /// Captions handed to each TableAdapterField as its second argument. They are kept apart
        /// from FieldsName, so a caption can change without changing any column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string CenarioContabilizacaoPISCOFINSId = "Nº Cenário Contabilização";
            public static readonly string CampoApuracao = "Campo Apuração";
            public static readonly string Observacoes = "Observações";
            public static readonly string Dimensao1 = "Dimensão 1";
            public static readonly string Dimensao2 = "Dimensão 2";
            public static readonly string Dimensao3 = "Dimensão 3";
            public static readonly string Dimensao4 = "Dimensão 4";
            public static readonly string Dimensao5 = "Dimensão 5";
            public static readonly string CodigoProjeto = "Projeto";
            public static readonly string CodigoContaDebitoPIS = "Código Conta Débito PIS";
            public static readonly string CodigoParceiroDebitoPIS = "Código Parceiro Débito PIS";
            public static readonly string CodigoContaCreditoPIS = "Código Conta Crédito PIS";
            public static readonly string CodigoParceiroCreditoPIS = "Código Parceiro Crédito PIS";
            public static readonly string CodigoContaDebitoCOFINS = "Código Conta Débito COFINS";
            public static readonly string CodigoParceiroDebitoCOFINS = "Código Parceiro Débito COFINS";
            public static readonly string CodigoContaCreditoCOFINS = "Código Conta Crédito COFINS";
            public static readonly string CodigoParceiroCreditoCOFINS = "Código Parceiro Crédito COFINS";
            public static readonly string Estado = "Estado";
        }
    }
}
