/*
 * Maps one table of fixed-asset depreciation entries onto a typed object. It holds a table name, a
 * column name per property, a display label per column, and one TableAdapterField per column that
 * holds the value. Each field object is built from a matching pair of name and label entries plus
 * either a DbType or an integer. Each public property reads its field through a typed getter and
 * writes by assigning Value. The record's state therefore lives in the field objects rather than
 * in the properties, and either constructor binds the base TableAdapter to the table name.
 */
namespace GaldeZa.DI.PisCofins.Settings
{
    using Obberel.DI;
    using System;
    using System.Data;


    /// <summary>
    /// Row adapter for a single depreciation entry: inherits from TableAdapter, passing the table
    /// name and the flag false, whose effect is decided by the base.
    /// </summary>
    public class AtivoImobilizadoDepreciacao : TableAdapter
    {
        /// <summary>
        /// Holds the table name that the default constructor passes to the base; it is a static
        /// readonly field inside a nested struct, the same layout used by the domain classes in
        /// this namespace.
        /// </summary>
        public struct Definition
        {
            public static readonly String TableName = "AtivoImobilizadoDepreciacao";
        }

        /// <summary>
        /// Column names, one per property and spelled identically, so a property, its backing field
        /// and its column line up by name; renaming an entry here changes the name given to that
        /// field object and nothing else in this class.
        /// </summary>
        public struct FieldsName
        {
            public static readonly String Id = "Id";
            public static readonly String EntidadeId = "EntidadeId";
            public static readonly String DataMovimento = "DataMovimento";
            public static readonly String DataAquisicao = "DataAquisicao";
            public static readonly String ValorAquisicao = "ValorAquisicao";
            public static readonly String NumeroParcelasId = "NumeroParcelasId";
            public static readonly String ValorParcela = "ValorParcela";
            public static readonly String TipoCreditoId = "TipoCreditoId";
            public static readonly String BaseCalculoCreditoId = "BaseCalculoCreditoId";
            public static readonly String ValorBaseCredito = "ValorBaseCredito";
            public static readonly String BensGrupoId = "BensGrupoId";
            public static readonly String OrigemCreditoId = "OrigemCreditoId";
            public static readonly String UtilizacaoAtivoId = "UtilizacaoAtivoId";
            public static readonly String CstPis = "CstPis";
            public static readonly String BaseCalculoPis = "BaseCalculoPis";
            public static readonly String AliquotaPis = "AliquotaPis";
            public static readonly String ValorPis = "ValorPis";
            public static readonly String CstCofins = "CstCofins";
            public static readonly String BaseCalculoCofins = "BaseCalculoCofins";
            public static readonly String AliquotaCofins = "AliquotaCofins";
            public static readonly String ValorCofins = "ValorCofins";
            public static readonly String ContaContabil = "ContaContabil";
            public static readonly String CentroCusto = "CentroCusto";
            public static readonly String InformacaoComplementar = "InformacaoComplementar";
        }

        /// <summary>
        /// Human-readable labels for the same columns, paired entry by entry with FieldsName when
        /// each field is built; they are text only and need not match the column name, for example
        /// OrigemCreditoId is labelled with acquisition-type wording.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly String Id = "Nº";
            public static readonly String EntidadeId = "Código da Entidade";
            public static readonly String DataMovimento = "Data do Movimento";
            public static readonly String DataAquisicao = "Data da Aquisicao";
            public static readonly String ValorAquisicao = "Valor da Aquisicao";
            public static readonly String NumeroParcelasId = "NumeroParcelas";
            public static readonly String ValorParcela = "Valor da Parcela";
            public static readonly String TipoCreditoId = "Tipo Credito";
            public static readonly String BaseCalculoCreditoId = "Base Calculo Credito";
            public static readonly String ValorBaseCredito = "Valor Base Credito";
            public static readonly String BensGrupoId = "Bens Grupo";
            public static readonly String OrigemCreditoId = "Tipo Aquisicao";
            public static readonly String UtilizacaoAtivoId = "Utilizacao Ativo";
            public static readonly String CstPis = "CstPis";
            public static readonly String BaseCalculoPis = "Base Calculo Pis";
            public static readonly String AliquotaPis = "Aliquota Pis";
            public static readonly String ValorPis = "Valor Pis";
            public static readonly String CstCofins = "Cst Cofins";
            public static readonly String BaseCalculoCofins = "Base Calculo Cofins";
            public static readonly String AliquotaCofins = "Aliquota Cofins";
            public static readonly String ValorCofins = "Valor Cofins";
            public static readonly String ContaContabil = "Conta Contabil";
            public static readonly String CentroCusto = "Centro Custo";
            public static readonly String InformacaoComplementar = "Informacao Complementar";
        }

