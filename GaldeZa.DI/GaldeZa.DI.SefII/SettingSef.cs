/*
 * Maps one row of the SettingSef table onto typed properties. Each column is a private
 * TableAdapterField built from the matching entries in FieldsName and FieldsDescription, and each
 * property reads or writes that field's value. The file purpose, layout version, content and GIA
 * beneficiary columns also get enum properties: these cast the stored int when read and convert
 * back with To<int>() when written, so both views share one stored value. The parameterless
 * constructor passes the table name to the base TableAdapter, and the copy constructor chains to
 * it before copying.
 */
using System;
using System.Data;
using System.Text;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SefII.TabelaExternas;
using TaxOne.Tipos;

namespace GaldeZa.DI.SefII
{
    public class SettingSef : Obberel.DI.TableAdapter
    {
        #region Definição da Tabela

        /// <summary>
        /// Keeps the table name that the parameterless constructor hands to the base TableAdapter.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "SettingSef";
        }

        #endregion

        #region Campos da Tabela

        #region Campos

        /// <summary>
        /// Every field takes its column name and description from the structs below, so renaming a
        /// column means editing the matching FieldsName entry rather than this line; Id alone uses
        /// the longer overload, whose extra arguments are passed through as given.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField m_Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private readonly Obberel.DI.TableAdapterField m_EntidadeId = new Obberel.DI.TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_DataInicial = new Obberel.DI.TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, System.Data.DbType.DateTime);
        private readonly Obberel.DI.TableAdapterField m_DataFinal = new Obberel.DI.TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, System.Data.DbType.DateTime);
        private readonly Obberel.DI.TableAdapterField m_FinalidadeArquivoId = new Obberel.DI.TableAdapterField(FieldsName.FinalidadeArquivoId, FieldsDescription.FinalidadeArquivoId, System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_LayoutVersaoId = new Obberel.DI.TableAdapterField(FieldsName.LayoutVersaoId, FieldsDescription.LayoutVersaoId, System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_ConteudoArquivoId = new Obberel.DI.TableAdapterField(FieldsName.ConteudoArquivoId, FieldsDescription.ConteudoArquivoId, System.Data.DbType.Int32);
        /// <summary>
        /// Unlike its siblings, this field gets no DbType argument; its property reads it with
        /// GetString, which makes it the only string-valued column in the table.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField m_BeneficiarioIcmsId = new Obberel.DI.TableAdapterField(FieldsName.BeneficiarioIcmsId, FieldsDescription.BeneficiarioIcmsId, 22);
        private readonly Obberel.DI.TableAdapterField m_BlocoH = new Obberel.DI.TableAdapterField(FieldsName.BlocoH, FieldsDescription.BlocoH, System.Data.DbType.Boolean);
        private readonly Obberel.DI.TableAdapterField m_InventarioFiscalId = new Obberel.DI.TableAdapterField(FieldsName.InventarioFiscalId, FieldsDescription.InventarioFiscalId, System.Data.DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_BeneficiarioGiaIcmsId = new Obberel.DI.TableAdapterField(FieldsName.BeneficiarioGiaIcmsId, FieldsDescription.BeneficiarioGiaIcmsId, System.Data.DbType.Int32);
        #endregion

        #region Nome dos Campos

        /// <summary>
        /// Column names given as the first argument of each field; each value equals its member
        /// name, so a database rename must change the string, not only the member.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string LayoutVersaoId = "LayoutVersaoId";
            public static readonly string FinalidadeArquivoId = "FinalidadeArquivoId";
            public static readonly string ConteudoArquivoId = "ConteudoArquivoId";
            public static readonly string BeneficiarioIcmsId = "BeneficiarioIcmsId";
            public static readonly string BlocoH = "BlocoH";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
            public static readonly string BeneficiarioGiaIcmsId = "BeneficiarioGiaIcmsId";
        }

        #endregion

        #region Descrição dos Campos

        /// <summary>
        /// Text given as the second argument of each field; for BeneficiarioIcmsId,
        /// InventarioFiscalId and BeneficiarioGiaIcmsId it just repeats the column name.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nome da Entidade";
            public static readonly string DataInicial = "Data de Inicio";
            public static readonly string DataFinal = "Data de Término";
            public static readonly string LayoutVersaoId = "Versão do Layout";
            public static readonly string FinalidadeArquivoId = "Finalidade do Arquivo";
            public static readonly string ConteudoArquivoId = "Conteúdo do Arquivo";
            public static readonly string BeneficiarioIcmsId = "BeneficiarioIcmsId";
            public static readonly string BlocoH = "Bloco H";
            public static readonly string InventarioFiscalId = "InventarioFiscalId";
            public static readonly string BeneficiarioGiaIcmsId = "BeneficiarioGiaIcmsId";
        }

        #endregion



        #endregion

        #region Construtores

        /// <summary>
        /// C# runs the field initializers above before this base call, so every field exists by the
        /// time TableAdapter receives the table name and false.
        /// </summary>
        public SettingSef() : base(Definition.TableName, false) { }

        /// <summary>
        /// Chains to the parameterless constructor first, so the table name and fields are set up
        /// before CopyBy receives the source instance.
        /// </summary>
        public SettingSef(SettingSef pPisCofinsSetting) : this()
        {
            CopyBy(pPisCofinsSetting);
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Each scalar property forwards to its field: the getter uses the typed Get method and the
        /// setter stores the value unconverted in Value.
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

        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        public int FinalidadeArquivoId
        {
            get { return m_FinalidadeArquivoId.GetInt32(); }
            set { m_FinalidadeArquivoId.Value = value; }
        }

        /// <summary>
        /// The cast is unchecked: any stored int, even one with no matching
        /// FinalidadeSpedFiscalEnum member, converts without error into an unnamed enum value.
        /// </summary>
        public FinalidadeSpedFiscalEnum FinalidadeArquivoEnum
        {
            get { return (FinalidadeSpedFiscalEnum) FinalidadeArquivoId; }
            // Writes through FinalidadeArquivoId, so the int and enum views stay in step.
            set { FinalidadeArquivoId = value.To<int>(); }
        }

        /// <summary>
        /// This property and LayoutVersaoIdEnum are two views of the single m_LayoutVersaoId
        /// column.
        /// </summary>
        public int LayoutVersaoIdId
        {
            get { return m_LayoutVersaoId.GetInt32(); }
            set { m_LayoutVersaoId.Value = value; }
        }

        /// <summary>
        /// Same unchecked int-to-enum cast as FinalidadeArquivoEnum, applied to
        /// LayoutVersaoSefEnum.
        /// </summary>
        public LayoutVersaoSefEnum LayoutVersaoIdEnum
        {
            get { return (LayoutVersaoSefEnum)LayoutVersaoIdId; }
            set { LayoutVersaoIdId = value.To<int>(); }
        }

        public int ConteudoArquivoId
        {
            get { return m_ConteudoArquivoId.GetInt32(); }
            set { m_ConteudoArquivoId.Value = value; }
        }

        /// <summary>
        /// Same pattern again: ConteudoArquivoId holds the value, and this property casts it to and
        /// from ConteudoArquivoSefEnum.
        /// </summary>
        public ConteudoArquivoSefEnum ConteudoArquivoEnum
        {
            get { return (ConteudoArquivoSefEnum)ConteudoArquivoId; }
            set { ConteudoArquivoId = value.To<int>(); }
        }

        public string BeneficiarioIcmsId
        {
            get { return m_BeneficiarioIcmsId.GetString(); }
            set { m_BeneficiarioIcmsId.Value = value; }
        }

        /// <summary>
        /// Stored as a Boolean column and read back with GetBoolean.
        /// </summary>
        public bool BlocoH
        {
            get { return m_BlocoH.GetBoolean(); }
            set { m_BlocoH.Value = value; }
        }

        /// <summary>
        /// A plain int column with no enum view, unlike the other Id properties around it.
        /// </summary>
        public int InventarioFiscalId
        {
            get { return m_InventarioFiscalId.GetInt32(); }
            set { m_InventarioFiscalId.Value = value; }
        }

        public int BeneficiarioGiaIcmsId
        {
            get { return m_BeneficiarioGiaIcmsId.GetInt32(); }
            set { m_BeneficiarioGiaIcmsId.Value = value; }
        }

        /// <summary>
        /// Shares storage with BeneficiarioGiaIcmsId, so setting either one changes what the other
        /// returns.
        /// </summary>
        public GuiaInformacoesEconomicoFiscaisEnum GuiaInformacoesEconomicoFiscaisEnum
        {
            get { return (GuiaInformacoesEconomicoFiscaisEnum) BeneficiarioGiaIcmsId; }
            set { BeneficiarioGiaIcmsId = value.To<int>(); }
        }
        #endregion
    }
}
