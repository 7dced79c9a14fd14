/*
 * Maps one row of the SpedFiscalSetting table onto typed properties. Each setting has three parts:
 * a column-name string in FieldsName, a label string in FieldsDescription, and a TableAdapterField
 * that holds its value. Each column-backed property reads its field through a typed getter and
 * writes it by assigning Value. Three enum properties are casts over int columns and have no field
 * of their own. Only objects built with the copy constructor register a before-save hook, and that
 * hook replaces BlocoHData with DataFinal whenever BlocoH is false.
 */
using Obberel.DI;
using System.Data;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal;
using TaxOne.Tipos;

namespace GaldeZa.DI.Script.SpedFiscal
{
    public class SpedFiscalSetting : TableAdapter
    {
        /// <summary>
        /// Supplies the table name that the parameterless constructor hands to the base
        /// TableAdapter.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "SpedFiscalSetting";
        }

        /// <summary>
        /// Holds the column names. Each string is passed as the first argument of the matching
        /// field below, so renaming a property alone does not change this string. Editing a string
        /// here changes the name its field is built with.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string FinalidadeArquivoId = "FinalidadeArquivoId";
            public static readonly string BlocoH = "BlocoH";
            public static readonly string BlocoHMotivo = "BlocoHMotivo";
            public static readonly string BlocoHData = "BlocoHData";
            public static readonly string PerfilId = "PerfilId";
            public static readonly string Registro1100 = "Registro1100";
            public static readonly string Registro1200 = "Registro1200";
            public static readonly string Registro1300 = "Registro1300";
            public static readonly string Registro1390 = "Registro1390";
            public static readonly string Registro1400 = "Registro1400";
            public static readonly string Registro1500 = "Registro1500";
            public static readonly string Registro1600 = "Registro1600";
            public static readonly string Registro1700 = "Registro1700";
            public static readonly string Registro1800 = "Registro1800";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
            public static readonly string InventarioFiscalAdicionalId = "InventarioFiscalAdicionalId";
            public static readonly string BlocoG = "BlocoG";
            public static readonly string BlocoK = "BlocoK";
            public static readonly string VersaoValidacao = "VersaoValidacao";
            /// <summary>
            /// The member and its string name this record without the C that its label, "Gerar
            /// Registro C173", carries.
            /// </summary>
            public static readonly string GerarRegistro173 = "GerarRegistro173";
            public static readonly string GerarRegistroC113 = "GerarRegistroC113";
            public static readonly string GerarRegistroC116 = "GerarRegistroC116";
            public static readonly string GerarRegistroC176 = "GerarRegistroC176";
            public static readonly string BlocoB = "BlocoB";
            public static readonly string DataArquivo = "DataArquivo";
            public static readonly string Usuario = "Usuario";
            public static readonly string Diretorio = "Diretorio";
            public static readonly string Registro1250 = "Registro1250";
            public static readonly string GerarRegistroC177 = "GerarRegistroC177";
            public static readonly string GerarRegistrosGIAF = "GerarRegistrosGIAF";
            public static readonly string GerarRegistroC170 = "GerarRegistroC170";
            public static readonly string GerarRegistroC180C185 = "GerarRegistroC180C185";
            public static readonly string ChaveAutenticacaoConvernio115 = "ChaveAutenticacaoConvernio115";
            public static readonly string ConsiderarDocumentosInutilizadosPorFaixa = "ConsiderarDocumentosInutilizadosPorFaixa";
            /// <summary>
            /// The member is spelled Leiaute, but the string it holds is
            /// IndicadorLayoutRegistroK010, and that string is the name the field is built with.
            /// </summary>
            public static readonly string IndicadorLeiauteRegistroK010 = "IndicadorLayoutRegistroK010";
            public static readonly string BlocoBDecretoDF = "BlocoBDecretoDF";
            public static readonly string BlocoKDecretoMG = "BlocoKDecretoMG";
            public static readonly string GerarRegistro0221 = "GerarRegistro0221";
            public static readonly string GerarCodigoParticipanteD700AP = "GerarCodigoParticipanteD700AP";
        }

        /// <summary>
        /// Holds the labels passed as each field's second argument. Many of them simply repeat the
        /// column name, while others carry accented text or legal citations.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string FinalidadeArquivoId = "Substituto";
            public static readonly string BlocoH = "Bloco H";
            public static readonly string BlocoHMotivo = "Motivo Inventário";
            public static readonly string BlocoHData = "BlocoHData";
            public static readonly string PerfilId = "Perfil";
            public static readonly string Registro1100 = "Registro1100";
            public static readonly string Registro1200 = "Registro1200";
            public static readonly string Registro1300 = "Registro1300";
            public static readonly string Registro1390 = "Registro1390";
            public static readonly string Registro1400 = "Registro1400";
            public static readonly string Registro1500 = "Registro1500";
            public static readonly string Registro1600 = "Registro100";
            public static readonly string Registro1700 = "Registro1700";
            public static readonly string Registro1800 = "Registro1800";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
            public static readonly string InventarioFiscalAdicionalId = "InventarioFiscalAdicionalId";
            public static readonly string BlocoG = "BlocoG";
            public static readonly string BlocoK = "BlocoK";
            public static readonly string VersaoValidacao = "Versão de Validação ?";
            public static readonly string GerarRegistro173 = "Gerar Registro C173";
            public static readonly string GerarRegistroC113 = "GerarRegistroC113";
            public static readonly string GerarRegistroC116 = "GerarRegistroC116";
            public static readonly string GerarRegistroC176 = "GerarRegistroC176";
            public static readonly string BlocoB = "BlocoB";
            public static readonly string DataArquivo = "DataArquivo";
            public static readonly string Usuario = "Usuario";
            public static readonly string Diretorio = "Diretorio";
            public static readonly string Registro1250 = "Registro1250";
            public static readonly string GerarRegistroC177 = "GerarRegistroC177";
            public static readonly string GerarRegistrosGIAF = "Gerar Registros GIAF";
            public static readonly string GerarRegistroC170 = "GerarRegistroC170";
            public static readonly string GerarRegistroC180C185 = "GerarRegistroC180C185";
            public static readonly string ChaveAutenticacaoConvernio115 = "ChaveAutenticacaoConvernio115";
            public static readonly string ConsiderarDocumentosInutilizadosPorFaixa = "Considerar Documentos Inutilizados Por Faixa";
            public static readonly string IndicadorLeiauteRegistroK010 = "IndicadorLayoutRegistroK010";
            public static readonly string BlocoBDecretoDF = "Bloco B Decreto N° 43.982 12/2022 - Art. 34 - Parágrafo Único";
            public static readonly string BlocoKDecretoMG = "Decreto N° 48.646, de 06/2023 - Art. 27 - § 7º";
            public static readonly string GerarRegistro0221 = "Gerar Registro 0221";
            public static readonly string GerarCodigoParticipanteD700AP = "Gerar Código do Participante no D700 (Somente Amapá)";
        }

        /// <summary>
        /// Id is the only field given extra arguments (11, 0, true, true) after its type. Every
        /// other field passes just a name, a label, and either a DbType or a number.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        /// <summary>
        /// Stored as an Int32. FinalidadeArquivoEnum casts to and from this value, so both
        /// properties share this one field.
        /// </summary>
        private TableAdapterField m_FinalidadeArquivoId = new TableAdapterField(FieldsName.FinalidadeArquivoId, FieldsDescription.FinalidadeArquivoId, DbType.Int32);
        /// <summary>
        /// BlocoH and BlocoHData are linked by the before-save hook: when BlocoH is false,
        /// BlocoHData is overwritten with DataFinal.
        /// </summary>
        private TableAdapterField m_BlocoH = new TableAdapterField(FieldsName.BlocoH, FieldsDescription.BlocoH, DbType.Boolean);
        private TableAdapterField m_BlocoHMotivo = new TableAdapterField(FieldsName.BlocoHMotivo, FieldsDescription.BlocoHMotivo, DbType.Int32);
        private TableAdapterField m_BlocoHData = new TableAdapterField(FieldsName.BlocoHData, FieldsDescription.BlocoHData, DbType.DateTime);
        /// <summary>
        /// This Int32 field backs both PerfilId and its enum view, PerfilSpedFiscalEnum.
        /// </summary>
        private TableAdapterField m_PerfilId = new TableAdapterField(FieldsName.PerfilId, FieldsDescription.PerfilId, DbType.Int32);
        /// <summary>
        /// Registro1100 through Registro1800 are Boolean flags with one field each; Registro1250
        /// belongs to the same series but is declared further down, after Diretorio.
        /// </summary>
        private TableAdapterField m_Registro1100 = new TableAdapterField(FieldsName.Registro1100, FieldsDescription.Registro1100, DbType.Boolean);
        private TableAdapterField m_Registro1200 = new TableAdapterField(FieldsName.Registro1200, FieldsDescription.Registro1200, DbType.Boolean);
        private TableAdapterField m_Registro1300 = new TableAdapterField(FieldsName.Registro1300, FieldsDescription.Registro1300, DbType.Boolean);
        private TableAdapterField m_Registro1390 = new TableAdapterField(FieldsName.Registro1390, FieldsDescription.Registro1390, DbType.Boolean);
        private TableAdapterField m_Registro1400 = new TableAdapterField(FieldsName.Registro1400, FieldsDescription.Registro1400, DbType.Boolean);
        private TableAdapterField m_Registro1500 = new TableAdapterField(FieldsName.Registro1500, FieldsDescription.Registro1500, DbType.Boolean);
        private TableAdapterField m_Registro1600 = new TableAdapterField(FieldsName.Registro1600, FieldsDescription.Registro1600, DbType.Boolean);
        private TableAdapterField m_Registro1700 = new TableAdapterField(FieldsName.Registro1700, FieldsDescription.Registro1700, DbType.Boolean);
        private TableAdapterField m_Registro1800 = new TableAdapterField(FieldsName.Registro1800, FieldsDescription.Registro1800, DbType.Boolean);
        private TableAdapterField m_InventarioFiscalId = new TableAdapterField(FieldsName.InventarioFiscalId, FieldsDescription.InventarioFiscalId, DbType.Int32);
        private TableAdapterField m_InventarioFiscalAdicionalId = new TableAdapterField(FieldsName.InventarioFiscalAdicionalId, FieldsDescription.InventarioFiscalAdicionalId, DbType.Int32);
        private TableAdapterField m_BlocoG = new TableAdapterField(FieldsName.BlocoG, FieldsDescription.BlocoG, DbType.Boolean);
        private TableAdapterField m_BlocoK = new TableAdapterField(FieldsName.BlocoK, FieldsDescription.BlocoK, DbType.Boolean);
        private TableAdapterField m_VersaoValidacao = new TableAdapterField(FieldsName.VersaoValidacao, FieldsDescription.VersaoValidacao, DbType.Boolean);
        private TableAdapterField m_GerarRegistro173 = new TableAdapterField(FieldsName.GerarRegistro173, FieldsDescription.GerarRegistro173, DbType.Boolean);
        private TableAdapterField m_GerarRegistroC113 = new TableAdapterField(FieldsName.GerarRegistroC113, FieldsDescription.GerarRegistroC113, DbType.Boolean);
        private TableAdapterField m_GerarRegistroC116 = new TableAdapterField(FieldsName.GerarRegistroC116, FieldsDescription.GerarRegistroC116, DbType.Boolean);
        private TableAdapterField m_GerarRegistroC176 = new TableAdapterField(FieldsName.GerarRegistroC176, FieldsDescription.GerarRegistroC176, DbType.Boolean);
        private TableAdapterField m_BlocoB = new TableAdapterField(FieldsName.BlocoB, FieldsDescription.BlocoB, DbType.Boolean);
        private TableAdapterField m_DataArquivo = new TableAdapterField(FieldsName.DataArquivo, FieldsDescription.DataArquivo, DbType.DateTime);
        /// <summary>
        /// Usuario, Diretorio and ChaveAutenticacaoConvernio115 pass a number (100, 400 and 100)
        /// where the other fields pass a DbType, and their properties read them with GetString.
        /// </summary>
        private TableAdapterField m_Usuario = new TableAdapterField(FieldsName.Usuario, FieldsDescription.Usuario, 100);
        private TableAdapterField m_Diretorio = new TableAdapterField(FieldsName.Diretorio, FieldsDescription.Diretorio, 400);
        private TableAdapterField m_Registro1250 = new TableAdapterField(FieldsName.Registro1250, FieldsDescription.Registro1250, DbType.Boolean);
        private TableAdapterField m_GerarRegistroC177 = new TableAdapterField(FieldsName.GerarRegistroC177, FieldsDescription.GerarRegistroC177, DbType.Boolean);
        private TableAdapterField m_GerarRegistrosGIAF = new TableAdapterField(FieldsName.GerarRegistrosGIAF, FieldsDescription.GerarRegistrosGIAF, DbType.Boolean);
        private TableAdapterField m_GerarRegistroC170 = new TableAdapterField(FieldsName.GerarRegistroC170, FieldsDescription.GerarRegistroC170, DbType.Boolean);
        private TableAdapterField m_GerarRegistroC180C185 = new TableAdapterField(FieldsName.GerarRegistroC180C185, FieldsDescription.GerarRegistroC180C185, DbType.Boolean);
        private TableAdapterField m_ChaveAutenticacaoConvernio115 = new TableAdapterField(FieldsName.ChaveAutenticacaoConvernio115, FieldsDescription.ChaveAutenticacaoConvernio115, 100);
        private TableAdapterField m_ConsiderarDocumentosInutilizadosPorFaixa = new TableAdapterField(FieldsName.ConsiderarDocumentosInutilizadosPorFaixa, FieldsDescription.ConsiderarDocumentosInutilizadosPorFaixa, DbType.Boolean);
        /// <summary>
        /// This Int32 field backs both IndicadorLeiauteRegistroK010 and
        /// IndicadorLeiauteRegistroK010Enum.
        /// </summary>
        private TableAdapterField m_IndicadorLeiauteRegistroK010 = new TableAdapterField(FieldsName.IndicadorLeiauteRegistroK010, FieldsDescription.IndicadorLeiauteRegistroK010, DbType.Int32);
        /// <summary>
        /// The last four Boolean fields are read by their properties with GetBool, not with the
        /// GetBoolean used by the earlier flags.
        /// </summary>
        private TableAdapterField m_BlocoBDecretoDF = new TableAdapterField(FieldsName.BlocoBDecretoDF, FieldsDescription.BlocoBDecretoDF, DbType.Boolean);
        private TableAdapterField m_BlocoKDecretoMG = new TableAdapterField(FieldsName.BlocoKDecretoMG, FieldsDescription.BlocoKDecretoMG, DbType.Boolean);
        private TableAdapterField m_GerarRegistro0221 = new TableAdapterField(FieldsName.GerarRegistro0221, FieldsDescription.GerarRegistro0221, DbType.Boolean);
        private TableAdapterField m_GerarCodigoParticipanteD700AP = new TableAdapterField(FieldsName.GerarCodigoParticipanteD700AP, FieldsDescription.GerarCodigoParticipanteD700AP, DbType.Boolean);


        /// <summary>
        /// Builds an empty row for the SpedFiscalSetting table. No before-save handler is attached
        /// here, so the BlocoHData rule does not run when an object made this way is added or
        /// updated.
        /// </summary>
        public SpedFiscalSetting()
            : base(SpedFiscalSetting.Definition.TableName, true)
        {

        }

        /// <summary>
        /// Runs the parameterless constructor first, then copies the values of pSpedFiscalSetting
        /// through CopyBy. After that it subscribes one handler to both OnBeforeAdd and
        /// OnBeforeUpdate, so inserts and updates of the copy follow the same BlocoHData rule.
        /// </summary>
        public SpedFiscalSetting(SpedFiscalSetting pSpedFiscalSetting)
            : this()
        {
            base.CopyBy(pSpedFiscalSetting);

            // The same method serves both events because the rule does not depend on whether the
            // row is new. Each copy constructed this way attaches the handler once to each event.
            this.OnBeforeAdd += SpedFiscalSetting_OnBeforeSave;
            this.OnBeforeUpdate += SpedFiscalSetting_OnBeforeSave;
        }


        /// <summary>
        /// Runs before an add or an update and ignores both sender and e. When BlocoH is false,
        /// BlocoHData takes the current DataFinal, so the row still stores a date, equal to the
        /// period end. For example, with BlocoH false, a blank BlocoHData and DataFinal at a
        /// month's last day, the row is saved with BlocoHData equal to that last day. When BlocoH
        /// is true, whatever was set in BlocoHData is kept.
        /// </summary>
        private void SpedFiscalSetting_OnBeforeSave(object sender, TableAdapterEventArgs e)
        {
            if (!BlocoH)
            {
                BlocoHData = DataFinal;
            }
        }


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
        /// <summary>
        /// DataInicial has no rule attached in this class; only DataFinal feeds the before-save
        /// hook.
        /// </summary>
        public System.DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }
        /// <summary>
        /// DataFinal is the source the before-save hook copies into BlocoHData. Changing it before
        /// a save therefore also changes the saved BlocoHData whenever BlocoH is false on a
        /// copy-constructed object.
        /// </summary>
        public System.DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        /// <summary>
        /// This is the raw int behind FinalidadeArquivoEnum, and setting either property changes
        /// the same field.
        /// </summary>
        public int FinalidadeArquivoId
        {
            get { return m_FinalidadeArquivoId.GetInt32(); }
            set { m_FinalidadeArquivoId.Value = value; }
        }

        /// <summary>
        /// Has no column of its own. The getter casts the stored int, and because a C# enum cast
        /// does no range check, a number with no matching member comes back as that bare number.
        /// The setter writes back through value.To&lt;int&gt;().
        /// </summary>
        public FinalidadeSpedFiscalEnum FinalidadeArquivoEnum
        {
            get { return (FinalidadeSpedFiscalEnum)FinalidadeArquivoId; }
            set { FinalidadeArquivoId = value.To<int>(); }
        }

        /// <summary>
        /// The before-save hook reads this flag: when it is false, BlocoHData follows DataFinal on
        /// save.
        /// </summary>
        public bool BlocoH
        {
            get { return m_BlocoH.GetBoolean(); }
            set { m_BlocoH.Value = value; }

        }

        /// <summary>
        /// A plain int with no enum view in this class, so any number can be stored.
        /// </summary>
        public int BlocoHMotivo
        {
            get { return m_BlocoHMotivo.GetInt32(); }
            set { m_BlocoHMotivo.Value = value; }

        }

        /// <summary>
        /// A value set here survives a save only while BlocoH is true, or on an object built
        /// without the hook. Otherwise the hook replaces it with DataFinal.
        /// </summary>
        public System.DateTime BlocoHData
        {
            get { return m_BlocoHData.GetDateTime(); }
            set { m_BlocoHData.Value = value; }
        }

        /// <summary>
        /// This is the raw int behind PerfilSpedFiscalEnum, and both properties write the same
        /// field.
        /// </summary>
        public int PerfilId
        {
            get { return m_PerfilId.GetInt32(); }
            set { m_PerfilId.Value = value; }
        }

        /// <summary>
        /// Casts PerfilId the same way FinalidadeArquivoEnum casts its int, so an unmatched number
        /// passes through unchecked.
        /// </summary>
        public PerfilSpedFiscalEnum PerfilSpedFiscalEnum
        {
            get { return (PerfilSpedFiscalEnum)PerfilId; }
            set { PerfilId = value.To<int>(); }
        }

        /// <summary>
        /// Each RegistroNNNN property reads and writes only its own Boolean field, and none of them
        /// is tied to another setting in this class.
        /// </summary>
        public bool Registro1100
        {
            get { return m_Registro1100.GetBoolean(); }
            set { m_Registro1100.Value = value; }
        }

        public bool Registro1200
        {
            get { return m_Registro1200.GetBoolean(); }
            set { m_Registro1200.Value = value; }
        }

        public bool Registro1300
        {
            get { return m_Registro1300.GetBoolean(); }
            set { m_Registro1300.Value = value; }
        }

        public bool Registro1390
        {
            get { return m_Registro1390.GetBoolean(); }
            set { m_Registro1390.Value = value; }
        }

        public bool Registro1400
        {
            get { return m_Registro1400.GetBoolean(); }
            set { m_Registro1400.Value = value; }
        }

        public bool Registro1500
        {
            get { return m_Registro1500.GetBoolean(); }
            set { m_Registro1500.Value = value; }
        }

        public bool Registro1600
        {
            get { return m_Registro1600.GetBoolean(); }
            set { m_Registro1600.Value = value; }
        }

        public bool Registro1700
        {
            get { return m_Registro1700.GetBoolean(); }
            set { m_Registro1700.Value = value; }
        }

        public bool Registro1800
        {
            get { return m_Registro1800.GetBoolean(); }
            set { m_Registro1800.Value = value; }
        }

        /// <summary>
        /// A plain int, like InventarioFiscalAdicionalId below; this class has no lookup or check
        /// on it.
        /// </summary>
        public int InventarioFiscalId
        {
            get { return m_InventarioFiscalId.GetInt32(); }
            set { m_InventarioFiscalId.Value = value; }
        }

        public int InventarioFiscalAdicionalId
        {
            get { return m_InventarioFiscalAdicionalId.GetInt32(); }
            set { m_InventarioFiscalAdicionalId.Value = value; }
        }

        public bool BlocoG
        {
            get { return m_BlocoG.GetBoolean(); }
            set { m_BlocoG.Value = value; }
        }

        public bool BlocoK
        {
            get { return m_BlocoK.GetBoolean(); }
            set { m_BlocoK.Value = value; }
        }

        public bool VersaoValidacao
        {
            get { return m_VersaoValidacao.GetBoolean(); }
            set { m_VersaoValidacao.Value = value; }
        }

        /// <summary>
        /// Named without the C, matching its column string rather than its label.
        /// </summary>
        public bool GerarRegistro173
        {
            get { return m_GerarRegistro173.GetBoolean(); }
            set { m_GerarRegistro173.Value = value; }
        }

        public bool GerarRegistroC113
        {
            get { return m_GerarRegistroC113.GetBoolean(); }
            set { m_GerarRegistroC113.Value = value; }
        }

        public bool GerarRegistroC116
        {
            get { return m_GerarRegistroC116.GetBoolean(); }
            set { m_GerarRegistroC116.Value = value; }
        }
        /// <summary>
        /// Properties are not in field order: GerarRegistroC170 sits here among the C-record flags,
        /// while its field is declared after GerarRegistrosGIAF.
        /// </summary>
        public bool GerarRegistroC170
        {
            get { return m_GerarRegistroC170.GetBoolean(); }
            set { m_GerarRegistroC170.Value = value; }
        }

        public bool GerarRegistroC176
        {
            get { return m_GerarRegistroC176.GetBoolean(); }
            set { m_GerarRegistroC176.Value = value; }
        }

        public bool GerarRegistroC177
        {
            get { return m_GerarRegistroC177.GetBoolean(); }
            set { m_GerarRegistroC177.Value = value; }
        }

        public bool BlocoB
        {
            get { return m_BlocoB.GetBoolean(); }
            set { m_BlocoB.Value = value; }
        }

        /// <summary>
        /// A DateTime that, unlike BlocoHData, no hook in this class overwrites.
        /// </summary>
        public System.DateTime DataArquivo
        {
            get { return m_DataArquivo.GetDateTime(); }
            set { m_DataArquivo.Value = value; }
        }

        /// <summary>
        /// Read with GetString from a field built with the number 100 instead of a DbType.
        /// </summary>
        public string Usuario
        {
            get { return m_Usuario.GetString(); }
            set { m_Usuario.Value = value; }
        }

        /// <summary>
        /// Read with GetString from a field built with the number 400 instead of a DbType.
        /// </summary>
        public string Diretorio
        {
            get { return m_Diretorio.GetString(); }
            set { m_Diretorio.Value = value; }
        }

        public bool Registro1250
        {
            get { return m_Registro1250.GetBoolean(); }
            set { m_Registro1250.Value = value; }
        }

        public bool GerarRegistrosGIAF
        {
            get { return m_GerarRegistrosGIAF.GetBoolean(); }
            set { m_GerarRegistrosGIAF.Value = value; }
        }

        public bool GerarRegistroC180C185
        {
            get { return m_GerarRegistroC180C185.GetBoolean(); }
            set { m_GerarRegistroC180C185.Value = value; }
        }

        /// <summary>
        /// A string setting read with GetString from a field built with the number 100.
        /// </summary>
        public string ChaveAutenticacaoConvernio115
        {
            get { return m_ChaveAutenticacaoConvernio115.GetString(); }
            set { m_ChaveAutenticacaoConvernio115.Value = value; }
        }

        public bool ConsiderarDocumentosInutilizadosPorFaixa
        {
            get { return m_ConsiderarDocumentosInutilizadosPorFaixa.GetBoolean(); }
            set { m_ConsiderarDocumentosInutilizadosPorFaixa.Value = value; }
        }

        /// <summary>
        /// Reads the field whose column string is IndicadorLayoutRegistroK010, not a column spelled
        /// like this member.
        /// </summary>
        public int IndicadorLeiauteRegistroK010
        {
            get { return m_IndicadorLeiauteRegistroK010.GetInt32(); }
            set { m_IndicadorLeiauteRegistroK010.Value = value; }
        }

        /// <summary>
        /// Casts the K010 int to its enum without a range check and writes back through
        /// value.To&lt;int&gt;(), so both properties share one field.
        /// </summary>
        public IndicadorLeiauteRegistroK010Enum IndicadorLeiauteRegistroK010Enum
        {
            get { return (IndicadorLeiauteRegistroK010Enum)IndicadorLeiauteRegistroK010; }
            set { IndicadorLeiauteRegistroK010 = value.To<int>(); }
        }

        /// <summary>
        /// This is the first of the four flags read with GetBool; it is still written by assigning
        /// Value, like every other field.
        /// </summary>
        public bool BlocoBDecretoDF
        {
            get { return m_BlocoBDecretoDF.GetBool(); }
            set { m_BlocoBDecretoDF.Value = value; }
        }

        public bool BlocoKDecretoMG
        {
            get { return m_BlocoKDecretoMG.GetBool(); }
            set { m_BlocoKDecretoMG.Value = value; }
        }

        public bool GerarRegistro0221
        {
            get { return m_GerarRegistro0221.GetBool(); }
            set { m_GerarRegistro0221.Value = value; }
        }

        /// <summary>
        /// Read with GetBool like the three flags above. Its label limits it to Amapá, but nothing
        /// in this class enforces that limit.
        /// </summary>
        public bool GerarCodigoParticipanteD700AP
        {
            get { return m_GerarCodigoParticipanteD700AP.GetBool(); }
            set { m_GerarCodigoParticipanteD700AP.Value = value; }
        }
    }
}
