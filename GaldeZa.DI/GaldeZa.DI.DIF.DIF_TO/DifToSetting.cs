/*
 * Describes one row of the DifToSetting table as a TableAdapter subclass. Each column is declared
 * once as a TableAdapterField, built from a column name in FieldsName and a label in
 * FieldsDescription. Each public property reads through its field's typed getter and writes by
 * assigning the field's Value. The int-backed properties TipoDifId, FinalidadeId,
 * TipoEscrituracaoDifId, TipoEstabelecimentoDifId and RetificacaoId each have an enum twin that
 * casts the same stored number, so both views always agree. The values kept here are largely the
 * same inputs that DifToStore exposes as properties: entity, period, inventory ids, previous-city
 * data, and cash and equity totals.
 */
using System;
using System.Data;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class DifToSetting : TableAdapter
    {
        /// <summary>
        /// Table name handed to the base constructor. It is a static field that is not readonly, so
        /// assigning it changes the name used by every instance created afterwards.
        /// </summary>
        public struct Definition
        {
            public static string TableName = "DifToSetting";
        }

        /// <summary>
        /// Column names as stored in the table. Three differ from their constant's name:
        /// RetificacaoId is the column Retificacao, FinalidadeId is Finalidade and
        /// MudancaDomicilioId is MudancaDomicilio. Code that builds queries must use these strings,
        /// not the property names.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string TipoDifId = "TipoDifId";
            public static readonly string TipoEscrituracaoDifId = "TipoEscrituracaoDifId";
            public static readonly string TipoEstabelecimentoDifId = "TipoEstabelecimentoDifId";
            public static readonly string RetificacaoId = "Retificacao";
            public static readonly string FinalidadeId = "Finalidade";
            public static readonly string MudancaDomicilioId = "MudancaDomicilio";
            public static readonly string InventarioId = "InventarioId";
            public static readonly string InventarioIniId = "InventarioIniId";
            public static readonly string InventarioFinId = "InventarioFinId";
            public static readonly string DataInicialCidadeAnterior = "DataInicialCidadeAnterior";
            public static readonly string DataFinalCidadeAnterior = "DataFinalCidadeAnterior";
            public static readonly string CodIBGECidadeAnterior = "CodIBGECidadeAnterior";
            public static readonly string SaldoCaixaInicial = "SaldoCaixaInicial";
            public static readonly string SaldoCaixaFinal = "SaldoCaixaFinal";
            public static readonly string ValorPatrimonioLiquido = "ValorPatrimonioLiquido";
        }

        /// <summary>
        /// Display labels paired one-to-one with FieldsName by member name. Each TableAdapterField
        /// below takes the matching name and label, so adding a column means adding an entry with
        /// the same member name to both structs.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "Entidade";
            public static readonly string DataInicial = "Data Inicial";
            public static readonly string DataFinal = "Data Final";
            public static readonly string DataReferencia = "Data Referência";
            public static readonly string TipoDifId = "Tipo de Dif";
            public static readonly string TipoEscrituracaoDifId = "Tipo de Escrituração";
            public static readonly string TipoEstabelecimentoDifId = "Tipo de Estabelecimento";
            public static readonly string RetificacaoId = "Retificacao";
            public static readonly string FinalidadeId = "Finalidade";
            public static readonly string MudancaDomicilioId = "Mudança de Domicílio";
            public static readonly string InventarioId = "Inventário";
            public static readonly string InventarioIniId = "Inventário Inicial ID";
            public static readonly string InventarioFinId = "Inventário Final ID";
            public static readonly string DataInicialCidadeAnterior = "Data Inicial Cidade Anterior";
            public static readonly string DataFinalCidadeAnterior = "Data Final Cidade Anterior";
            public static readonly string CodIBGECidadeAnterior = "Cod IBGE Cidade Anterior";
            public static readonly string SaldoCaixaInicial = "SaldoCaixaInicial";
            public static readonly string SaldoCaixaFinal = "SaldoCaixaFinal";
            public static readonly string ValorPatrimonioLiquido = "ValorPatrimonioLiquido";
        }

        /// <summary>
        /// Primary key field. It is the only field that passes the extra arguments 11, 0, true,
        /// true after its DbType; every other field uses the shorter constructor.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, DbType.DateTime);
        private readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, DbType.DateTime);
        private readonly TableAdapterField m_DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, DbType.DateTime);
        private readonly TableAdapterField m_TipoDifId = new TableAdapterField(FieldsName.TipoDifId,FieldsDescription.TipoDifId,DbType.Int32);
        private readonly TableAdapterField m_TipoEscrituracaoDif = new TableAdapterField(FieldsName.TipoEscrituracaoDifId,FieldsDescription.TipoEscrituracaoDifId,DbType.Int32);
        private readonly TableAdapterField m_TipoEstabelecimentoDif = new TableAdapterField(FieldsName.TipoEstabelecimentoDifId,FieldsDescription.TipoEstabelecimentoDifId,DbType.Int32);
        private readonly TableAdapterField m_RetificacaoId = new TableAdapterField(FieldsName.RetificacaoId,FieldsDescription.RetificacaoId,DbType.Int32);
        private readonly TableAdapterField m_FinalidadeId = new TableAdapterField(FieldsName.FinalidadeId,FieldsDescription.FinalidadeId,DbType.Int32);
        /// <summary>
        /// MudancaDomicilio and InventarioId are both declared DbType.Boolean and read with
        /// GetBoolean. InventarioId here is therefore a yes/no value, unlike the Int32 fields
        /// InventarioIniId and InventarioFinId that follow it.
        /// </summary>
        private readonly TableAdapterField m_MudancaDomicilio = new TableAdapterField(FieldsName.MudancaDomicilioId,FieldsDescription.MudancaDomicilioId,DbType.Boolean);
        private readonly TableAdapterField m_InventarioId = new TableAdapterField(FieldsName.InventarioId,FieldsDescription.InventarioId,DbType.Boolean);
        private readonly TableAdapterField m_InventarioIniId = new TableAdapterField(FieldsName.InventarioIniId,FieldsDescription.InventarioIniId,DbType.Int32);
        private readonly TableAdapterField m_InventarioFinId = new TableAdapterField(FieldsName.InventarioFinId,FieldsDescription.InventarioFinId,DbType.Int32);
        private readonly TableAdapterField m_DataInicialCidadeAnterior = new TableAdapterField(FieldsName.DataInicialCidadeAnterior, FieldsDescription.DataInicialCidadeAnterior, DbType.DateTime);
        private readonly TableAdapterField m_DataFinalCidadeAnterior = new TableAdapterField(FieldsName.DataFinalCidadeAnterior,FieldsDescription.DataFinalCidadeAnterior, DbType.DateTime);
        /// <summary>
        /// Built with the overload that takes a number in place of a DbType. The matching property
        /// reads it with GetString, so the city code is handled as text.
        /// </summary>
        private readonly TableAdapterField m_CodIBGECidadeAnterior = new TableAdapterField(FieldsName.CodIBGECidadeAnterior, FieldsDescription.CodIBGECidadeAnterior, 10);
        private readonly TableAdapterField m_SaldoCaixaInicial = new TableAdapterField(FieldsName.SaldoCaixaInicial, FieldsDescription.SaldoCaixaInicial,DbType.Decimal);
        private readonly TableAdapterField m_SaldoCaixaFinal = new TableAdapterField(FieldsName.SaldoCaixaFinal, FieldsDescription.SaldoCaixaFinal, DbType.Decimal);
        private readonly TableAdapterField m_ValorPatrimonioLiquido = new TableAdapterField(FieldsName.ValorPatrimonioLiquido, FieldsDescription.ValorPatrimonioLiquido, DbType.Decimal);

        /// <summary>
        /// Binds the instance to the table named in Definition.TableName by passing it to the base
        /// constructor together with false.
        /// </summary>
        public DifToSetting() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Copy constructor that takes over difToSetting's values through the inherited CopyBy.
        /// Because no base constructor is named, it runs the base type's parameterless constructor,
        /// not the one that receives Definition.TableName.
        /// </summary>
        public DifToSetting(DifToSetting difToSetting)
        {
            CopyBy(difToSetting);
        }

        /// <summary>
        /// Every scalar property below follows the same pattern. It reads with the getter matching
        /// its field's type (GetInt32, GetDateTime, GetDecimal, GetString or GetBoolean) and writes
        /// by assigning Value, so the field object is the only storage for the value.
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

        public int TipoDifId
        {
            get => m_TipoDifId.GetInt32();
            set => m_TipoDifId.Value = value;
        }

        /// <summary>
        /// Enum view of TipoDifId. The getter casts the stored int, so a number with no matching
        /// member comes back as an unnamed enum value instead of failing. The setter converts with
        /// To&lt;int&gt;() and stores through TipoDifId. Example: setting TipoDifId to 2 makes this
        /// property return (TipoDifToEnum)2.
        /// </summary>
        public TipoDifToEnum TipoDifToEnum
        {
            get => (TipoDifToEnum)TipoDifId;
            set => TipoDifId = value.To<int>();
        }

        public int FinalidadeId
        {
            get => m_FinalidadeId.GetInt32();
            set => m_FinalidadeId.Value = value;
        }

        /// <summary>
        /// Same cast-and-store pattern as TipoDifToEnum, applied to FinalidadeId, whose column is
        /// named Finalidade.
        /// </summary>
        public FinalidadeDifToEnum FinalidadeArquivoDifToEnum
        {
            get => (FinalidadeDifToEnum)FinalidadeId;
            set => FinalidadeId = value.To<int>();
        }

        public int TipoEscrituracaoDifId
        {
            get => m_TipoEscrituracaoDif.GetInt32();
            set => m_TipoEscrituracaoDif.Value = value;
        }

        public TipoEscrituracaoDifToEnum TipoEscrituracaoDifToEnum
        {
            get => (TipoEscrituracaoDifToEnum)TipoEscrituracaoDifId;
            set => TipoEscrituracaoDifId = value.To<int>();
        }

        public int TipoEstabelecimentoDifId
        {
            get => m_TipoEstabelecimentoDif.GetInt32();
            set => m_TipoEstabelecimentoDif.Value = value;
        }

        public TipoEstabelecimentoDifToEnum TipoEstabelecimentoDifToEnum
        {
            get => (TipoEstabelecimentoDifToEnum)TipoEstabelecimentoDifId;
            set => TipoEstabelecimentoDifId = value.To<int>();
        }

        public int RetificacaoId
        {
            get => m_RetificacaoId.GetInt32();
            set => m_RetificacaoId.Value = value;
        }
        /// <summary>
        /// Enum view of RetificacaoId, stored in the column Retificacao, using the same
        /// cast-and-store pattern as TipoDifToEnum.
        /// </summary>
        public RetificacaoDifToEnum RetificacaoArquivoDifToEnum
        {
            get => (RetificacaoDifToEnum)RetificacaoId;
            set => RetificacaoId = value.To<int>();
        }

        public bool MudancaDomicilio
        {
            get => m_MudancaDomicilio.GetBoolean();
            set => m_MudancaDomicilio.Value = value;
        }

        public bool InventarioId
        {
            get => m_InventarioId.GetBoolean();
            set => m_InventarioId.Value = value;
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

        /// <summary>
        /// The three previous-city properties are stored independently of each other. Nothing in
        /// this class requires them to be filled when MudancaDomicilio is true, or clears them when
        /// it is false.
        /// </summary>
        public DateTime DataInicialCidadeAnterior
        {
            get => m_DataInicialCidadeAnterior.GetDateTime();
            set => m_DataInicialCidadeAnterior.Value = value;
        }

        public DateTime DataFinalCidadeAnterior
        {
            get => m_DataFinalCidadeAnterior.GetDateTime();
            set => m_DataFinalCidadeAnterior.Value = value;
        }

        public string CodIBGECidadeAnterior
        {
            get => m_CodIBGECidadeAnterior.GetString();
            set => m_CodIBGECidadeAnterior.Value = value;
        }

        /// <summary>
        /// Cash balances and equity value are declared DbType.Decimal and read with GetDecimal, so
        /// amounts keep decimal precision instead of binary floating-point rounding.
        /// </summary>
        public decimal SaldoCaixaInicial
        {
            get => m_SaldoCaixaInicial.GetDecimal();
            set => m_SaldoCaixaInicial.Value = value;
        }

        public decimal SaldoCaixaFinal
        {
            get => m_SaldoCaixaFinal.GetDecimal();
            set => m_SaldoCaixaFinal.Value = value;
        }

        public decimal ValorPatrimonioLiquido
        {
            get => m_ValorPatrimonioLiquido.GetDecimal();
            set => m_ValorPatrimonioLiquido.Value = value;
        }
    }
}
