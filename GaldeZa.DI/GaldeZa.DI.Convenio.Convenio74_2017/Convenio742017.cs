/*
 * Maps one row of the Convenio742017 table, a single invoice line of a period. The nested structs
 * give the column names and display labels. Each TableAdapterField pairs a name with its label and
 * its type or length, and each property reads and writes through its field with a typed getter.
 * Rows are tied to their period by PeriodoId, which Convenio742017Periodo uses both to query the
 * rows and to stamp them before saving. Convenio742017Servicos fills the rows from model 21/22
 * notes.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Convenio.Convenio74_2017
{
    public class Convenio742017 : TableAdapter
    {
        /// <summary>
        /// Table name handed to the TableAdapter base by the constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Convenio742017";
        }

        /// <summary>
        /// Column names used by the field declarations, and PeriodoId also serves as the filter key
        /// in Convenio742017Periodo's query; renaming one changes which column is read or written.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string CpfCnpjEmitente = "CpfCnpjEmitente";
            public static readonly string CpfCnpjDestinatario = "CpfCnpjDestinatario";
            public static readonly string InscricaoEstadual = "InscricaoEstadual";
            public static readonly string RazaoSocial = "RazaoSocial";
            public static readonly string UF = "UF";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string ModeloNf = "ModeloNf";
            public static readonly string SerieNf = "SerieNf";
            public static readonly string NumeroNf = "NumeroNf";
            public static readonly string CodAutomacaoDigital = "CodAutomacaoDigital";
            public static readonly string NumeroFaturaComercial = "NumeroFaturaComercial";
            public static readonly string TerminalTelefonicoPrincipal = "TerminalTelefonicoPrincipal";
            public static readonly string TerminalTelefonico = "TerminalTelefonico";
            public static readonly string ValorDaFatura = "ValorDaFatura";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Human-readable labels paired with each column in the field declarations; they differ
        /// from the column names only in wording.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string CpfCnpjEmitente = "CPF/CNPJ Emitente";
            public static readonly string CpfCnpjDestinatario = "CPF/CNPJ Destinatário";
            public static readonly string InscricaoEstadual = "IE";
            public static readonly string RazaoSocial = "Razão Social";
            public static readonly string UF = "UF";
            public static readonly string DataEmissao = "Data Emissão";
            public static readonly string ModeloNf = "Modelo";
            public static readonly string SerieNf = "Serie";
            public static readonly string NumeroNf = "Número";
            public static readonly string CodAutomacaoDigital = "Cod. Automação Digital";
            public static readonly string NumeroFaturaComercial = "Núm. Fatura Comercial";
            public static readonly string TerminalTelefonicoPrincipal = "Terminal Telefônico Principal";
            public static readonly string TerminalTelefonico = "Terminal Telefônico";
            public static readonly string ValorDaFatura = "Valor Da Fatura";
            public static readonly string ObjType = "ObjType";
        }

        /// <summary>
        /// Id is the only field declared with the extra size and flag arguments.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id,
            FieldsDescription.Id, DbType.Int32, 11, 0,
            true, true);

        /// <summary>
        /// Holds the owning Convenio742017Periodo's Id; SalvarConvenio there sets it on every row
        /// before saving.
        /// </summary>
        readonly TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId,
            FieldsDescription.PeriodoId, DbType.Int32);

        /// <summary>
        /// Stored at length 20, while the exported column for this value is 14 wide.
        /// </summary>
        readonly TableAdapterField m_CpfCnpjEmitente = new TableAdapterField(FieldsName.CpfCnpjEmitente,
            FieldsDescription.CpfCnpjEmitente, 20);

        readonly TableAdapterField m_CpfCnpjDestinatario = new TableAdapterField(FieldsName.CpfCnpjDestinatario,
            FieldsDescription.CpfCnpjDestinatario, 20);

        /// <summary>
        /// IE is stored at 20 but exported at 14; the service uppercases it before storing.
        /// </summary>
        readonly TableAdapterField m_InscricaoEstadual = new TableAdapterField(FieldsName.InscricaoEstadual,
            FieldsDescription.InscricaoEstadual, 20);

        /// <summary>
        /// Length 35 matches the width of the exported razão social column.
        /// </summary>
        readonly TableAdapterField m_RazaoSocial = new TableAdapterField(FieldsName.RazaoSocial,
            FieldsDescription.RazaoSocial, 35);

        readonly TableAdapterField m_UF = new TableAdapterField(FieldsName.UF,
            FieldsDescription.UF, 2);

        /// <summary>
        /// Set from the note's DocLanc and rendered as ddMMyyyy in the export.
        /// </summary>
        readonly TableAdapterField m_DataEmissao = new TableAdapterField(FieldsName.DataEmissao,
            FieldsDescription.DataEmissao, DbType.DateTime);

        /// <summary>
        /// Stored as an integer; Convenio742017Servicos converts the note's Model to int to fill
        /// it.
        /// </summary>
        readonly TableAdapterField m_ModeloNf = new TableAdapterField(FieldsName.ModeloNf,
            FieldsDescription.ModeloNf, DbType.Int32);

        /// <summary>
        /// Set from the note's ObjType but not written by BlocoConvenio742017.
        /// </summary>
        readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType,
            FieldsDescription.ObjType, DbType.Int32);

        readonly TableAdapterField m_SerieNf = new TableAdapterField(FieldsName.SerieNf,
            FieldsDescription.SerieNf, 3);

        /// <summary>
        /// Numeric in the export but kept here as text of length 9; the service fills it from the
        /// note's DocEntry.
        /// </summary>
        readonly TableAdapterField m_NumeroNf = new TableAdapterField(FieldsName.NumeroNf,
            FieldsDescription.NumeroNf, 9);

        /// <summary>
        /// Length 32 matches the export column; the service fills it from the note's ChaveDeAcesso.
        /// </summary>
        readonly TableAdapterField m_CodAutomacaoDigital = new TableAdapterField(FieldsName.CodAutomacaoDigital,
            FieldsDescription.CodAutomacaoDigital, 32);

        /// <summary>
        /// Filled from the note's Serial converted to text.
        /// </summary>
        readonly TableAdapterField m_NumeroFaturaComercial = new TableAdapterField(FieldsName.NumeroFaturaComercial,
            FieldsDescription.NumeroFaturaComercial, 20);

        /// <summary>
        /// Both terminal columns are 12 long, as are their export columns.
        /// </summary>
        readonly TableAdapterField m_TerminalTelefonicoPrincipal = new TableAdapterField(FieldsName.TerminalTelefonicoPrincipal,
            FieldsDescription.TerminalTelefonicoPrincipal, 12);

        readonly TableAdapterField m_TerminalTelefonico = new TableAdapterField(FieldsName.TerminalTelefonico,
            FieldsDescription.TerminalTelefonico, 12);

        /// <summary>
        /// Filled from the B1 invoice's DocTotal and exported in a 12-wide numeric column.
        /// </summary>
        readonly TableAdapterField m_ValorDaFatura = new TableAdapterField(FieldsName.ValorDaFatura,
            FieldsDescription.ValorDaFatura, DbType.Decimal);

        /// <summary>
        /// Builds an empty row for the Convenio742017 table; values arrive through the properties.
        /// </summary>
        public Convenio742017()
            : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Each property below reads its field through the getter that matches the declared type,
        /// and its setter stores the value back in the same field.
        /// </summary>
        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        public int PeriodoId
        {
            get { return this.m_PeriodoId.GetInt32(); }
            set { this.m_PeriodoId.Value = value; }
        }

        public string CpfCnpjEmitente
        {
            get { return this.m_CpfCnpjEmitente.GetString(); }
            set { this.m_CpfCnpjEmitente.Value = value; }
        }

        public string CpfCnpjDestinatario
        {
            get { return this.m_CpfCnpjDestinatario.GetString(); }
            set { this.m_CpfCnpjDestinatario.Value = value; }
        }

        public string InscricaoEstadual
        {
            get { return this.m_InscricaoEstadual.GetString(); }
            set { this.m_InscricaoEstadual.Value = value; }
        }

        public string RazaoSocial
        {
            get { return this.m_RazaoSocial.GetString(); }
            set { this.m_RazaoSocial.Value = value; }
        }

        public string UF
        {
            get { return this.m_UF.GetString(); }
            set { this.m_UF.Value = value; }
        }

        public DateTime DataEmissao
        {
            get { return this.m_DataEmissao.GetDateTime(); }
            set { this.m_DataEmissao.Value = value; }
        }

        public int ModeloNf
        {
            get { return this.m_ModeloNf.GetInt32(); }
            set { this.m_ModeloNf.Value = value; }
        }

        public int ObjType
        {
            get { return this.m_ObjType.GetInt32(); }
            set { this.m_ObjType.Value = value; }
        }

        public string SerieNf
        {
            get { return this.m_SerieNf.GetString(); }
            set { this.m_SerieNf.Value = value; }
        }

        public string NumeroNf
        {
            get { return this.m_NumeroNf.GetString(); }
            set { this.m_NumeroNf.Value = value; }
        }

        public string CodAutomacaoDigital
        {
            get { return this.m_CodAutomacaoDigital.GetString(); }
            set { this.m_CodAutomacaoDigital.Value = value; }
        }

        public string NumeroFaturaComercial
        {
            get { return this.m_NumeroFaturaComercial.GetString(); }
            set { this.m_NumeroFaturaComercial.Value = value; }
        }

        public string TerminalTelefonicoPrincipal
        {
            get { return this.m_TerminalTelefonicoPrincipal.GetString(); }
            set { this.m_TerminalTelefonicoPrincipal.Value = value; }
        }

        public string TerminalTelefonico
        {
            get { return this.m_TerminalTelefonico.GetString(); }
            set { this.m_TerminalTelefonico.Value = value; }
        }

        /// <summary>
        /// Decimal, unlike the other numeric properties, which are int.
        /// </summary>
        public decimal ValorDaFatura
        {
            get { return this.m_ValorDaFatura.GetDecimal(); }
            set { this.m_ValorDaFatura.Value = value; }
        }

    }
}