        /// <summary>
        /// Id is the only field built with the longer overload, taking the integers 11 and 0 and
        /// two true flags after its DbType; every other field uses a three-argument form.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Instance field initialisers run before the base constructor call, so all of these
        /// objects already exist when TableAdapter's constructor executes, and each new instance
        /// gets its own set.
        /// </summary>
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataMovimento = new TableAdapterField(FieldsName.DataMovimento, FieldsDescription.DataMovimento, DbType.DateTime);
        private TableAdapterField m_DataAquisicao = new TableAdapterField(FieldsName.DataAquisicao, FieldsDescription.DataAquisicao, DbType.DateTime);
        private TableAdapterField m_ValorAquisicao = new TableAdapterField(FieldsName.ValorAquisicao, FieldsDescription.ValorAquisicao, DbType.Decimal);
        private TableAdapterField m_NumeroParcelasId = new TableAdapterField(FieldsName.NumeroParcelasId, FieldsDescription.NumeroParcelasId, DbType.Int32);
        private TableAdapterField m_ValorParcela = new TableAdapterField(FieldsName.ValorParcela, FieldsDescription.ValorParcela, DbType.Decimal);
        private TableAdapterField m_TipoCreditoId = new TableAdapterField(FieldsName.TipoCreditoId, FieldsDescription.TipoCreditoId, DbType.Int32);
        private TableAdapterField m_BaseCalculoCreditoId = new TableAdapterField(FieldsName.BaseCalculoCreditoId, FieldsDescription.BaseCalculoCreditoId, DbType.Int32);
        private TableAdapterField m_ValorBaseCredito = new TableAdapterField(FieldsName.ValorBaseCredito, FieldsDescription.ValorBaseCredito, DbType.Decimal);
        private TableAdapterField m_BensGrupoId = new TableAdapterField(FieldsName.BensGrupoId, FieldsDescription.BensGrupoId, DbType.Int32);
        private TableAdapterField m_OrigemCreditoId = new TableAdapterField(FieldsName.OrigemCreditoId, FieldsDescription.OrigemCreditoId, DbType.Int32);
        private TableAdapterField m_UtilizacaoAtivoId = new TableAdapterField(FieldsName.UtilizacaoAtivoId, FieldsDescription.UtilizacaoAtivoId, DbType.Int32);
        /// <summary>
        /// CstPis and CstCofins take the integer 2 where the numeric fields take a DbType, and they
        /// are read back through GetString; ContaContabil, CentroCusto and InformacaoComplementar
        /// below use the same integer form.
        /// </summary>
        private TableAdapterField m_CstPis = new TableAdapterField(FieldsName.CstPis, FieldsDescription.CstPis, 2);
        private TableAdapterField m_BaseCalculoPis = new TableAdapterField(FieldsName.BaseCalculoPis, FieldsDescription.BaseCalculoPis, DbType.Decimal);
        private TableAdapterField m_AliquotaPis = new TableAdapterField(FieldsName.AliquotaPis, FieldsDescription.AliquotaPis, DbType.Decimal);
        private TableAdapterField m_ValorPis = new TableAdapterField(FieldsName.ValorPis, FieldsDescription.ValorPis, DbType.Decimal);
        private TableAdapterField m_CstCofins = new TableAdapterField(FieldsName.CstCofins, FieldsDescription.CstCofins, 2);
        private TableAdapterField m_BaseCalculoCofins = new TableAdapterField(FieldsName.BaseCalculoCofins, FieldsDescription.BaseCalculoCofins, DbType.Decimal);
        private TableAdapterField m_AliquotaCofins = new TableAdapterField(FieldsName.AliquotaCofins, FieldsDescription.AliquotaCofins, DbType.Decimal);
        private TableAdapterField m_ValorCofins = new TableAdapterField(FieldsName.ValorCofins, FieldsDescription.ValorCofins, DbType.Decimal);
        /// <summary>
        /// ContaContabil and CentroCusto share the integer 30 and InformacaoComplementar uses 250;
        /// all three surface as String properties.
        /// </summary>
        private TableAdapterField m_ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 30);
        private TableAdapterField m_CentroCusto = new TableAdapterField(FieldsName.CentroCusto, FieldsDescription.CentroCusto, 30);
        private TableAdapterField m_InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 250);

        /// <summary>
        /// Default constructor: binds the base to the AtivoImobilizadoDepreciacao table name with
        /// the flag false; the field objects are already in place from the initialisers.
        /// </summary>
        public AtivoImobilizadoDepreciacao() : base(Definition.TableName, false) { }

        /// <summary>
        /// Copy constructor: chains to the default constructor first, so the table name and a fresh
        /// set of field objects exist, then passes the source instance to CopyBy; a null argument
        /// is handed on unchanged, and how CopyBy treats it is not decided in this class.
        /// </summary>
        public AtivoImobilizadoDepreciacao(AtivoImobilizadoDepreciacao pAtivoImobilizadoDepreciacao) : this() { this.CopyBy(pAtivoImobilizadoDepreciacao); }

        /// <summary>
        /// Getters go through typed accessors on the field (GetInt32, GetDateTime, GetDecimal,
        /// GetString), while setters assign to the field's Value; what a getter returns for a
        /// column that was never set is decided by those accessors, not here.
        /// </summary>
        public Int32 Id { get => m_Id.GetInt32(); set => m_Id.Value = value; }
        public Int32 EntidadeId { get => m_EntidadeId.GetInt32(); set => m_EntidadeId.Value = value; }
        /// <summary>
        /// The DateTime properties are value types, so callers cannot assign null through them; the
        /// same holds for every Int32 and Decimal property.
        /// </summary>
        public DateTime DataMovimento { get => m_DataMovimento.GetDateTime(); set => m_DataMovimento.Value = value; }
        public DateTime DataAquisicao { get => m_DataAquisicao.GetDateTime(); set => m_DataAquisicao.Value = value; }
        /// <summary>
        /// ValorAquisicao, ValorParcela, ValorBaseCredito and the PIS and COFINS amounts are
        /// Decimal, and no value is derived or cross-checked in this class: each setter stores
        /// exactly what it is given.
        /// </summary>
        public Decimal ValorAquisicao { get => m_ValorAquisicao.GetDecimal(); set => m_ValorAquisicao.Value = value; }
        public Int32 NumeroParcelasId { get => m_NumeroParcelasId.GetInt32(); set => m_NumeroParcelasId.Value = value; }
        public Decimal ValorParcela { get => m_ValorParcela.GetDecimal(); set => m_ValorParcela.Value = value; }
        public Int32 TipoCreditoId { get => m_TipoCreditoId.GetInt32(); set => m_TipoCreditoId.Value = value; }
        public Int32 BaseCalculoCreditoId { get => m_BaseCalculoCreditoId.GetInt32(); set => m_BaseCalculoCreditoId.Value = value; }
        public Decimal ValorBaseCredito { get => m_ValorBaseCredito.GetDecimal(); set => m_ValorBaseCredito.Value = value; }
        public Int32 BensGrupoId { get => m_BensGrupoId.GetInt32(); set => m_BensGrupoId.Value = value; }
        public Int32 OrigemCreditoId { get => m_OrigemCreditoId.GetInt32(); set => m_OrigemCreditoId.Value = value; }
        public Int32 UtilizacaoAtivoId { get => m_UtilizacaoAtivoId.GetInt32(); set => m_UtilizacaoAtivoId.Value = value; }
        /// <summary>
        /// CstPis, CstCofins and the three text properties are the only reference-typed ones, so
        /// they can be set to null; what the field stores then is left to TableAdapterField.
        /// </summary>
        public String CstPis { get => m_CstPis.GetString(); set => m_CstPis.Value = value; }
        public Decimal BaseCalculoPis { get => m_BaseCalculoPis.GetDecimal(); set => m_BaseCalculoPis.Value = value; }
        public Decimal AliquotaPis { get => m_AliquotaPis.GetDecimal(); set => m_AliquotaPis.Value = value; }
        public Decimal ValorPis { get => m_ValorPis.GetDecimal(); set => m_ValorPis.Value = value; }
        public String CstCofins { get => m_CstCofins.GetString(); set => m_CstCofins.Value = value; }
        public Decimal BaseCalculoCofins { get => m_BaseCalculoCofins.GetDecimal(); set => m_BaseCalculoCofins.Value = value; }
        public Decimal AliquotaCofins { get => m_AliquotaCofins.GetDecimal(); set => m_AliquotaCofins.Value = value; }
        public Decimal ValorCofins { get => m_ValorCofins.GetDecimal(); set => m_ValorCofins.Value = value; }
        public String ContaContabil { get => m_ContaContabil.GetString(); set => m_ContaContabil.Value = value; }
        public String CentroCusto { get => m_CentroCusto.GetString(); set => m_CentroCusto.Value = value; }
        public String InformacaoComplementar { get => m_InformacaoComplementar.GetString(); set => m_InformacaoComplementar.Value = value; }
    }
}
