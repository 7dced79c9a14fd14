/*
 * Two table adapters map the AlteracaoParticipantePeriodo and AlteracaoParticipante tables, each
 * property reading and writing its column through a private TableAdapterField. A period owns its
 * change rows through AlteracaoParticipante.AlteracaoParticipantePeriodoId. The period's
 * Participantes list is filled only on request: FillLines queries the child table for rows whose
 * period id equals this period's Id. So Id and DBName must hold the period's values before
 * FillLines runs, and until then Participantes is just the empty list the constructor creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal
{
    /// <summary>Período de alterações cadastrais dos participantes de uma entidade (registro 0175), par de AlteracaoItemPeriodo.</summary>
    public class AlteracaoParticipantePeriodo : TableAdapter
    {
        /// <summary>
        /// Column names shared by the field declarations below and by query code, so a renamed
        /// column needs only this string changed.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        /// <summary>
        /// Table name handed to the TableAdapter base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "AlteracaoParticipantePeriodo";
        }

        /// <summary>
        /// Id is the only field in this class built with the extra 11, 0, true, true arguments; the
        /// other columns use the shorter DbType overload.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, "Nº", DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, "Entidade", DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, "Data Inicial", DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, "Data Final", DbType.DateTime);

        /// <summary>
        /// Starts Participantes as an empty list so code reading it before FillLines gets no null.
        /// </summary>
        public AlteracaoParticipantePeriodo() : base(Definition.TableName)
        {
            Participantes = new List<AlteracaoParticipante>();
        }

        /// <summary>
        /// Each property is a thin pass-through: the getter converts the stored field value with
        /// GetInt32 or GetDateTime, and the setter stores the value as given.
        /// </summary>
        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public int EntidadeId { get { return m_EntidadeId.GetInt32(); } set { m_EntidadeId.Value = value; } }
        public DateTime DataInicial { get { return m_DataInicial.GetDateTime(); } set { m_DataInicial.Value = value; } }
        public DateTime DataFinal { get { return m_DataFinal.GetDateTime(); } set { m_DataFinal.Value = value; } }

        /// <summary>
        /// Not backed by a TableAdapterField, unlike the properties above; FillLines fills it, and
        /// it can also be assigned directly.
        /// </summary>
        public List<AlteracaoParticipante> Participantes { get; set; }

        /// <summary>
        /// Loads this period's change rows. A new AlteracaoParticipante is built only as the
        /// query's template and column source, with DBName copied so the query uses the same
        /// database as this period.
        /// </summary>
        public void FillLines()
        {
            var participante = new AlteracaoParticipante { DBName = DBName };
            var query = new TableQuery(participante, true);
            // Id is read here at call time, so it must already hold the period's key when
            // FillLines is called.
            query.Where.Add(new QueryParam(participante.Collumns[AlteracaoParticipante.FieldsName.AlteracaoParticipantePeriodoId], Id));
            // Replaces the list instead of adding to it, so calling FillLines again reloads the
            // rows rather than duplicating them.
            Participantes = FillCollection<AlteracaoParticipante>(query);
        }
    }

    /// <summary>Alteração cadastral de um participante: o valor antigo e o atual de cada campo do registro 0150.</summary>
    public class AlteracaoParticipante : TableAdapter
    {
        /// <summary>
        /// Only the key and date columns have names here; the old and new value columns below pass
        /// their names as literals.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string AlteracaoParticipantePeriodoId = "AlteracaoParticipantePeriodoId";
            public static readonly string CardCode = "CardCode";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
        }

        public struct Definition
        {
            public static readonly string TableName = "AlteracaoParticipante";
        }

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, "Nº", DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Foreign key to AlteracaoParticipantePeriodo.Id; FillLines on the period filters on this
        /// column.
        /// </summary>
        private readonly TableAdapterField m_AlteracaoParticipantePeriodoId = new TableAdapterField(FieldsName.AlteracaoParticipantePeriodoId, "AlteracaoParticipantePeriodo", DbType.Int32);
        /// <summary>
        /// Text columns use the overload that takes a length instead of a DbType and are read back
        /// with GetString.
        /// </summary>
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, "Código do Parceiro", 60);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, "Data Inicial", DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, "Data Final", DbType.DateTime);
        /// <summary>
        /// From here each cadastral field comes as an Atual/Antigo pair with the same type and
        /// length in both, so the old and new values of one change are stored alike.
        /// </summary>
        private readonly TableAdapterField m_CardNameAtual = new TableAdapterField("CardNameAtual", "Nome Atual", 200);
        private readonly TableAdapterField m_CardNameAntigo = new TableAdapterField("CardNameAntigo", "Nome Antigo", 200);
        /// <summary>
        /// Country is the one pair stored as an integer, read with GetInt32, while the other pairs
        /// are text.
        /// </summary>
        private readonly TableAdapterField m_PaisAtual = new TableAdapterField("PaisAtual", "País Atual", DbType.Int32);
        private readonly TableAdapterField m_PaisAntigo = new TableAdapterField("PaisAntigo", "País Antigo", DbType.Int32);
        private readonly TableAdapterField m_CnpjAtual = new TableAdapterField("CnpjAtual", "CNPJ Atual", 30);
        private readonly TableAdapterField m_CnpjAntigo = new TableAdapterField("CnpjAntigo", "CNPJ Antigo", 30);
        private readonly TableAdapterField m_CpfAtual = new TableAdapterField("CpfAtual", "CPF Atual", 30);
        private readonly TableAdapterField m_CpfAntigo = new TableAdapterField("CpfAntigo", "CPF Antigo", 30);
        private readonly TableAdapterField m_MunicipioAtual = new TableAdapterField("MunicipioAtual", "Município Atual", 10);
        private readonly TableAdapterField m_MunicipioAntigo = new TableAdapterField("MunicipioAntigo", "Município Antigo", 10);
        private readonly TableAdapterField m_SuframaAtual = new TableAdapterField("SuframaAtual", "Suframa Atual", 20);
        private readonly TableAdapterField m_SuframaAntigo = new TableAdapterField("SuframaAntigo", "Suframa Antigo", 20);
        private readonly TableAdapterField m_EnderecoAtual = new TableAdapterField("EnderecoAtual", "Endereço Atual", 100);
        private readonly TableAdapterField m_EnderecoAntigo = new TableAdapterField("EnderecoAntigo", "Endereço Antigo", 100);
        private readonly TableAdapterField m_NumeroAtual = new TableAdapterField("NumeroAtual", "Número Atual", 100);
        private readonly TableAdapterField m_NumeroAntigo = new TableAdapterField("NumeroAntigo", "Número Antigo", 100);
        private readonly TableAdapterField m_BairroAtual = new TableAdapterField("BairroAtual", "Bairro Atual", 100);
        private readonly TableAdapterField m_BairroAntigo = new TableAdapterField("BairroAntigo", "Bairro Antigo", 100);

        /// <summary>
        /// Unlike the period, this class holds no child list, so the constructor only names the
        /// table.
        /// </summary>
        public AlteracaoParticipante() : base(Definition.TableName) { }

        public int Id { get { return m_Id.GetInt32(); } set { m_Id.Value = value; } }
        public int AlteracaoParticipantePeriodoId { get { return m_AlteracaoParticipantePeriodoId.GetInt32(); } set { m_AlteracaoParticipantePeriodoId.Value = value; } }
        public string CardCode { get { return m_CardCode.GetString(); } set { m_CardCode.Value = value; } }
        public DateTime DataInicial { get { return m_DataInicial.GetDateTime(); } set { m_DataInicial.Value = value; } }
        public DateTime DataFinal { get { return m_DataFinal.GetDateTime(); } set { m_DataFinal.Value = value; } }
        public string CardNameAtual { get { return m_CardNameAtual.GetString(); } set { m_CardNameAtual.Value = value; } }
        public string CardNameAntigo { get { return m_CardNameAntigo.GetString(); } set { m_CardNameAntigo.Value = value; } }
        public int PaisAtual { get { return m_PaisAtual.GetInt32(); } set { m_PaisAtual.Value = value; } }
        public int PaisAntigo { get { return m_PaisAntigo.GetInt32(); } set { m_PaisAntigo.Value = value; } }
        public string CnpjAtual { get { return m_CnpjAtual.GetString(); } set { m_CnpjAtual.Value = value; } }
        public string CnpjAntigo { get { return m_CnpjAntigo.GetString(); } set { m_CnpjAntigo.Value = value; } }
        public string CpfAtual { get { return m_CpfAtual.GetString(); } set { m_CpfAtual.Value = value; } }
        public string CpfAntigo { get { return m_CpfAntigo.GetString(); } set { m_CpfAntigo.Value = value; } }
        public string MunicipioAtual { get { return m_MunicipioAtual.GetString(); } set { m_MunicipioAtual.Value = value; } }
        public string MunicipioAntigo { get { return m_MunicipioAntigo.GetString(); } set { m_MunicipioAntigo.Value = value; } }
        public string SuframaAtual { get { return m_SuframaAtual.GetString(); } set { m_SuframaAtual.Value = value; } }
        public string SuframaAntigo { get { return m_SuframaAntigo.GetString(); } set { m_SuframaAntigo.Value = value; } }
        public string EnderecoAtual { get { return m_EnderecoAtual.GetString(); } set { m_EnderecoAtual.Value = value; } }
        public string EnderecoAntigo { get { return m_EnderecoAntigo.GetString(); } set { m_EnderecoAntigo.Value = value; } }
        public string NumeroAtual { get { return m_NumeroAtual.GetString(); } set { m_NumeroAtual.Value = value; } }
        public string NumeroAntigo { get { return m_NumeroAntigo.GetString(); } set { m_NumeroAntigo.Value = value; } }
        public string BairroAtual { get { return m_BairroAtual.GetString(); } set { m_BairroAtual.Value = value; } }
        public string BairroAntigo { get { return m_BairroAntigo.GetString(); } set { m_BairroAntigo.Value = value; } }
    }
}
