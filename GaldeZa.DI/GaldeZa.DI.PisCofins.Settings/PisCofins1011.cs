/*
 * Maps one row of the PisCofins1011 table to typed properties and checks the row's values before
 * it is added or updated. Each private TableAdapterField pairs a column name from FieldsName with
 * a label from FieldsDescription, and each public property reads or writes its value through that
 * field. The constructor subscribes to the base class's OnBeforeAdd and OnBeforeUpdate events.
 * Both handlers run ValidarCampos, which collects every failed rule from Validar into one
 * dictionary and throws a single Exception if any rule failed. A second constructor builds the row
 * from a PisCofinsF100 by passing it to CopyBy after the default setup.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GaldeZa.DI.SpedContabil.SpedContabilHelpers;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Row values live only in the TableAdapterField members below, so a new column needs a field,
    /// a FieldsName entry, a FieldsDescription entry and a property, kept in step.
    /// </summary>
    public class PisCofins1011 : TableAdapter
    {
        /// <summary>
        /// The only field built with the extra numeric and boolean arguments; what they control is
        /// decided by TableAdapterField, so copy this form only for a field meant to behave like
        /// the key.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Built with the string form and a length argument of 20, so its property is a string even
        /// though the column name ends in Id; the other Id fields are Int32.
        /// </summary>
        private TableAdapterField m_ProcessoReferenciado1010Id = new TableAdapterField(FieldsName.ProcessoReferenciado1010Id, FieldsDescription.ProcessoReferenciado1010Id, 20);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);



        /// <summary>
        /// The 4 here agrees with Validar, which accepts this value only when it is empty or
        /// exactly 4 characters long.
        /// </summary>
        private TableAdapterField m_RegistroReferenciado = new TableAdapterField(FieldsName.RegistroReferenciado, FieldsDescription.RegistroReferenciado, 4);
        /// <summary>
        /// The 90 here is the same limit Validar enforces, so change both together.
        /// </summary>
        private TableAdapterField m_ChaveDocEletronico = new TableAdapterField(FieldsName.ChaveDocEletronico, FieldsDescription.ChaveDocEletronico, 90);
        private TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, FieldsDescription.CardCode, 30);
        private TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, FieldsDescription.CardName, 200);
        private TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 40);
        private TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 200);
        /// <summary>
        /// Validar treats DateTime.MinValue in this field as "not filled in".
        /// </summary>
        private TableAdapterField m_DataOperacao = new TableAdapterField(FieldsName.DataOperacao, FieldsDescription.DataOperacao, DbType.DateTime);
        /// <summary>
        /// Validar rejects zero as well as negative amounts here.
        /// </summary>
        private TableAdapterField m_ValorOperacao = new TableAdapterField(FieldsName.ValorOperacao, FieldsDescription.ValorOperacao, DbType.Decimal);
        /// <summary>
        /// CST fields are sized 2, but Validar only requires them to be non-empty and does not
        /// check their length.
        /// </summary>
        private TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 2);
        /// <summary>
        /// None of the base, rate or amount decimals is validated or computed in this class;
        /// whatever fills them must keep them consistent.
        /// </summary>
        private TableAdapterField m_BaseCalculoPis = new TableAdapterField(FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis, DbType.Decimal);
        private TableAdapterField m_AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis, FieldsDescription.AliquotaPis, DbType.Decimal);
        private TableAdapterField m_ValorPis = new TableAdapterField(FieldsName.ValorPis, FieldsDescription.ValorPis, DbType.Decimal);
        private TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 2);
        private TableAdapterField m_BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins, DbType.Decimal);
        private TableAdapterField m_AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal);
        private TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        /// <summary>
        /// The judicial-decision group repeats the regular PIS and COFINS group field for field;
        /// its two CST fields are required just like the regular ones.
        /// </summary>
        private TableAdapterField m_CstPisConfDecisaoJudicial = new TableAdapterField(FieldsName.CstPisConfDecisaoJudicial, FieldsDescription.CstPisConfDecisaoJudicial, 2);
        private TableAdapterField m_BaseCalculoPisConfDecisaoJudicial = new TableAdapterField(FieldsName.BaseCalculoPisConfDecisaoJudicial, FieldsDescription.BaseCalculoPisConfDecisaoJudicial, DbType.Decimal);
        private TableAdapterField m_AliquotaPisConfDecisaoJudicial = new TableAdapterField(FieldsName.AliquotaPisConfDecisaoJudicial, FieldsDescription.AliquotaPisConfDecisaoJudicial, DbType.Decimal);
        private TableAdapterField m_ValorPisConfDecisaoJudicial = new TableAdapterField(FieldsName.ValorPisConfDecisaoJudicial, FieldsDescription.ValorPisConfDecisaoJudicial, DbType.Decimal);
        private TableAdapterField m_CstCofinsConfDecisaoJudicial = new TableAdapterField(FieldsName.CstCofinsConfDecisaoJudicial, FieldsDescription.CstCofinsConfDecisaoJudicial, 2);
        private TableAdapterField m_BaseCalculoCofinsConfDecisaoJudicial = new TableAdapterField(FieldsName.BaseCalculoCofinsConfDecisaoJudicial, FieldsDescription.BaseCalculoCofinsConfDecisaoJudicial, DbType.Decimal);
        private TableAdapterField m_AliquotaCofinsConfDecisaoJudicial = new TableAdapterField(FieldsName.AliquotaCofinsConfDecisaoJudicial, FieldsDescription.AliquotaCofinsConfDecisaoJudicial, DbType.Decimal);
        private TableAdapterField m_ValorCofinsConfDecisaoJudicial = new TableAdapterField(FieldsName.ValorCofinsConfDecisaoJudicial, FieldsDescription.ValorCofinsConfDecisaoJudicial, DbType.Decimal);
        private TableAdapterField m_ContaAnaliticaContabil = new TableAdapterField(FieldsName.ContaAnaliticaContabil, FieldsDescription.ContaAnaliticaContabil, 30);
        /// <summary>
        /// The column name and label use the CentroCustos constants while the property is named
        /// CentroCusto, so a search for either spelling finds only part of the mapping.
        /// </summary>
        private TableAdapterField m_CentroCusto = new TableAdapterField(FieldsName.CentroCustos, FieldsDescription.CentroCustos, 30);
        /// <summary>
        /// The 255 here is the same limit Validar enforces on the property.
        /// </summary>
        private TableAdapterField m_DescricaoDocOperacao = new TableAdapterField(FieldsName.DescricaoDocOperacao, FieldsDescription.DescricaoDocOperacao, 255);

        /// <summary>
        /// Definition.TableName is passed to the base constructor and so fixes which table the
        /// adapter works against.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PisCofins1011";
        }

        /// <summary>
        /// Column names given to each TableAdapterField; the keys used in Validar's error
        /// dictionary are separate string literals with the same spelling, not references to these
        /// constants.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ProcessoReferenciado1010Id = "ProcessoReferenciado1010Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string RegistroReferenciado = "RegistroReferenciado";
            public static readonly string ChaveDocEletronico = "ChaveDocEletronico";
            public static readonly string CardCode = "CardCode";
            public static readonly string CardName = "CardName";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";
            public static readonly string DataOperacao = "DataOperacao";
            public static readonly string ValorOperacao = "ValorOperacao";
            public static readonly string CstPis = "CstPis";
            public static readonly string BaseCalculoPis = "BaseCalculoPis";
            public static readonly string AliquotaPis = "AliquotaPis";
            public static readonly string ValorPis = "ValorPis";
            public static readonly string CstCofins = "CstCofins";
            public static readonly string BaseCalculoCofins = "BaseCalculoCofins";
            public static readonly string AliquotaCofins = "AliquotaCofins";
            public static readonly string ValorCofins = "ValorCofins";
            public static readonly string CstPisConfDecisaoJudicial = "CstPisConfDecisaoJudicial";
            public static readonly string BaseCalculoPisConfDecisaoJudicial = "BaseCalculoPisConfDecisaoJudicial";
            public static readonly string AliquotaPisConfDecisaoJudicial = "AliquotaPisConfDecisaoJudicial";
            public static readonly string ValorPisConfDecisaoJudicial = "ValorPisConfDecisaoJudicial";
            public static readonly string CstCofinsConfDecisaoJudicial = "CstCofinsConfDecisaoJudicial";
            public static readonly string BaseCalculoCofinsConfDecisaoJudicial = "BaseCalculoCofinsConfDecisaoJudicial";
            public static readonly string AliquotaCofinsConfDecisaoJudicial = "AliquotaCofinsConfDecisaoJudicial";
            public static readonly string ValorCofinsConfDecisaoJudicial = "ValorCofinsConfDecisaoJudicial";
            public static readonly string ContaAnaliticaContabil = "ContaAnaliticaContabil";
            public static readonly string CentroCustos = "CentroCustos";
            public static readonly string DescricaoDocOperacao = "DescricaoDocOperacao";
        }

        /// <summary>
        /// Labels paired with each column in the field constructors; the error messages in Validar
        /// carry their own wording and do not read from here.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string ProcessoReferenciado1010Id = "ProcessoReferenciado1010Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string PisCofinsSettingId = "Id Configuração Contribuições";
            public static readonly string RegistroReferenciado = "Registro Referenciado";
            public static readonly string ChaveDocEletronico = "Chave do Documento Eletrônico";
            public static readonly string CardCode = "Código do Parceiro";
            public static readonly string CardName = "Nome do Parceiro";
            public static readonly string ItemCode = "Código do Item";
            public static readonly string ItemName = "Descrição do Item";
            public static readonly string DataOperacao = "Data da Operção";
            public static readonly string ValorOperacao = "Valor da Operação";
            public static readonly string CstPis = "CST do PIS";
            public static readonly string BaseCalculoPis = "Base de Cálculo do PIS";
            public static readonly string AliquotaPis = "Alíquota do PIS";
            public static readonly string ValorPis = "Valor do PIS";
            public static readonly string CstCofins = "CST do COFINS";
            public static readonly string BaseCalculoCofins = "Base de Cálculo do COFINS";
            public static readonly string AliquotaCofins = "Alíquota do COFINS";
            public static readonly string ValorCofins = "Valor do COFINS";
            public static readonly string CstPisConfDecisaoJudicial = "CST do PIS Conf. Decisão Judicial";
            public static readonly string BaseCalculoPisConfDecisaoJudicial = "Base de Cálculo do PIS Conf. Decisão Judicial";
            public static readonly string AliquotaPisConfDecisaoJudicial = "Alíquota do PIS Conf. Decisão Judicial";
            public static readonly string ValorPisConfDecisaoJudicial = "Valor do PIS Conf. Decisão Judicial";
            public static readonly string CstCofinsConfDecisaoJudicial = "CST do COFINS Conf. Decisão Judicial";
            public static readonly string BaseCalculoCofinsConfDecisaoJudicial = "Base de Cálculo do COFINS Conf. Decisão Judicial";
            public static readonly string AliquotaCofinsConfDecisaoJudicial = "Alíquota do COFINS Conf. Decisão Judicial";
            public static readonly string ValorCofinsConfDecisaoJudicial = "Valor do COFINS Conf. Decisão Judicial";
            public static readonly string ContaAnaliticaContabil = "Conta Analítica Contábil";
            public static readonly string CentroCustos = "Centro de Custos";
            public static readonly string DescricaoDocOperacao = "Descrição do Documento/Operação";
        }

        /// <summary>
        /// The second argument to the base constructor is a flag whose meaning is set by
        /// TableAdapter.
        /// </summary>
        public PisCofins1011() : base(Definition.TableName, false)
        {
            // Wiring both events here means every row, whichever constructor built it, is checked
            // before an add or an update.
            OnBeforeAdd += PisCofins1011_OnBeforeAdd;
            OnBeforeUpdate += PisCofins1011_OnBeforeUpdate;
        }

        /// <summary>
        /// Chaining to this() first runs the base setup and subscribes the handlers before CopyBy
        /// sees the source object.
        /// </summary>
        public PisCofins1011(PisCofinsF100 pPisCofinsF100) : this()
        {
            CopyBy(pPisCofinsF100);
        }

        /// <summary>
        /// Each getter reads through the typed accessor of its field (GetInt32, GetString,
        /// GetDateTime, GetDecimal) and each setter stores the value in the field's Value, so the
        /// properties hold no state of their own.
        /// </summary>
        public int Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public int EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        public string ProcessoReferenciado1010Id { get => m_ProcessoReferenciado1010Id.GetString(); set => m_ProcessoReferenciado1010Id.Value = value; }
        public int PisCofinsSettingId { get => m_PisCofinsSettingId.GetInt32(); set => m_PisCofinsSettingId.Value = value; }
        public string RegistroReferenciado { get => m_RegistroReferenciado.GetString(); set => m_RegistroReferenciado.Value = value; }
        public string ChaveDocEletronico { get => m_ChaveDocEletronico.GetString(); set => m_ChaveDocEletronico.Value = value; }
        public string CardCode { get => m_CardCode.GetString(); set => m_CardCode.Value = value; }
        public string CardName { get => m_CardName.GetString(); set => m_CardName.Value = value; }
        public string ItemCode { get => m_ItemCode.GetString(); set => m_ItemCode.Value = value; }
        public string ItemName { get => m_ItemName.GetString(); set => m_ItemName.Value = value; }
        public DateTime DataOperacao { get => m_DataOperacao.GetDateTime(); set => m_DataOperacao.Value = value; }
        public decimal ValorOperacao { get => m_ValorOperacao.GetDecimal(); set => m_ValorOperacao.Value = value; }
        public string CstPis { get => m_CstPis.GetString(); set => m_CstPis.Value = value; }
        public decimal BaseCalculoPis { get => m_BaseCalculoPis.GetDecimal(); set => m_BaseCalculoPis.Value = value; }
        public decimal AliquotaPis { get => m_AliquotaPis.GetDecimal(); set => m_AliquotaPis.Value = value; }
        public decimal ValorPis { get => m_ValorPis.GetDecimal(); set => m_ValorPis.Value = value; }
        public string CstCofins { get => m_CstCofins.GetString(); set => m_CstCofins.Value = value; }
        public decimal BaseCalculoCofins { get => m_BaseCalculoCofins.GetDecimal(); set => m_BaseCalculoCofins.Value = value; }
        public decimal AliquotaCofins { get => m_AliquotaCofins.GetDecimal(); set => m_AliquotaCofins.Value = value; }
        public decimal ValorCofins { get => m_ValorCofins.GetDecimal(); set => m_ValorCofins.Value = value; }
        public string CstPisConfDecisaoJudicial { get => m_CstPisConfDecisaoJudicial.GetString(); set => m_CstPisConfDecisaoJudicial.Value = value; }
        public decimal BaseCalculoPisConfDecisaoJudicial { get => m_BaseCalculoPisConfDecisaoJudicial.GetDecimal(); set => m_BaseCalculoPisConfDecisaoJudicial.Value = value; }
        public decimal AliquotaPisConfDecisaoJudicial { get => m_AliquotaPisConfDecisaoJudicial.GetDecimal(); set => m_AliquotaPisConfDecisaoJudicial.Value = value; }
        public decimal ValorPisConfDecisaoJudicial { get => m_ValorPisConfDecisaoJudicial.GetDecimal(); set => m_ValorPisConfDecisaoJudicial.Value = value; }
        public string CstCofinsConfDecisaoJudicial { get => m_CstCofinsConfDecisaoJudicial.GetString(); set => m_CstCofinsConfDecisaoJudicial.Value = value; }
        public decimal BaseCalculoCofinsConfDecisaoJudicial { get => m_BaseCalculoCofinsConfDecisaoJudicial.GetDecimal(); set => m_BaseCalculoCofinsConfDecisaoJudicial.Value = value; }
        public decimal AliquotaCofinsConfDecisaoJudicial { get => m_AliquotaCofinsConfDecisaoJudicial.GetDecimal(); set => m_AliquotaCofinsConfDecisaoJudicial.Value = value; }
        public decimal ValorCofinsConfDecisaoJudicial { get => m_ValorCofinsConfDecisaoJudicial.GetDecimal(); set => m_ValorCofinsConfDecisaoJudicial.Value = value; }
        public string ContaAnaliticaContabil { get => m_ContaAnaliticaContabil.GetString(); set => m_ContaAnaliticaContabil.Value = value; }
        /// <summary>
        /// Backed by m_CentroCusto, whose column is CentroCustos.
        /// </summary>
        public string CentroCusto { get => m_CentroCusto.GetString(); set => m_CentroCusto.Value = value; }
        public string DescricaoDocOperacao { get => m_DescricaoDocOperacao.GetString(); set => m_DescricaoDocOperacao.Value = value; }

        /// <summary>
        /// Runs before an add; an exception thrown from ValidarCampos leaves this handler uncaught.
        /// </summary>
        private void PisCofins1011_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// Uses the same checks as the add path, so a rule added to Validar applies to inserts and
        /// updates alike.
        /// </summary>
        private void PisCofins1011_OnBeforeUpdate(object Sender, TableAdapterEventArgs e)
        {
            ValidarCampos();
        }

        /// <summary>
        /// Gathers every failure first and throws once, so the user sees all missing or invalid
        /// fields in one message instead of only the first.
        /// </summary>
        private void ValidarCampos()
        {
            // Keyed by field name; Dictionary.Add throws ArgumentException on a repeated key, so
            // each rule in Validar must use a distinct key.
            Dictionary<string, string> erros = new Dictionary<string, string>();

            Validar(erros);

            // An empty dictionary means every rule passed and the method returns silently;
            // otherwise all messages are joined by SpedContabilHelpers.FormatarMensagensDeErros
            // into the text of a plain Exception.
            if (erros.Any())
                throw new Exception(SpedContabilHelpers.FormatarMensagensDeErros(erros));
        }

        /// <summary>
        /// Only adds entries and never throws for a failed rule; required-field checks come first,
        /// then length checks on optional text fields, and a row can fail several rules at once,
        /// each adding its own entry.
        /// </summary>
        private void Validar(Dictionary<string, string> erros)
        {
            // A date never set, or explicitly set to DateTime.MinValue, fails here.
            if (DataOperacao == DateTime.MinValue)
            {
                erros.Add("DataOperacao", "O campo [Data Operação] é obrigatório");
            }
            // For example 0.00 and -10.00 both add the "obrigatório" message, while 0.01 passes.
            if (ValorOperacao <= 0)
            {
                erros.Add("ValorOperacao", "O campo [Valor da Operação] é obrigatório");
            }
            // Null and empty strings fail; a string of spaces passes because IsNullOrEmpty does
            // not trim.
            if (string.IsNullOrEmpty(CstPis))
            {
                erros.Add("CstPis", "O campo [Cst PIS] é obrigatório");
            }
            if (string.IsNullOrEmpty(CstCofins))
            {
                erros.Add("CstCofins", "O campo [Cst COFINS] é obrigatório");
            }
            // Both judicial-decision CSTs are required even when the regular CSTs are already
            // filled.
            if (string.IsNullOrEmpty(CstPisConfDecisaoJudicial))
            {
                erros.Add("CstPisConfDecisaoJudicial", "O campo [Cst PIS Conf. Decisão Judicial] é obrigatório");
            }
            if (string.IsNullOrEmpty(CstCofinsConfDecisaoJudicial))
            {
                erros.Add("CstCofinsConfDecisaoJudicial", "O campo [Cst COFINS Conf. Decisão Judicial] é obrigatório");
            }



            // Optional field: null or empty skips the check; otherwise the length must be exactly
            // 4, so a 3- or 5-character value fails while a 4-character value passes.
            if (!string.IsNullOrEmpty(RegistroReferenciado) && RegistroReferenciado.Length != 4)
            {
                erros.Add("RegistroReferenciado", "O campo [Registro Referenciado] precisa ter 4 caractetes");
            }
            // Optional field with an upper limit only: a 44-character key passes, a 91-character
            // key fails, and empty skips the check.
            if (!string.IsNullOrEmpty(ChaveDocEletronico) && ChaveDocEletronico.Length > 90)
            {
                erros.Add("ChaveDocEletronico", "O campo [Chave do documento eletrônico] precisa ter até 90 caractetes");
            }
            // Same pattern as the key above, with an upper limit of 255 characters; a value of
            // exactly 255 passes.
            if (!string.IsNullOrEmpty(DescricaoDocOperacao) && DescricaoDocOperacao.Length > 255)
            {
                erros.Add("DescricaoDocOperacao", "O campo [Descrição do Documento/Operação] precisa ter até 255 caractetes");
            }
        }
    }
}
