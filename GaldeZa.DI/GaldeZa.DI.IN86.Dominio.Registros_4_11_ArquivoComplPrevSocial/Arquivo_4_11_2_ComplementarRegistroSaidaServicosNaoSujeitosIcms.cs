/*
 * Maps one row of the table named in Definition.TableName onto typed C# properties, on top of the
 * Obberel.DI TableAdapter base class. Each property is backed by a private TableAdapterField built
 * from the same-named entries in FieldsName and FieldsDescription, so a column's name and its
 * label live in two parallel structs. Getters convert the field's stored value with GetInt32,
 * GetDecimal, GetDateTime or GetString, and setters write the plain value into the field's Value.
 * An instance is either created empty and bound to the table name, or filled from another instance
 * through the base CopyBy.
 */
using Obberel.DI;
using System;
using System.Data;
using System.Text;


namespace GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial
{
    public class Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms : Obberel.DI.TableAdapter
    {
        /// <summary>
        /// Only the parameterless constructor reads this name, so editing the string changes which
        /// table that constructor hands to the base adapter.
        /// </summary>
        public struct Definition
        {
            //Abaixo o nome da Tabela no SAP B1
            static public readonly string TableName = "Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosICMS";
        }

        /// <summary>
        /// Each string here is spelled the same as the property it backs, and each is paired with
        /// the entry of the same name in FieldsDescription when its field is built. Adding a column
        /// means adding an entry here and in FieldsDescription, plus a backing field and a property
        /// below.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "DocEntry";
            public static readonly string ObjType = "ObjType";
            public static readonly string SerieSubserie = "SerieSubserie";
            public static readonly string NumeroDocumento = "NumeroDocumento";
            public static readonly string DataEmissaoDocumento = "DataEmissaoDocumento";
            public static readonly string AliquotaRetencaoPIS = "AliquotaRetencaoPIS";
            public static readonly string BaseCalculoRetencaoPIS = "BaseCalculoRetencaoPIS";
            public static readonly string ValorPISRetido = "ValorPISRetido";
            public static readonly string AliquotaRetencaoCOFINS = "AliquotaRetencaoCOFINS";
            public static readonly string BaseCalculoRetencaoCOFINS = "BaseCalculoRetencaoCOFINS";
            public static readonly string ValorCOFINSRetido = "ValorCOFINSRetido";
            public static readonly string AliquotaRetencaoCSLL = "AliquotaRetencaoCSLL";
            public static readonly string BaseCalculoRetencaoCSLL = "BaseCalculoRetencaoCSLL";
            public static readonly string ValorCSLLRetido = "ValorCSLLRetido";
            public static readonly string BaseCalculoRetencaoPrevidenciaria = "BaseCalculoRetencaoPrevidenciaria";
            public static readonly string ValorRetencaoPrevidenciaria = "ValorRetencaoPrevidenciaria";
        }

