/*
 * Maps one row of the LcdprTerceiros table: a counterparty linked to a property through
 * LcdprImovelId, with its type code, CPF/CNPJ, name and share percentage. Each column is a
 * TableAdapterField built from its FieldsName and FieldsDescription entries, and the typed
 * properties read and write that field's Value. The constructor subscribes no events, so unlike
 * LcdprContasBancarias, this class moves no child rows when it is loaded or saved.
 */
using System;
using System.Text;
using LinqToDB.Mapping;
using Obberel.DI;
using GaldeZa.Infra.DB.Sqlite;
using System.Data;

namespace GaldeZa.DI.Lcdpr.Settings
{
    public class LcdprTerceiros : TableAdapter
    {
        /// <summary>
        /// Passes the same table-name-and-false pair to the base as LcdprContasBancarias does, but
        /// wires no handlers.
        /// </summary>
        public LcdprTerceiros() : base(Definition.TableName, false) {             
        }
      
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32 , 11, 0, true, true);
        public int ID { get { return m_ID.GetInt32(); } set { m_ID.Value = value; } }

        TableAdapterField m_LcdprImovelId = new TableAdapterField(FieldsName.LcdprImovelId, FieldsDescription.LcdprImovelId, DbType.Int32);
        public int LcdprImovelId { get { return m_LcdprImovelId.GetInt32(); } set { m_LcdprImovelId.Value = value; } }

        /// <summary>
        /// Held as a plain Int32 with no enum type attached, so any code value fits here.
        /// </summary>
        TableAdapterField m_TipoContraparte = new TableAdapterField(FieldsName.TipoContraparte, FieldsDescription.TipoContraparte, DbType.Int32);
        public int TipoContraparte { get { return m_TipoContraparte.GetInt32(); } set { m_TipoContraparte.Value = value; } }

        TableAdapterField m_CpfCnpjContraparte = new TableAdapterField(FieldsName.CpfCnpjContraparte, FieldsDescription.CpfCnpjContraparte, 20);
        public string CpfCnpjContraparte { get { return m_CpfCnpjContraparte.GetString(); } set { m_CpfCnpjContraparte.Value = value; } }

        TableAdapterField m_NomeContraparte = new TableAdapterField(FieldsName.NomeContraparte, FieldsDescription.NomeContraparte, 100);
        public string NomeContraparte { get { return m_NomeContraparte.GetString(); } set { m_NomeContraparte.Value = value; } }

        /// <summary>
        /// Uses decimal rather than a binary floating type, so a share such as 33.33 keeps its
        /// exact decimal digits.
        /// </summary>
        TableAdapterField m_PercContraparte = new TableAdapterField(FieldsName.PercContraparte, FieldsDescription.PercContraparte, DbType.Decimal);
        public decimal PercContraparte { get { return m_PercContraparte.GetDecimal(); } set { m_PercContraparte.Value = value; } }

        public struct Definition
        {
            public static readonly string TableName = "LcdprTerceiros";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string LcdprImovelId = "LcdprImovelId";
            public static readonly string TipoContraparte = "TipoContraparte";
            public static readonly string CpfCnpjContraparte = "CpfCnpjContraparte";
            public static readonly string NomeContraparte = "NomeContraparte";
            public static readonly string PercContraparte = "PercContraparte";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string LcdprImovelId = "Código do Imóvel no LCDPR";
            public static readonly string TipoContraparte = "Tipo de Terceiro";
            public static readonly string CpfCnpjContraparte = "CPF/CNPJ do terceiro";
            public static readonly string NomeContraparte = "Nome do terceiro";
            public static readonly string PercContraparte = "% Participação";
        }
    }
}
