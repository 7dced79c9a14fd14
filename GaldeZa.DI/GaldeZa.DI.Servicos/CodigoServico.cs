/*
 * Represents a row of the CodigoServicoNumero table that links an item code, within an entity, to
 * service-tax data such as the service code, activity, CNAE, NBS, IBPT percentage and ISS due day,
 * each stored in a TableAdapterField. CarregarArquivoExcel turns a DataTable into new
 * CodigoServico objects that are not saved, reading columns by their FieldsDescription labels.
 * Every add and update goes through one handler, attached in the constructor, which runs
 * ValidateFields and then ValidateDuplicate. ValidateDuplicate queries the same table through the
 * base's FillCollection. The copy constructor attaches those handlers before copying values in
 * with CopyBy.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TaxOne.Tipos;

namespace GaldeZa.DI.Servicos
{
    public class CodigoServico : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the trailing true, true arguments. ValidateDuplicate
        /// uses it to leave the current row out of the duplicate search.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// EntidadeId scopes uniqueness, so the same ItemCode may appear under different entities.
        /// CarregarArquivoExcel never sets it.
        /// </summary>
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// ItemCode is required by ValidateFields and is the second part of the duplicate key.
        /// </summary>
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 40);
        private readonly TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);
        private readonly TableAdapterField m_State = new TableAdapterField(FieldsName.State, FieldsDescription.State, 3);
        private readonly TableAdapterField m_CountyName = new TableAdapterField(FieldsName.CountyName, FieldsDescription.CountyName, 100);
        private readonly TableAdapterField m_CountyId = new TableAdapterField(FieldsName.CountyId, FieldsDescription.CountyId, DbType.Int32);
        /// <summary>
        /// NumeroCodigoServico is the other field that ValidateFields requires.
        /// </summary>
        private readonly TableAdapterField m_NumeroCodigoServico = new TableAdapterField(FieldsName.NumeroCodigoServico, FieldsDescription.NumeroCodigoServico, 30);
        private readonly TableAdapterField m_NumeroCodigoAtividade = new TableAdapterField(FieldsName.NumeroCodigoAtividade, FieldsDescription.NumeroCodigoAtividade, 100);
        private readonly TableAdapterField m_CodigoCTISS = new TableAdapterField(FieldsName.CodigoCTISS, FieldsDescription.CodigoCTISS, 20);
        private readonly TableAdapterField m_DescricaoCnae = new TableAdapterField(FieldsName.DescricaoCnae, FieldsDescription.DescricaoCnae, 1000);
        private readonly TableAdapterField m_CodigoCnae = new TableAdapterField(FieldsName.CodigoCnae, FieldsDescription.CodigoCnae, 200);
        private readonly TableAdapterField m_DescricaoServico = new TableAdapterField(FieldsName.DescricaoServico, FieldsDescription.DescricaoServico, 200);
        /// <summary>
        /// CodigoNBS is stored as Int32, but on import it arrives as text and is converted with
        /// To&lt;int&gt;.
        /// </summary>
        private readonly TableAdapterField m_CodigoNBS = new TableAdapterField(FieldsName.CodigoNBS, FieldsDescription.CodigoNBS, DbType.Int32);
        private readonly TableAdapterField m_DescricaoNBS = new TableAdapterField(FieldsName.DescricaoNBS, FieldsDescription.DescricaoNBS, 300);
        /// <summary>
        /// PercentualIBPT is Decimal and is filled on import by To&lt;decimal&gt; from a text cell.
        /// </summary>
        private readonly TableAdapterField m_PercentualIBPT = new TableAdapterField(FieldsName.PercentualIBPT, FieldsDescription.PercentualIBPT, DbType.Decimal);
        private readonly TableAdapterField m_DescricaoTributacaoMunicipio = new TableAdapterField(FieldsName.DescricaoTributacaoMunicipio, FieldsDescription.DescricaoTributacaoMunicipio, 200);
        /// <summary>
        /// DiaVencimentoIss is Int16, which matches the short property and the To&lt;short&gt;
        /// conversion on import.
        /// </summary>
        private readonly TableAdapterField m_DiaVencimentoIss = new TableAdapterField(FieldsName.DiaVencimentoIss, FieldsDescription.DiaVencimentoIss, DbType.Int16);
        /// <summary>
        /// This flag and ConsiderarBeneficioFiscal are both read from text cells with
        /// To&lt;bool&gt; when loading a spreadsheet.
        /// </summary>
        private readonly TableAdapterField m_NaoEnviarDiaVencimentoIss = new TableAdapterField(FieldsName.NaoEnviarDiaVencimentoIss, FieldsDescription.NaoEnviarDiaVencimentoIss, DbType.Boolean);
        private readonly TableAdapterField m_DescCodigoServico = new TableAdapterField(FieldsName.DescCodigoServico, FieldsDescription.DescCodigoServico, 1000);
        private readonly TableAdapterField m_ConsiderarBeneficioFiscal = new TableAdapterField(FieldsName.ConsiderarBeneficioFiscal, FieldsDescription.ConsiderarBeneficioFiscal, DbType.Boolean);
        private readonly TableAdapterField m_NumeroDoBeneficioMunicipal = new TableAdapterField(FieldsName.NumeroDoBeneficioMunicipal, FieldsDescription.NumeroDoBeneficioMunicipal, 14);
        private readonly TableAdapterField m_IndicadorDaOperacao = new TableAdapterField(FieldsName.IndicadorDaOperacao, FieldsDescription.IndicadorDaOperacao, 6);

        /// <summary>
        /// TableName is what the constructor passes to the base TableAdapter as its table name.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "CodigoServicoNumero";
        }

        /// <summary>
        /// Each value here is passed as the name argument of the matching TableAdapterField.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string State = "State";
            public static readonly string CountyId = "CountyId";
            public static readonly string CountyName = "CountyName";
            public static readonly string NumeroCodigoServico = "NumeroCodigoServico";
            public static readonly string NumeroCodigoAtividade = "NumeroCodigoAtividade";
            public static readonly string CodigoCTISS = "CodigoCTISS";
            public static readonly string CodigoCnae = "CodigoCnae";
            public static readonly string DescricaoCnae = "DescricaoCnae";
            public static readonly string DescricaoServico = "DescricaoServico";
            public static readonly string CodigoNBS = "CodigoNBS";
            public static readonly string DescricaoNBS = "DescricaoNBS";
            public static readonly string PercentualIBPT = "PercentualIBPT";
            public static readonly string DescricaoTributacaoMunicipio = "DescricaoTributacaoMunicipio";
            public static readonly string DiaVencimentoIss = "DiaVencimentoIss";
            public static readonly string NaoEnviarDiaVencimentoIss = "NaoEnviarDiaVencimentoIss";
            public static readonly string DescCodigoServico = "DescCodigoServico";
            public static readonly string ConsiderarBeneficioFiscal = "ConsiderarBeneficioFiscal";
            public static readonly string NumeroDoBeneficioMunicipal = "NumeroDoBeneficioMunicipal";
            public static readonly string IndicadorDaOperacao = "IndicadorDaOperacao";
        }

        /// <summary>
        /// These labels also serve as the column headers that CarregarArquivoExcel looks up in the
        /// incoming DataTable, so editing a label changes which column is read. For example, State
        /// comes from a column titled "UF", and CountyId from one titled "Num.Município".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string ItemCode = "Cód. do Item";
            public static readonly string ItemName = "Nome do Item";
            public static readonly string State = "UF";
            public static readonly string CountyId = "Num.Município";
            public static readonly string CountyName = "Município";
            public static readonly string NumeroCodigoServico = "Num. Código Serviço";
            public static readonly string NumeroCodigoAtividade = "Código da Atividade";
            public static readonly string CodigoCTISS = "CTISS";
            public static readonly string CodigoCnae = "Código CNAE";
            public static readonly string DescricaoCnae = "Descrição do CNAE";
            public static readonly string DescricaoServico = "Descrição do Serviço da NFSe";
            public static readonly string CodigoNBS = "Código NBS";
            public static readonly string DescricaoNBS = "Descrição NBS";
            public static readonly string PercentualIBPT = "Percentual IBPT";
            public static readonly string DescricaoTributacaoMunicipio = "Descrição Tributação Municipal";
            public static readonly string DiaVencimentoIss = "Dia de Vencimento do ISS";
            public static readonly string NaoEnviarDiaVencimentoIss = "Não Enviar Dia de Vencimento do ISS";
            public static readonly string DescCodigoServico = "Descrição do Código de Serviço";
            public static readonly string ConsiderarBeneficioFiscal = "Considerar Benefício Fiscal";
            public static readonly string NumeroDoBeneficioMunicipal = "Número do Benefício Municipal";
            public static readonly string IndicadorDaOperacao = "Indicador da Operação";
        }

        /// <summary>
        /// Builds one new CodigoServico per DataRow, in row order, and returns them without saving;
        /// an empty table gives an empty list. It uses no state of the instance it is called on.
        /// Field&lt;string&gt; casts each cell, so every listed column must exist (a missing one
        /// throws) and must hold text or DBNull. Text columns fall back to string.Empty on DBNull,
        /// while numeric, boolean and the last two text columns go through To&lt;T&gt;. Id and
        /// EntidadeId are not read from the row, so the returned objects keep whatever a new
        /// adapter holds until the caller assigns them.
        /// </summary>
        public List<CodigoServico> CarregarArquivoExcel(DataTable dataTable)
        {
            var retorno = new List<CodigoServico>();

            foreach (DataRow row in dataTable.Rows)
            {
                // Each object comes from the parameterless constructor, so it carries the
                // add/update validation handlers too.
                retorno.Add(new CodigoServico
                {
                    ItemCode = row.Field<string>(FieldsDescription.ItemCode) ?? string.Empty,
                    ItemName = row.Field<string>(FieldsDescription.ItemName) ?? string.Empty,
                    State = row.Field<string>(FieldsDescription.State) ?? string.Empty,
                    CountyId = row.Field<string>(FieldsDescription.CountyId).To<int>(),
                    CountyName = row.Field<string>(FieldsDescription.CountyName) ?? string.Empty,
                    NumeroCodigoServico = row.Field<string>(FieldsDescription.NumeroCodigoServico) ?? string.Empty,
                    NumeroCodigoAtividade = row.Field<string>(FieldsDescription.NumeroCodigoAtividade) ?? string.Empty,
                    CodigoCTISS = row.Field<string>(FieldsDescription.CodigoCTISS) ?? string.Empty,
                    CodigoCnae = row.Field<string>(FieldsDescription.CodigoCnae) ?? string.Empty,
                    DescricaoCnae = row.Field<string>(FieldsDescription.DescricaoCnae) ?? string.Empty,
                    DescricaoServico = row.Field<string>(FieldsDescription.DescricaoServico) ?? string.Empty,
                    CodigoNBS = row.Field<string>(FieldsDescription.CodigoNBS).To<int>(),
                    DescricaoNBS = row.Field<string>(FieldsDescription.DescricaoNBS) ?? string.Empty,
                    PercentualIBPT = row.Field<string>(FieldsDescription.PercentualIBPT).To<decimal>(),
                    DescricaoTributacaoMunicipio = row.Field<string>(FieldsDescription.DescricaoTributacaoMunicipio) ?? string.Empty,
                    DiaVencimentoIss = row.Field<string>(FieldsDescription.DiaVencimentoIss).To<short>(),
                    NaoEnviarDiaVencimentoIss = row.Field<string>(FieldsDescription.NaoEnviarDiaVencimentoIss).To<bool>(),
                    DescCodigoServico = row.Field<string>(FieldsDescription.DescCodigoServico) ?? string.Empty,
                    ConsiderarBeneficioFiscal = row.Field<string>(FieldsDescription.ConsiderarBeneficioFiscal).To<bool>(),
                    NumeroDoBeneficioMunicipal = row.Field<string>(FieldsDescription.NumeroDoBeneficioMunicipal).To<string>(),
                    IndicadorDaOperacao = row.Field<string>(FieldsDescription.IndicadorDaOperacao).To<string>()
                });
            }

            return retorno;
        }

        /// <summary>
        /// Serves both OnBeforeAdd and OnBeforeUpdate. ValidateFields runs first, so a missing
        /// ItemCode or NumeroCodigoServico throws before the duplicate query is made.
        /// </summary>
        private void CodigoServico_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            ValidateFields();
            ValidateDuplicate();
        }
        /// <summary>
        /// Subscribes the same handler to both events, so inserts and updates share one validation
        /// path.
        /// </summary>
        public CodigoServico() : base(Definition.TableName)
        {
            OnBeforeAdd += CodigoServico_OnBeforeAdd;
            OnBeforeUpdate += CodigoServico_OnBeforeAdd;
        }
        /// <summary>
        /// Chains to this() first, so the validation handlers are attached before CopyBy fills in
        /// the values from pCodigoServico.
        /// </summary>
        public CodigoServico(CodigoServico pCodigoServico)
            : this()
        {
            CopyBy(pCodigoServico);
        }

        /// <summary>
        /// Each property reads its field through a typed getter and writes Value directly, without
        /// checks. Checks only happen in the add/update handler or in a direct call to
        /// ValidateFields.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }
        public string ItemCode
        {
            get { return m_ItemCode.GetString(); }
            set { m_ItemCode.Value = value; }
        }
        public string ItemName
        {
            get { return m_ItemName.GetString(); }
            set { m_ItemName.Value = value; }
        }
        public string State
        {
            get { return m_State.GetString(); }
            set { m_State.Value = value; }
        }
        public int CountyId
        {
            get { return m_CountyId.GetInt32(); }
            set { m_CountyId.Value = value; }
        }
        public string CountyName
        {
            get { return m_CountyName.GetString(); }
            set { m_CountyName.Value = value; }
        }
        public string NumeroCodigoServico
        {
            get { return m_NumeroCodigoServico.GetString(); }
            set { m_NumeroCodigoServico.Value = value; }
        }
        public string NumeroCodigoAtividade
        {
            get { return m_NumeroCodigoAtividade.GetString(); }
            set { m_NumeroCodigoAtividade.Value = value; }
        }
        public string CodigoCnae
        {
            get { return m_CodigoCnae.GetString(); }
            set { m_CodigoCnae.Value = value; }
        }
        public string DescricaoCnae
        {
            get { return m_DescricaoCnae.GetString(); }
            set { m_DescricaoCnae.Value = value; }
        }
        public string DescricaoServico
        {
            get { return m_DescricaoServico.GetString(); }
            set { m_DescricaoServico.Value = value; }
        }
        public int CodigoNBS
        {
            get { return m_CodigoNBS.GetInt32(); }
            set { m_CodigoNBS.Value = value; }
        }
        public string DescricaoNBS
        {
            get { return m_DescricaoNBS.GetString(); }
            set { m_DescricaoNBS.Value = value; }
        }
        public decimal PercentualIBPT
        {
            get { return m_PercentualIBPT.GetDecimal(); }
            set { m_PercentualIBPT.Value = value; }
        }
        public string DescricaoTributacaoMunicipio
        {
            get { return m_DescricaoTributacaoMunicipio.GetString(); }
            set { m_DescricaoTributacaoMunicipio.Value = value; }
        }
        public string CodigoCTISS
        {
            get { return m_CodigoCTISS.GetString(); }
            set { m_CodigoCTISS.Value = value; }
        }
        public short DiaVencimentoIss
        {
            get { return m_DiaVencimentoIss.GetInt16(); }
            set { m_DiaVencimentoIss.Value = value; }
        }
        public bool NaoEnviarDiaVencimentoIss
        {
            get { return m_NaoEnviarDiaVencimentoIss.GetBool(); }
            set { m_NaoEnviarDiaVencimentoIss.Value = value; }
        }
        public string DescCodigoServico
        {
            get { return m_DescCodigoServico.GetString(); }
            set { m_DescCodigoServico.Value = value; }
        }
        public bool ConsiderarBeneficioFiscal
        {
            get { return m_ConsiderarBeneficioFiscal.GetBoolean(); }
            set { m_ConsiderarBeneficioFiscal.Value = value; }
        }
        public string NumeroDoBeneficioMunicipal
        {
            get { return m_NumeroDoBeneficioMunicipal.GetString(); }
            set { m_NumeroDoBeneficioMunicipal.Value = value; }
        }
        public string IndicadorDaOperacao
        {
            get { return m_IndicadorDaOperacao.GetString(); }
            set { m_IndicadorDaOperacao.Value = value; }
        }
        /// <summary>
        /// Only ItemCode and NumeroCodigoServico are mandatory, and ItemCode is checked first. The
        /// first failure throws, so a record missing both reports only the ItemCode message. A
        /// value of only spaces passes, because IsNullOrEmpty rejects just null and "".
        /// </summary>
        public void ValidateFields()
        {
            if (string.IsNullOrEmpty(ItemCode))
            {
                throw new Exception("O Item de Serviço do SAP é obrigatório.");
            }

            if (string.IsNullOrEmpty(NumeroCodigoServico))
            {
                throw new Exception("O Item da LC 116 / Código de Tributação Nacional é obrigatório.");
            }
        }

        /// <summary>
        /// Looks for other rows with the same EntidadeId and ItemCode, leaving out this Id so that
        /// updating an existing row does not collide with itself. Example: updating the row with Id
        /// 5 for entity 1 and item S01 finds nothing if it is the only such row. Saving a record
        /// with a different Id for entity 1 and S01 finds row 5 and throws. Saving S01 under entity
        /// 2 is allowed.
        /// </summary>
        private void ValidateDuplicate()
        {
            var query = new TableQuery(this, false);
            query.Where.Add(new QueryParam(m_EntidadeId, eCondition.Equal, EntidadeId));
            query.Where.Add(new QueryParam(m_ItemCode, eCondition.Equal, ItemCode));
            // The Diferent condition on m_Id keeps the current record out of the match.
            query.Where.Add(new QueryParam(m_Id, eCondition.Diferent, Id));

            // FillCollection loads the matching rows, and Any only checks whether there is at
            // least one; the message names the entity and the item.
            if (FillCollection<CodigoServico>(query).Any())
                throw new Exception($"Já existe um Código de Serviço na Entidade [{EntidadeId}] com o Item [{ItemCode}].");
        }
    }
}