        /// <summary>
        /// These labels are the second argument of every TableAdapterField, and they need not match
        /// the column names. For example, Id is labelled "Nº", while ObjType uses its column name
        /// unchanged as its label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string IN86ApuracaoId = "Nº Apuração";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string ObjType = "ObjType";
            public static readonly string SerieSubserie = "Serie/Subsérie";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string DataEmissaoDocumento = "Data Emissão Documento";
            public static readonly string AliquotaRetencaoPIS = "Alíquota Retenção PIS";
            public static readonly string BaseCalculoRetencaoPIS = "Base Cálculo Retenção PIS";
            public static readonly string ValorPISRetido = "Valor PIS Retido";
            public static readonly string AliquotaRetencaoCOFINS = "Alíquota Retenção COFINS";
            public static readonly string BaseCalculoRetencaoCOFINS = "Base Cálculo Retenção COFINS";
            public static readonly string ValorCOFINSRetido = "Valor COFINS Retido";
            public static readonly string AliquotaRetencaoCSLL = "Alíquota Retenção CSLL";
            public static readonly string BaseCalculoRetencaoCSLL = "Base Calculo Retenção CSLL";
            public static readonly string ValorCSLLRetido = "Valor CSLL Retido";
            public static readonly string BaseCalculoRetencaoPrevidenciaria = "Base Cálculo Retenção Previdenciária";
            public static readonly string ValorRetencaoPrevidenciaria = "Valor Retenção Previdenciária";
        }

        /// <summary>
        /// Binds the adapter to Definition.TableName and passes false to the base constructor
        /// unchanged.
        /// </summary>
        public Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms() : base(Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms.Definition.TableName, false)
        { }

        /// <summary>
        /// Calls the parameterless base constructor, so no table name is passed here; the state
        /// comes from the given instance through CopyBy. Field initializers run before this body,
        /// so every TableAdapterField below already exists when CopyBy runs.
        /// </summary>
        public Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms(Arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosICMS) : base()
            => base.CopyBy(arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosICMS);

        /// <summary>
        /// Id is the only field built with the longer overload, which takes the extra arguments 11,
        /// 0, true and true. Every other Int32 field passes only a name, a label and a DbType.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        public int Id
        { get { return _Id.GetInt32(); } set { _Id.Value = value; } }

        /// <summary>
        /// IN86ApuracaoId is a plain Int32 column with no extra arguments, unlike Id above. The
        /// class stores the number as given and checks it against nothing.
        /// </summary>
        private TableAdapterField _IN86ApuracaoId = new TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, DbType.Int32);
        public int IN86ApuracaoId
        { get { return _IN86ApuracaoId.GetInt32(); } set { _IN86ApuracaoId.Value = value; } }

        /// <summary>
        /// DocEntry and ObjType are both held as Int32 values and read back through GetInt32, like
        /// every other integer column here.
        /// </summary>
        private TableAdapterField _DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        public int DocEntry
        { get { return _DocEntry.GetInt32(); } set { _DocEntry.Value = value; } }

        private TableAdapterField _ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        public int ObjType
        { get { return _ObjType.GetInt32(); } set { _ObjType.Value = value; } }

        /// <summary>
        /// SerieSubserie is the only field built with the number 5 in place of a DbType, and the
        /// only one read back with GetString.
        /// </summary>
        private TableAdapterField _SerieSubserie = new TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);
        public string SerieSubserie
        { get { return _SerieSubserie.GetString(); } set { _SerieSubserie.Value = value; } }

        /// <summary>
        /// NumeroDocumento is kept as an Int32 and is separate from SerieSubserie, so a document is
        /// identified here by two columns together.
        /// </summary>
        private TableAdapterField _NumeroDocumento = new TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, DbType.Int32);
        public int NumeroDocumento
        { get { return _NumeroDocumento.GetInt32(); } set { _NumeroDocumento.Value = value; } }

        /// <summary>
        /// DataEmissaoDocumento is declared as DbType.DateTime and read with GetDateTime; the
        /// setter stores the full DateTime, time part included.
        /// </summary>
        private TableAdapterField _DataEmissaoDocumento = new TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, DbType.DateTime);
        public DateTime DataEmissaoDocumento
        { get { return _DataEmissaoDocumento.GetDateTime(); } set { _DataEmissaoDocumento.Value = value; } }

        /// <summary>
        /// PIS, COFINS and CSLL each have three decimal columns in the same order: rate, base and
        /// retained amount. The class stores each value as it is set and never derives one from the
        /// others, so the caller must keep a group consistent.
        /// </summary>
        private TableAdapterField _AliquotaRetencaoPIS = new TableAdapterField(FieldsName.AliquotaRetencaoPIS, FieldsDescription.AliquotaRetencaoPIS, DbType.Decimal);
        public decimal AliquotaRetencaoPIS
        { get { return _AliquotaRetencaoPIS.GetDecimal(); } set { _AliquotaRetencaoPIS.Value = value; } }

        private TableAdapterField _BaseCalculoRetencaoPIS = new TableAdapterField(FieldsName.BaseCalculoRetencaoPIS, FieldsDescription.BaseCalculoRetencaoPIS, DbType.Decimal);
        public decimal BaseCalculoRetencaoPIS
        { get { return _BaseCalculoRetencaoPIS.GetDecimal(); } set { _BaseCalculoRetencaoPIS.Value = value; } }

        private TableAdapterField _ValorPISRetido = new TableAdapterField(FieldsName.ValorPISRetido, FieldsDescription.ValorPISRetido, DbType.Decimal);
        public decimal ValorPISRetido
        { get { return _ValorPISRetido.GetDecimal(); } set { _ValorPISRetido.Value = value; } }

        private TableAdapterField _AliquotaRetencaoCOFINS = new TableAdapterField(FieldsName.AliquotaRetencaoCOFINS, FieldsDescription.AliquotaRetencaoCOFINS, DbType.Decimal);
        public decimal AliquotaRetencaoCOFINS
        { get { return _AliquotaRetencaoCOFINS.GetDecimal(); } set { _AliquotaRetencaoCOFINS.Value = value; } }

        private TableAdapterField _BaseCalculoRetencaoCOFINS = new TableAdapterField(FieldsName.BaseCalculoRetencaoCOFINS, FieldsDescription.BaseCalculoRetencaoCOFINS, DbType.Decimal);
        public decimal BaseCalculoRetencaoCOFINS
        { get { return _BaseCalculoRetencaoCOFINS.GetDecimal(); } set { _BaseCalculoRetencaoCOFINS.Value = value; } }

        private TableAdapterField _ValorCOFINSRetido = new TableAdapterField(FieldsName.ValorCOFINSRetido, FieldsDescription.ValorCOFINSRetido, DbType.Decimal);
        public decimal ValorCOFINSRetido
        { get { return _ValorCOFINSRetido.GetDecimal(); } set { _ValorCOFINSRetido.Value = value; } }

        /// <summary>
        /// The CSLL group follows the same rate, base and amount pattern as PIS and COFINS above,
        /// with each value read back through GetDecimal.
        /// </summary>
        private TableAdapterField _AliquotaRetencaoCSLL = new TableAdapterField(FieldsName.AliquotaRetencaoCSLL, FieldsDescription.AliquotaRetencaoCSLL, DbType.Decimal);
        public decimal AliquotaRetencaoCSLL
        { get { return _AliquotaRetencaoCSLL.GetDecimal(); } set { _AliquotaRetencaoCSLL.Value = value; } }

        private TableAdapterField _BaseCalculoRetencaoCSLL = new TableAdapterField(FieldsName.BaseCalculoRetencaoCSLL, FieldsDescription.BaseCalculoRetencaoCSLL, DbType.Decimal);
        public decimal BaseCalculoRetencaoCSLL
        { get { return _BaseCalculoRetencaoCSLL.GetDecimal(); } set { _BaseCalculoRetencaoCSLL.Value = value; } }

        private TableAdapterField _ValorCSLLRetido = new TableAdapterField(FieldsName.ValorCSLLRetido, FieldsDescription.ValorCSLLRetido, DbType.Decimal);
        public decimal ValorCSLLRetido
        { get { return _ValorCSLLRetido.GetDecimal(); } set { _ValorCSLLRetido.Value = value; } }

        /// <summary>
        /// This last group has only a base and a value, with no rate field, unlike the three groups
        /// above.
        /// </summary>
        private TableAdapterField _BaseCalculoRetencaoPrevidenciaria = new TableAdapterField(FieldsName.BaseCalculoRetencaoPrevidenciaria, FieldsDescription.BaseCalculoRetencaoPrevidenciaria, DbType.Decimal);
        public decimal BaseCalculoRetencaoPrevidenciaria
        { get { return _BaseCalculoRetencaoPrevidenciaria.GetDecimal(); } set { _BaseCalculoRetencaoPrevidenciaria.Value = value; } }

        /// <summary>
        /// As with every property here, the setter boxes the decimal into Value and the getter
        /// converts it back through GetDecimal.
        /// </summary>
        private TableAdapterField _ValorRetencaoPrevidenciaria = new TableAdapterField(FieldsName.ValorRetencaoPrevidenciaria, FieldsDescription.ValorRetencaoPrevidenciaria, DbType.Decimal);
        public decimal ValorRetencaoPrevidenciaria
        { get { return _ValorRetencaoPrevidenciaria.GetDecimal(); } set { _ValorRetencaoPrevidenciaria.Value = value; } }
    }
}
