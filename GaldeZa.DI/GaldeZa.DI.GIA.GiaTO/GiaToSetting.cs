/*
 * Maps one row of the GiaToSetting table onto typed properties through the TableAdapter base. Each
 * private TableAdapterField is built from a column name in FieldsName and a label in
 * FieldsDescription. Each public property reads its field through a typed getter and writes it by
 * setting Value. Three enum properties give a second view over integer id properties, so the enum
 * and the integer share one stored field. A second constructor copies another instance through
 * CopyBy.
 */
using System;
using System.Data;
using TaxOne.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{
    /// <summary>
    /// Values live only in the m_ fields below, because the properties are expression-bodied and
    /// keep no backing storage of their own.
    /// </summary>
    public class GiaToSetting : Obberel.DI.TableAdapter
    {
        /// <summary>
        /// Definition.TableName is static but not readonly, so this reads it each time an instance
        /// is built, and the name in effect at that moment is the one passed to the base.
        /// </summary>
        public GiaToSetting() : base(Definition.TableName, false)
        {

        }

        /// <summary>
        /// Copies the values of giaToSetting through the base CopyBy; by language rules this
        /// overload runs the parameterless base constructor rather than passing
        /// Definition.TableName.
        /// </summary>
        public GiaToSetting(GiaToSetting giaToSetting)
        {
            CopyBy(giaToSetting);
        }
        /// <summary>
        /// Id is the only field built with extra numeric and boolean arguments after its DbType.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField m_Id = new Obberel.DI.TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly Obberel.DI.TableAdapterField m_EntidadeId = new Obberel.DI.TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_DataInicial = new Obberel.DI.TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly Obberel.DI.TableAdapterField m_DataFinal = new Obberel.DI.TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly Obberel.DI.TableAdapterField m_DataReferencia = new Obberel.DI.TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, DbType.DateTime);
        private readonly Obberel.DI.TableAdapterField m_TipoGiaId = new Obberel.DI.TableAdapterField(FieldsName.TipoGiaId, FieldsDescription.TipoGiaId, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_TipoEscrituracaoGia = new Obberel.DI.TableAdapterField(FieldsName.TipoEscrituracaoGiaId, FieldsDescription.TipoEscrituracaoGiaId, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_TipoEstabelecimentoGia = new Obberel.DI.TableAdapterField(FieldsName.TipoEstabelecimentoGiaId, FieldsDescription.TipoEstabelecimentoGiaId, DbType.Int32);
        /// <summary>
        /// The field name m_PostadorTare is spelled differently from the PortadorTare property that
        /// exposes it, and its column name comes from FieldsName.PortadorTareId.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField m_PostadorTare = new Obberel.DI.TableAdapterField(FieldsName.PortadorTareId, FieldsDescription.PortadorTareId, DbType.Boolean);
        private readonly Obberel.DI.TableAdapterField m_UsuarioEcf = new Obberel.DI.TableAdapterField(FieldsName.UsuarioEcfId, FieldsDescription.UsuarioEcfId, DbType.Boolean);
        private readonly Obberel.DI.TableAdapterField m_MudancaDomicilio = new Obberel.DI.TableAdapterField(FieldsName.MudancaDomicilioId, FieldsDescription.MudancaDomicilioId, DbType.Boolean);
        /// <summary>
        /// This is the only field built without a DbType argument, passing a number in its place,
        /// and its property reads it with GetString.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField m_NumeroTare = new Obberel.DI.TableAdapterField(FieldsName.NumeroTare, FieldsDescription.NumeroTare, 20);
        private readonly Obberel.DI.TableAdapterField m_DataVencimentoTare = new Obberel.DI.TableAdapterField(FieldsName.DataVencimentoTare, FieldsDescription.DataVencimentoTare, DbType.DateTime);
        /// <summary>
        /// This Boolean field stores the column named InventarioId, while the two Int32 fields
        /// after it hold the InventarioIniId and InventarioFinId columns.
        /// </summary>
        private readonly Obberel.DI.TableAdapterField m_InventarioIni = new Obberel.DI.TableAdapterField(FieldsName.InventarioId, FieldsDescription.InventarioId, DbType.Boolean);
        private readonly Obberel.DI.TableAdapterField m_InventarioIniId = new Obberel.DI.TableAdapterField(FieldsName.InventarioIniId, FieldsDescription.InventarioIniId, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_InventarioFinId = new Obberel.DI.TableAdapterField(FieldsName.InventarioFinId, FieldsDescription.InventarioFinId, DbType.Int32);
        private readonly Obberel.DI.TableAdapterField m_GerarSegmentoM = new Obberel.DI.TableAdapterField(FieldsName.GerarSegmentoM, FieldsDescription.GerarSegmentoM, DbType.Boolean);

        /// <summary>
        /// Each property reads through its field's typed getter and writes by assigning Value, so
        /// the setters do no conversion of their own.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }
        public int EntidadeId
        {
            get => m_EntidadeId.GetInt32();
            set => m_EntidadeId.Value = value;
        }
        public DateTime DataInicial
        {
            get => m_DataInicial.GetDateTime();
            set => m_DataInicial.Value = value;
        }
        public DateTime DataFinal
        {
            get => m_DataFinal.GetDateTime();
            set => m_DataFinal.Value = value;
        }
        public DateTime DataReferencia
        {
            get => m_DataReferencia.GetDateTime();
            set => m_DataReferencia.Value = value;
        }
        public int TipoGiaId
        {
            get => m_TipoGiaId.GetInt32();
            set => m_TipoGiaId.Value = value;
        }
        /// <summary>
        /// Casts the stored integer straight to the enum, so an integer with no matching member
        /// comes back unchanged as that enum value, with no check.
        /// </summary>
        public TipoGiaToEnum TipoGiaToEnum
        {
            get => (TipoGiaToEnum)TipoGiaId;
            // Writes through TipoGiaId, so after this setter runs, TipoGiaId and m_TipoGiaId hold
            // the converted integer.
            set => TipoGiaId = value.To<int>();
        }
        public int TipoEscrituracaoGiaId
        {
            get => m_TipoEscrituracaoGia.GetInt32();
            set => m_TipoEscrituracaoGia.Value = value;
        }

        /// <summary>
        /// Same pairing as TipoGiaToEnum: reads and writes go through TipoEscrituracaoGiaId, which
        /// is backed by m_TipoEscrituracaoGia.
        /// </summary>
        public TipoEscrituracaoGiaToEnum TipoEscrituracaoGiaToEnum
        {
            get => (TipoEscrituracaoGiaToEnum)TipoEscrituracaoGiaId;
            set => TipoEscrituracaoGiaId = value.To<int>();
        }
        public int TipoEstabelecimentoGiaId
        {
            get => m_TipoEstabelecimentoGia.GetInt32();
            set => m_TipoEstabelecimentoGia.Value = value;
        }
        /// <summary>
        /// Same pairing again, over TipoEstabelecimentoGiaId and m_TipoEstabelecimentoGia.
        /// </summary>
        public TipoEstabelecimentoGiaToEnum TipoEstabelecimentoGiaToEnum
        {
            get => (TipoEstabelecimentoGiaToEnum)TipoEstabelecimentoGiaId;
            set => TipoEstabelecimentoGiaId = value.To<int>();
        }
        public bool PortadorTare
        {
            get => m_PostadorTare.GetBoolean();
            set => m_PostadorTare.Value = value;
        }
        public bool UsuarioEcf
        {
            get => m_UsuarioEcf.GetBoolean();
            set => m_UsuarioEcf.Value = value;
        }
        public bool MudancaDomicilio
        {
            get => m_MudancaDomicilio.GetBoolean();
            set => m_MudancaDomicilio.Value = value;
        }
        /// <summary>
        /// DataVencimentoTare and NumeroTare are stored in their own columns, and nothing in this
        /// class ties their values to PortadorTare.
        /// </summary>
        public DateTime DataVencimentoTare
        {
            get => m_DataVencimentoTare.GetDateTime();
            set => m_DataVencimentoTare.Value = value;
        }
        public string NumeroTare
        {
            get => m_NumeroTare.GetString();
            set => m_NumeroTare.Value = value;
        }
        /// <summary>
        /// Despite the Id suffix this property is a bool backed by m_InventarioIni, unlike the
        /// Int32 InventarioIniId and InventarioFinId that follow.
        /// </summary>
        public bool InventarioId
        {
            get => m_InventarioIni.GetBoolean();
            set => m_InventarioIni.Value = value;
        }
        public int InventarioIniId
        {
            get => m_InventarioIniId.GetInt32();
            set => m_InventarioIniId.Value = value;
        }
        public int InventarioFinId
        {
            get => m_InventarioFinId.GetInt32();
            set => m_InventarioFinId.Value = value;
        }
        public bool GerarSegmentoM
        {
            get => m_GerarSegmentoM.GetBoolean();
            set => m_GerarSegmentoM.Value = value;
        }

        /// <summary>
        /// Holds only the table name; its field is static and not readonly, unlike the entries in
        /// FieldsName and FieldsDescription.
        /// </summary>
        public struct Definition
        {
            public static string TableName = "GiaToSetting";
        }
        /// <summary>
        /// Column names passed as the first argument to each TableAdapterField; a member name and
        /// its string can differ, as PortadorTareId holds PortadorTare.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string TipoGiaId = "TipoGiaId";
            public static readonly string TipoEscrituracaoGiaId = "TipoEscrituracaoGiaId";
            public static readonly string TipoEstabelecimentoGiaId = "TipoEstabelecimentoGiaId";
            public static readonly string PortadorTareId = "PortadorTare";
            public static readonly string UsuarioEcfId = "UsuarioEcf";
            public static readonly string MudancaDomicilioId = "MudancaDomicilio";
            public static readonly string NumeroTare = "NumeroTare";
            public static readonly string DataVencimentoTare = "DataVencimentoTare";
            public static readonly string InventarioId = "InventarioId";
            public static readonly string InventarioIniId = "InventarioIniId";
            public static readonly string InventarioFinId = "InventarioFinId";
            public static readonly string GerarSegmentoM = "GerarSegmentoM";
        }
        /// <summary>
        /// Labels passed as the second argument to each field, keyed by the same member names as
        /// FieldsName.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string DataReferencia = "Data Referência";
            public static readonly string TipoGiaId = "Tipo de Gia";
            public static readonly string TipoEscrituracaoGiaId = "Tipo de Escrituração";
            public static readonly string TipoEstabelecimentoGiaId = "Tipo de Estabelecimento";
            public static readonly string PortadorTareId = "Portador Tare";
            public static readonly string UsuarioEcfId = "Usuário Ecf";
            public static readonly string MudancaDomicilioId = "Mudança de Domicílio";
            public static readonly string NumeroTare = "Número do Tare";
            public static readonly string DataVencimentoTare = "Data de Vencimento do Tare";
            public static readonly string InventarioId = "Inventário";
            public static readonly string InventarioIniId = "Inventário Inicial ID";
            public static readonly string InventarioFinId = "Inventário Final ID";
            public static readonly string GerarSegmentoM = "Gerar Segmento M";
        }
    }
}
