/*
 * Maps each row of the SettingEntityEnv table, keyed by EntityId, onto typed properties. Each
 * column is a TableAdapterField built from the FieldsName and FieldsDescription entries of the
 * same name. Each property reads its field through the matching typed getter and writes by
 * assigning Value, so the field objects hold all of the row's state.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Nfse
{
    /// <summary>Configuração da NFS-e por entidade (ambiente, senha do parceiro, padrão nacional, PDF, AIDF).</summary>
    public class SettingEntityEnv : TableAdapter
    {
        /// <summary>
        /// The table name comes from nameof of the class, so renaming the class also renames the
        /// table the base constructor receives.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = nameof(SettingEntityEnv);
        }

        /// <summary>
        /// Column names mostly use nameof of the matching property, which keeps the column and
        /// property names in step when a property is renamed.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string EntityId = nameof(SettingEntityEnv.EntityId);
            /// <summary>
            /// This is the one literal name: the column is PartnerPassphrase while the property is
            /// PartnerPassword, so renaming the property leaves the column name unchanged.
            /// </summary>
            public static readonly string PartnerPassword = "PartnerPassphrase";
            public static readonly string UsarPadraoNacional = nameof(SettingEntityEnv.UsarPadraoNacional);
            public static readonly string ConsiderarAbnt5891 = nameof(SettingEntityEnv.ConsiderarAbnt5891);
            public static readonly string AjustarDpiNoPdf = nameof(SettingEntityEnv.AjustarDpiNoPdf);
            public static readonly string AlqIssSimplesNacional = nameof(SettingEntityEnv.AlqIssSimplesNacional);
            public static readonly string SaveNumDfe = nameof(SettingEntityEnv.SaveNumDfe);
            public static readonly string VisualizarImpNfseViaLink = nameof(SettingEntityEnv.VisualizarImpNfseViaLink);
            public static readonly string CancelDocByDevolution = nameof(SettingEntityEnv.CancelDocByDevolution);
            public static readonly string NumeroAidf = nameof(SettingEntityEnv.NumeroAidf);
            public static readonly string DataAidf = nameof(SettingEntityEnv.DataAidf);
        }

        /// <summary>
        /// Display labels for the columns, paired with FieldsName by member name in each field
        /// constructor below.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string EntityId = "ID Entidade";
            public static readonly string PartnerPassword = "Frase secreta do parceiro";
            public static readonly string UsarPadraoNacional = "Usar o padrão nacional da NFS-e";
            public static readonly string ConsiderarAbnt5891 = "Considerar a ABNT NBR 5891 no arredondamento";
            public static readonly string AjustarDpiNoPdf = "Ajustar o DPI no PDF";
            public static readonly string AlqIssSimplesNacional = "Alíquota do ISS do Simples Nacional";
            public static readonly string SaveNumDfe = "Salvar Número Fiscal Eletrônico";
            public static readonly string VisualizarImpNfseViaLink = "Visualizar a impressão da NFS-e pelo link";
            public static readonly string CancelDocByDevolution = "Cancelar o documento por devolução";
            public static readonly string NumeroAidf = "Número da AIDF";
            public static readonly string DataAidf = "Data da AIDF";
        }

        /// <summary>
        /// Marked Key, so EntityId identifies the row; no other field sets Key.
        /// </summary>
        private readonly TableAdapterField m_EntityId = new TableAdapterField(FieldsName.EntityId, FieldsDescription.EntityId, DbType.Int32) { Key = true };
        /// <summary>
        /// Text fields take a number in place of a DbType: 1000 here and 20 for NumeroAidf.
        /// </summary>
        private readonly TableAdapterField m_PartnerPassword = new TableAdapterField(FieldsName.PartnerPassword, FieldsDescription.PartnerPassword, 1000);
        private readonly TableAdapterField m_UsarPadraoNacional = new TableAdapterField(FieldsName.UsarPadraoNacional, FieldsDescription.UsarPadraoNacional, DbType.Boolean);
        private readonly TableAdapterField m_ConsiderarAbnt5891 = new TableAdapterField(FieldsName.ConsiderarAbnt5891, FieldsDescription.ConsiderarAbnt5891, DbType.Boolean);
        private readonly TableAdapterField m_AjustarDpiNoPdf = new TableAdapterField(FieldsName.AjustarDpiNoPdf, FieldsDescription.AjustarDpiNoPdf, DbType.Boolean);
        /// <summary>
        /// This is the only decimal column, and the only field declared with the extra arguments 19
        /// and 6 after its type.
        /// </summary>
        private readonly TableAdapterField m_AlqIssSimplesNacional = new TableAdapterField(FieldsName.AlqIssSimplesNacional, FieldsDescription.AlqIssSimplesNacional, DbType.Decimal, 19, 6);

        private readonly TableAdapterField m_SaveNumDfe = new TableAdapterField(FieldsName.SaveNumDfe, FieldsDescription.SaveNumDfe, DbType.Boolean);
        private readonly TableAdapterField m_VisualizarImpNfseViaLink = new TableAdapterField(FieldsName.VisualizarImpNfseViaLink, FieldsDescription.VisualizarImpNfseViaLink, DbType.Boolean);
        private readonly TableAdapterField m_CancelDocByDevolution = new TableAdapterField(FieldsName.CancelDocByDevolution, FieldsDescription.CancelDocByDevolution, DbType.Boolean);
        private readonly TableAdapterField m_NumeroAidf = new TableAdapterField(FieldsName.NumeroAidf, FieldsDescription.NumeroAidf, 20);
        private readonly TableAdapterField m_DataAidf = new TableAdapterField(FieldsName.DataAidf, FieldsDescription.DataAidf, DbType.DateTime);

        /// <summary>
        /// C# runs the field initializers above before this base constructor call, so all eleven
        /// fields exist by the time TableAdapter receives the table name.
        /// </summary>
        public SettingEntityEnv() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// The getter converts the stored value with GetInt32, while the setter stores the value as
        /// given, so any conversion happens on read.
        /// </summary>
        public int EntityId
        {
            get { return m_EntityId.GetInt32(); }
            set { m_EntityId.Value = value; }
        }

        public string PartnerPassword
        {
            get { return m_PartnerPassword.GetString(); }
            set { m_PartnerPassword.Value = value; }
        }

        /// <summary>
        /// The boolean flags that follow share this pattern: GetBoolean on read and assignment to
        /// Value on write.
        /// </summary>
        public bool UsarPadraoNacional
        {
            get { return m_UsarPadraoNacional.GetBoolean(); }
            set { m_UsarPadraoNacional.Value = value; }
        }

        public bool ConsiderarAbnt5891
        {
            get { return m_ConsiderarAbnt5891.GetBoolean(); }
            set { m_ConsiderarAbnt5891.Value = value; }
        }

        public bool AjustarDpiNoPdf
        {
            get { return m_AjustarDpiNoPdf.GetBoolean(); }
            set { m_AjustarDpiNoPdf.Value = value; }
        }

        /// <summary>
        /// Read through GetDecimal from the field declared with 19 and 6.
        /// </summary>
        public decimal AlqIssSimplesNacional
        {
            get { return m_AlqIssSimplesNacional.GetDecimal(); }
            set { m_AlqIssSimplesNacional.Value = value; }
        }

        public bool SaveNumDfe
        {
            get { return m_SaveNumDfe.GetBoolean(); }
            set { m_SaveNumDfe.Value = value; }
        }

        public bool VisualizarImpNfseViaLink
        {
            get { return m_VisualizarImpNfseViaLink.GetBoolean(); }
            set { m_VisualizarImpNfseViaLink.Value = value; }
        }

        public bool CancelDocByDevolution
        {
            get { return m_CancelDocByDevolution.GetBoolean(); }
            set { m_CancelDocByDevolution.Value = value; }
        }

        /// <summary>
        /// Read through GetString from the text field built with 20.
        /// </summary>
        public string NumeroAidf
        {
            get { return m_NumeroAidf.GetString(); }
            set { m_NumeroAidf.Value = value; }
        }

        /// <summary>
        /// DataAidf is the only DateTime column and is read through GetDateTime.
        /// </summary>
        public DateTime DataAidf
        {
            get { return m_DataAidf.GetDateTime(); }
            set { m_DataAidf.Value = value; }
        }
    }
}
