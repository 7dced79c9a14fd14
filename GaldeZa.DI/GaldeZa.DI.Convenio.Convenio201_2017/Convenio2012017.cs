/*
 * Maps one row of the Convenio2012017 table: one item line of an invoice, with its invoice header
 * and the related NF document. Each column is declared four times, always in parallel: a name
 * constant, a display label, a TableAdapterField that holds the value, and a typed property that
 * reads and writes that field. The TableAdapter base, given the table name in the constructor,
 * does the storage. Rows are tied to a period through PeriodoId. Convenio2012017Pariodo loads its
 * lines by filtering on PeriodoId and stamps its own Id onto each line before saving them.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.Convenio.Convenio201_2017
{
    public class Convenio2012017 : TableAdapter
    {
        /// <summary>
        /// Holds the table name that the constructor passes to the TableAdapter base, so any change
        /// here changes which table the rows are read from and written to.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "Convenio2012017";
        }

        /// <summary>
        /// Column names come from nameof, so each string equals its constant's identifier, for
        /// example "PeriodoId". Renaming a constant therefore renames the column it maps to, and
        /// Convenio2012017Pariodo filters on PeriodoId through this struct.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = nameof(Id);
            public static readonly string PeriodoId = nameof(PeriodoId);
            public static readonly string DataEmissaoDaFatura = nameof(DataEmissaoDaFatura);
            public static readonly string Modelo = nameof(Modelo);
            public static readonly string Serie = nameof(Serie);
            public static readonly string CpfCnpjDestinatario = nameof(CpfCnpjDestinatario);
            public static readonly string UF = nameof(UF);
            public static readonly string NomeRazaoSocial = nameof(NomeRazaoSocial);
            public static readonly string NumFatura = nameof(NumFatura);
            public static readonly string NumOrdemItem = nameof(NumOrdemItem);
            public static readonly string ItemCode = nameof(ItemCode);
            public static readonly string ItemName = nameof(ItemName);
            public static readonly string ValorDoItem = nameof(ValorDoItem);
            public static readonly string OrigemDoItem = nameof(OrigemDoItem);
            public static readonly string RazaoSocialParticipante = nameof(RazaoSocialParticipante);
            public static readonly string CnpjSocialParticipante = nameof(CnpjSocialParticipante);
            public static readonly string TotalDaFatura = nameof(TotalDaFatura);
            public static readonly string DataEmissaoDaNF = nameof(DataEmissaoDaNF);
            public static readonly string ModeloNF = nameof(ModeloNF);
            public static readonly string SerieNF = nameof(SerieNF);
            public static readonly string DocEntry = nameof(DocEntry);
            public static readonly string TotalDaNota = nameof(TotalDaNota);
            public static readonly string ObjType = nameof(ObjType);
            public static readonly string Serial = nameof(Serial);
        }

        /// <summary>
        /// Human-readable labels passed as the second argument of each TableAdapterField, paired
        /// with FieldsName by matching identifiers. The NF model and series labels are spelled
        /// ModeloNf and SerieNf here but ModeloNF and SerieNF in FieldsName, so a search by name
        /// must allow for the case difference.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string PeriodoId = "PeriodoId";
            public static readonly string DataEmissaoDaFatura = "Data Emissão Da Fatura";
            public static readonly string Modelo = "Modelo";
            public static readonly string Serie = "Série";
            public static readonly string CpfCnpjDestinatario = "CPF/CNPJ Destinatário";
            public static readonly string UF = "UF";
            public static readonly string NomeRazaoSocial = "Nome Razão Social";
            public static readonly string NumFatura = "Número Da Fatura";
            public static readonly string NumOrdemItem = "Número Ordem do Item";
            public static readonly string ItemCode = "Cod. Do Item";
            public static readonly string ItemName = "Desc. Do Item";
            public static readonly string ValorDoItem = "Valor Do Item";
            public static readonly string OrigemDoItem = "Origem Do Item";
            public static readonly string RazaoSocialParticipante = "Razão Social do Participante";
            public static readonly string CnpjSocialParticipante = "CNPJ Social Participante";
            public static readonly string TotalDaFatura = "Total Da Fatura";
            public static readonly string DataEmissaoDaNF = "Data Emissão Da NF";
            public static readonly string ModeloNf = "Modelo da NF";
            public static readonly string SerieNf = "Série NF";
            public static readonly string DocEntry = "Nº Da NF";
            public static readonly string TotalDaNota = "Total Da NF";
            public static readonly string ObjType = "ObjType";
            public static readonly string Serial = "Serial";
        }

        /// <summary>
        /// Only this field is flagged as primary key and auto-increment. The Id property exposes
        /// it, and the period class matches its own Id against PeriodoId through the sibling
        /// property.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, primaryKey: true, autoIncrement: true);
        /// <summary>
        /// Link to the owning period row. Convenio2012017Pariodo.SalvarConvenio overwrites it with
        /// the period's Id before saving the lines, and ObterConveniosDoPeriodoSalvos reads the
        /// lines back by this column.
        /// </summary>
        private readonly TableAdapterField m_PeriodoId = new TableAdapterField(FieldsName.PeriodoId, FieldsDescription.PeriodoId, DbType.Int32);
        /// <summary>
        /// Although the name is DocEntry, its label shows it as the NF number, and it is stored as
        /// an integer rather than text.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, FieldsDescription.DocEntry, DbType.Int32);
        /// <summary>
        /// Text columns use the overload that takes an integer in place of a DbType. The matching
        /// properties read these columns back with GetString.
        /// </summary>
        private readonly TableAdapterField m_NumFatura = new TableAdapterField(FieldsName.NumFatura, FieldsDescription.NumFatura, 40);
        private readonly TableAdapterField m_DataEmissaoDaFatura = new TableAdapterField(FieldsName.DataEmissaoDaFatura, FieldsDescription.DataEmissaoDaFatura, DbType.DateTime);
        private readonly TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 2);
        private readonly TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 3);
        private readonly TableAdapterField m_CpfCnpjDestinatario = new TableAdapterField(FieldsName.CpfCnpjDestinatario, FieldsDescription.CpfCnpjDestinatario, 20);
        private readonly TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private readonly TableAdapterField m_NomeRazaoSocial = new TableAdapterField(FieldsName.NomeRazaoSocial, FieldsDescription.NomeRazaoSocial, 35);
        private readonly TableAdapterField m_NumOrdemItem = new TableAdapterField(FieldsName.NumOrdemItem, FieldsDescription.NumOrdemItem, DbType.Int32);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, FieldsDescription.ItemCode, 10);
        private readonly TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, FieldsDescription.ItemName, 40);
        /// <summary>
        /// Money columns (item value, invoice total, note total) use DbType.Decimal and are read
        /// back with GetDecimal.
        /// </summary>
        private readonly TableAdapterField m_ValorDoItem = new TableAdapterField(FieldsName.ValorDoItem, FieldsDescription.ValorDoItem, DbType.Decimal);
        private readonly TableAdapterField m_OrigemDoItem = new TableAdapterField(FieldsName.OrigemDoItem, FieldsDescription.OrigemDoItem, DbType.Int32);
        private readonly TableAdapterField m_RazaoSocialParticipante = new TableAdapterField(FieldsName.RazaoSocialParticipante, FieldsDescription.RazaoSocialParticipante, 35);
        private readonly TableAdapterField m_CnpjSocialParticipante = new TableAdapterField(FieldsName.CnpjSocialParticipante, FieldsDescription.CnpjSocialParticipante, 20);
        private readonly TableAdapterField m_TotalDaFatura = new TableAdapterField(FieldsName.TotalDaFatura, FieldsDescription.TotalDaFatura, DbType.Decimal);
        /// <summary>
        /// The NF-side date is kept apart from the invoice date at DataEmissaoDaFatura, so one row
        /// can carry both the invoice and the related NF.
        /// </summary>
        private readonly TableAdapterField m_DataEmissaoDaNF = new TableAdapterField(FieldsName.DataEmissaoDaNF, FieldsDescription.DataEmissaoDaNF, DbType.DateTime);
        private readonly TableAdapterField m_ModeloNF = new TableAdapterField(FieldsName.ModeloNF, FieldsDescription.ModeloNf, 2);
        private readonly TableAdapterField m_SerieNF = new TableAdapterField(FieldsName.SerieNF, FieldsDescription.SerieNf, 3);
        private readonly TableAdapterField m_TotalDaNota = new TableAdapterField(FieldsName.TotalDaNota, FieldsDescription.TotalDaNota, DbType.Decimal);
        private readonly TableAdapterField m_ObjType = new TableAdapterField(FieldsName.ObjType, FieldsDescription.ObjType, DbType.Int32);
        private readonly TableAdapterField m_Serial = new TableAdapterField(FieldsName.Serial, FieldsDescription.Serial, DbType.Int32);

        /// <summary>
        /// Binds the instance to the table name from Definition. No field values are set here, so a
        /// new row starts with whatever defaults the fields hold.
        /// </summary>
        public Convenio2012017() : base(Definition.TableName)
        {
        }

        /// <summary>
        /// Every property in this class follows the same pattern: the getter converts the stored
        /// field value with the typed accessor, and the setter puts the value into the field's
        /// Value. Changing a property's type means also changing the accessor it calls.
        /// </summary>
        public int Id
        {
            get => m_Id.GetInt32();
            set => m_Id.Value = value;
        }

        public int DocEntry
        {
            get => m_DocEntry.GetInt32();
            set => m_DocEntry.Value = value;
        }

        public DateTime DataEmissaoDaFatura
        {
            get => m_DataEmissaoDaFatura.GetDateTime();
            set => m_DataEmissaoDaFatura.Value = value;
        }

        public string Modelo
        {
            get => m_Modelo.GetString();
            set => m_Modelo.Value = value;
        }

        public string Serie
        {
            get => m_Serie.GetString();
            set => m_Serie.Value = value;
        }

        public string CpfCnpjDestinatario
        {
            get => m_CpfCnpjDestinatario.GetString();
            set => m_CpfCnpjDestinatario.Value = value;
        }

        public string UF
        {
            get => m_UF.GetString();
            set => m_UF.Value = value;
        }

        public string NomeRazaoSocial
        {
            get => m_NomeRazaoSocial.GetString();
            set => m_NomeRazaoSocial.Value = value;
        }

        public string NumFatura
        {
            get => m_NumFatura.GetString();
            set => m_NumFatura.Value = value;
        }

        public int NumOrdemItem
        {
            get => m_NumOrdemItem.GetInt32();
            set => m_NumOrdemItem.Value = value;
        }

        public string ItemCode
        {
            get => m_ItemCode.GetString();
            set => m_ItemCode.Value = value;
        }

        public string ItemName
        {
            get => m_ItemName.GetString();
            set => m_ItemName.Value = value;
        }

        public decimal ValorDoItem
        {
            get => m_ValorDoItem.GetDecimal();
            set => m_ValorDoItem.Value = value;
        }

        public int OrigemDoItem
        {
            get => m_OrigemDoItem.GetInt32();
            set => m_OrigemDoItem.Value = value;
        }

        public string RazaoSocialParticipante
        {
            get => m_RazaoSocialParticipante.GetString();
            set => m_RazaoSocialParticipante.Value = value;
        }

        public string CnpjSocialParticipante
        {
            get => m_CnpjSocialParticipante.GetString();
            set => m_CnpjSocialParticipante.Value = value;
        }

        public decimal TotalDaFatura
        {
            get => m_TotalDaFatura.GetDecimal();
            set => m_TotalDaFatura.Value = value;
        }

        public DateTime DataEmissaoDaNF
        {
            get => m_DataEmissaoDaNF.GetDateTime();
            set => m_DataEmissaoDaNF.Value = value;
        }

        public string ModeloNF
        {
            get => m_ModeloNF.GetString();
            set => m_ModeloNF.Value = value;
        }

        public string SerieNF
        {
            get => m_SerieNF.GetString();
            set => m_SerieNF.Value = value;
        }

        public decimal TotalDaNota
        {
            get => m_TotalDaNota.GetDecimal();
            set => m_TotalDaNota.Value = value;
        }

        /// <summary>
        /// Set by Convenio2012017Pariodo when it saves, so a value assigned here before the period
        /// is saved is replaced by the period's Id.
        /// </summary>
        public int PeriodoId
        {
            get => m_PeriodoId.GetInt32();
            set => m_PeriodoId.Value = value;
        }

        public int ObjType
        {
            get => m_ObjType.GetInt32();
            set => m_ObjType.Value = value;
        }

        public int Serial
        {
            get => m_Serial.GetInt32();
            set => m_Serial.Value = value;
        }
    }
}
