/*
 * Represents one row of the table named in Definition.TableName as a typed object built on the
 * TableAdapter base. Each public property is backed by a private TableAdapterField. That field
 * receives the column name from FieldsName, the label from FieldsDescription, and either a DbType
 * or a number. Reads convert the stored Value through a typed getter such as GetInt32 or
 * GetDecimal, and writes assign Value directly. The parameterless constructor passes the table
 * name to the base, while the second constructor fills the new instance from an existing one
 * through CopyBy.
 */
namespace GaldeZa.DI.IN86.Dominio.Registros_4_11_ArquivoComplPrevSocial
{
    public class Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms : Obberel.DI.TableAdapter
    {


        #region Properties
        #region TableName
        /// <summary>
        /// Definition only holds the table name, which the parameterless constructor reads when it
        /// calls the base constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms";
        }
        #endregion

        #region FieldsName
        /// <summary>
        /// FieldsName holds one column key per backing field below, and each key is passed as the
        /// first argument of its TableAdapterField. Every value equals its member name, but
        /// changing a string here rebinds the field to another column without renaming the
        /// property.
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
            public static readonly string CodParticipante = "CodParticipante";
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
            public static readonly string ValorContrPrevidenciariaRetida = "ValorContrPrevidenciariaRetida";
        }
        #endregion

        #region FieldsDescription
        /// <summary>
        /// FieldsDescription supplies the label passed as the second argument to each
        /// TableAdapterField. The labels are Portuguese display text, kept apart from the column
        /// keys in FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string IN86ApuracaoId = "IN86ApuracaoId";
            public static readonly string DocEntry = "N° Interno";
            public static readonly string ObjType = "ObjType";
            public static readonly string SerieSubserie = "Serie Subserie";
            public static readonly string NumeroDocumento = "Número Documento";
            public static readonly string DataEmissaoDocumento = "Data Emissão Documento";
            public static readonly string CodParticipante = "Cód. Participante";
            public static readonly string AliquotaRetencaoPIS = "Aliq. Retenção";
            public static readonly string BaseCalculoRetencaoPIS = "Base Cálculo Retenção PIS";
            public static readonly string ValorPISRetido = "Valor PIS Retido";
            public static readonly string AliquotaRetencaoCOFINS = "Aliq. Retenção COFINS";
            public static readonly string BaseCalculoRetencaoCOFINS = "Base Cálculo Retenção COFINS";
            public static readonly string ValorCOFINSRetido = "Valor COFINS Retido";
            public static readonly string AliquotaRetencaoCSLL = "Aliq. Retenção CSLL";
            public static readonly string BaseCalculoRetencaoCSLL = "Base Cálculo Retenção CSLL";
            public static readonly string ValorCSLLRetido = "Valor CSLL Retido";
            public static readonly string BaseCalculoRetencaoPrevidenciaria = "Base Cálculo Retenção Previdenciária";
            public static readonly string ValorContrPrevidenciariaRetida = "Valor Previdenciário Retido";
        }
        #endregion
        #endregion

        #region Construtores
        /// <summary>
        /// Passes Definition.TableName and false to the base; what the flag controls is decided by
        /// TableAdapter. In C#, instance field initializers run before the base constructor is
        /// invoked, so every TableAdapterField below already exists at that point.
        /// </summary>
        public Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Has no explicit base call, so the parameterless TableAdapter constructor runs first.
        /// CopyBy then takes its state from the instance passed in, and handling of that argument
        /// is left entirely to the base.
        /// </summary>
        public Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms(Arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms)
        {
            base.CopyBy(arquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms);
        }
        #endregion

        #region Campos
        /// <summary>
        /// Id is the only field built with the longer overload, which takes extra numeric and
        /// boolean arguments after the DbType. Their meaning is defined by TableAdapterField.
        /// </summary>
        private Obberel.DI.TableAdapterField _Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        public int Id
        {
            // The getter converts whatever the field currently holds through GetInt32, while the
            // setter stores the int as Value unchanged.
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }
        /// <summary>
        /// Uses the short overload with only name, label and DbType. Every later field follows this
        /// pattern except SerieSubserie and CodParticipante.
        /// </summary>
        private Obberel.DI.TableAdapterField _IN86ApuracaoId = new Obberel.DI.TableAdapterField(FieldsName.IN86ApuracaoId, FieldsDescription.IN86ApuracaoId, System.Data.DbType.Int32);
        public int IN86ApuracaoId
        {
            get { return _IN86ApuracaoId.GetInt32(); }
            set { _IN86ApuracaoId.Value = value; }
        }

        private Obberel.DI.TableAdapterField _DocEntry = new Obberel.DI.TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, System.Data.DbType.Int32);
        public decimal DocEntry { get { return _DocEntry.GetDecimal(); } set { _DocEntry.Value = value; } }

        /// <summary>
        /// ObjType is an Int32 column exposed as int, read through GetInt32 and written straight to
        /// Value like Id.
        /// </summary>
        private Obberel.DI.TableAdapterField _ObjType = new Obberel.DI.TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, System.Data.DbType.Int32);
        public int ObjType { get { return _ObjType.GetInt32(); } set { _ObjType.Value = value; } }

        /// <summary>
        /// SerieSubserie uses the overload that takes a number instead of a DbType, here 5. The
        /// value is read back through GetString.
        /// </summary>
        private Obberel.DI.TableAdapterField _SerieSubserie = new Obberel.DI.TableAdapterField(FieldsName.SerieSubserie, FieldsDescription.SerieSubserie, 5);
        public string SerieSubserie { get { return _SerieSubserie.GetString(); } set { _SerieSubserie.Value = value; } }

        /// <summary>
        /// NumeroDocumento is an int, so any document number given elsewhere as text has to be
        /// converted before it is assigned here.
        /// </summary>
        private Obberel.DI.TableAdapterField _NumeroDocumento = new Obberel.DI.TableAdapterField(FieldsName.NumeroDocumento, FieldsDescription.NumeroDocumento, System.Data.DbType.Int32);
        public int NumeroDocumento { get { return _NumeroDocumento.GetInt32(); } set { _NumeroDocumento.Value = value; } }

        /// <summary>
        /// The property is a non-nullable System.DateTime, so how an unset date is returned depends
        /// on GetDateTime.
        /// </summary>
        private Obberel.DI.TableAdapterField _DataEmissaoDocumento = new Obberel.DI.TableAdapterField(FieldsName.DataEmissaoDocumento, FieldsDescription.DataEmissaoDocumento, System.Data.DbType.DateTime);
        public System.DateTime DataEmissaoDocumento { get { return _DataEmissaoDocumento.GetDateTime(); } set { _DataEmissaoDocumento.Value = value; } }

        /// <summary>
        /// Same string overload as SerieSubserie, here with 14 as the numeric argument.
        /// </summary>
        private Obberel.DI.TableAdapterField _CodParticipante = new Obberel.DI.TableAdapterField(FieldsName.CodParticipante, FieldsDescription.CodParticipante, 14);
        public string CodParticipante { get { return _CodParticipante.GetString(); } set { _CodParticipante.Value = value; } }

        /// <summary>
        /// PIS, COFINS and CSLL each get three decimal fields in the same order: rate, base and
        /// withheld amount. The class stores each value as given and never derives one from the
        /// others. Any rule such as base times rate giving the withheld amount must therefore be
        /// applied by the code that fills these properties.
        /// </summary>
        private Obberel.DI.TableAdapterField _AliquotaRetencaoPIS = new Obberel.DI.TableAdapterField(FieldsName.AliquotaRetencaoPIS, FieldsDescription.AliquotaRetencaoPIS, System.Data.DbType.Decimal);
        public decimal AliquotaRetencaoPIS { get { return _AliquotaRetencaoPIS.GetDecimal(); } set { _AliquotaRetencaoPIS.Value = value; } }

        private Obberel.DI.TableAdapterField _BaseCalculoRetencaoPIS = new Obberel.DI.TableAdapterField(FieldsName.BaseCalculoRetencaoPIS, FieldsDescription.BaseCalculoRetencaoPIS, System.Data.DbType.Decimal);
        public decimal BaseCalculoRetencaoPIS { get { return _BaseCalculoRetencaoPIS.GetDecimal(); } set { _BaseCalculoRetencaoPIS.Value = value; } }

        private Obberel.DI.TableAdapterField _ValorPISRetido = new Obberel.DI.TableAdapterField(FieldsName.ValorPISRetido, FieldsDescription.ValorPISRetido, System.Data.DbType.Decimal);
        public decimal ValorPISRetido { get { return _ValorPISRetido.GetDecimal(); } set { _ValorPISRetido.Value = value; } }

        /// <summary>
        /// COFINS block: rate, base and withheld value, with the same layout and getters as the PIS
        /// fields above.
        /// </summary>
        private Obberel.DI.TableAdapterField _AliquotaRetencaoCOFINS = new Obberel.DI.TableAdapterField(FieldsName.AliquotaRetencaoCOFINS, FieldsDescription.AliquotaRetencaoCOFINS, System.Data.DbType.Decimal);
        public decimal AliquotaRetencaoCOFINS { get { return _AliquotaRetencaoCOFINS.GetDecimal(); } set { _AliquotaRetencaoCOFINS.Value = value; } }

        private Obberel.DI.TableAdapterField _BaseCalculoRetencaoCOFINS = new Obberel.DI.TableAdapterField(FieldsName.BaseCalculoRetencaoCOFINS, FieldsDescription.BaseCalculoRetencaoCOFINS, System.Data.DbType.Decimal);
        public decimal BaseCalculoRetencaoCOFINS { get { return _BaseCalculoRetencaoCOFINS.GetDecimal(); } set { _BaseCalculoRetencaoCOFINS.Value = value; } }

        private Obberel.DI.TableAdapterField _ValorCOFINSRetido = new Obberel.DI.TableAdapterField(FieldsName.ValorCOFINSRetido, FieldsDescription.ValorCOFINSRetido, System.Data.DbType.Decimal);
        public decimal ValorCOFINSRetido { get { return _ValorCOFINSRetido.GetDecimal(); } set { _ValorCOFINSRetido.Value = value; } }

        /// <summary>
        /// CSLL block: rate, base and withheld value, again stored independently with no
        /// cross-checks.
        /// </summary>
        private Obberel.DI.TableAdapterField _AliquotaRetencaoCSLL = new Obberel.DI.TableAdapterField(FieldsName.AliquotaRetencaoCSLL, FieldsDescription.AliquotaRetencaoCSLL, System.Data.DbType.Decimal);
        public decimal AliquotaRetencaoCSLL { get { return _AliquotaRetencaoCSLL.GetDecimal(); } set { _AliquotaRetencaoCSLL.Value = value; } }

        private Obberel.DI.TableAdapterField _BaseCalculoRetencaoCSLL = new Obberel.DI.TableAdapterField(FieldsName.BaseCalculoRetencaoCSLL, FieldsDescription.BaseCalculoRetencaoCSLL, System.Data.DbType.Decimal);
        public decimal BaseCalculoRetencaoCSLL { get { return _BaseCalculoRetencaoCSLL.GetDecimal(); } set { _BaseCalculoRetencaoCSLL.Value = value; } }

        private Obberel.DI.TableAdapterField _ValorCSLLRetido = new Obberel.DI.TableAdapterField(FieldsName.ValorCSLLRetido, FieldsDescription.ValorCSLLRetido, System.Data.DbType.Decimal);
        public decimal ValorCSLLRetido { get { return _ValorCSLLRetido.GetDecimal(); } set { _ValorCSLLRetido.Value = value; } }

        /// <summary>
        /// The social-security block has only a base and a withheld value, with no rate field,
        /// unlike the three groups above.
        /// </summary>
        private Obberel.DI.TableAdapterField _BaseCalculoRetencaoPrevidenciaria = new Obberel.DI.TableAdapterField(FieldsName.BaseCalculoRetencaoPrevidenciaria, FieldsDescription.BaseCalculoRetencaoPrevidenciaria, System.Data.DbType.Decimal);
        public decimal BaseCalculoRetencaoPrevidenciaria { get { return _BaseCalculoRetencaoPrevidenciaria.GetDecimal(); } set { _BaseCalculoRetencaoPrevidenciaria.Value = value; } }

        /// <summary>
        /// Adding a column follows the same steps as this last pair. Add a FieldsName key and a
        /// FieldsDescription label, then a private TableAdapterField with the matching public
        /// property.
        /// </summary>
        private Obberel.DI.TableAdapterField _ValorContrPrevidenciariaRetida = new Obberel.DI.TableAdapterField(FieldsName.ValorContrPrevidenciariaRetida, FieldsDescription.ValorContrPrevidenciariaRetida, System.Data.DbType.Decimal);
        public decimal ValorContrPrevidenciariaRetida { get { return _ValorContrPrevidenciariaRetida.GetDecimal(); } set { _ValorContrPrevidenciariaRetida.Value = value; } }
        #endregion

    }
}
