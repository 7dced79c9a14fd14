/*
 * Maps one table row, named by Definition.TableName, onto typed properties. Each column lives in a
 * private TableAdapterField built from the matching FieldsName and FieldsDescription strings.
 * Every getter reads its field through a typed accessor and every setter writes the field's Value,
 * so the fields hold the row state that the TableAdapter base receives. ObterColunasParaExcel
 * pairs some of the column names with their descriptions for spreadsheet output. This record has
 * no child list and no event handlers, and CorrecaoK270Id is kept as a plain integer with no
 * loading logic.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKCorrecaoDeApontamentoK275 : TableAdapter
    {
        /// <summary>
        /// Id is the only column here created with primaryKey and autoIncrement set, plus a default
        /// of 0 and a size of 11. The other columns pass only a name, a description and either a
        /// dbType or a size.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField
        (
            name: FieldsName.Id,
            description: FieldsDescription.Id,
            dbType: System.Data.DbType.Int32,
            size: 11,
            defaultValue: 0,
            primaryKey: true,
            autoIncrement: true
        );
        private TableAdapterField m_CorrecaoK270Id = new TableAdapterField
        (
            name: FieldsName.CorrecaoK270Id,
            description: FieldsDescription.CorrecaoK270Id,
            dbType: System.Data.DbType.Int32
        );
        private TableAdapterField m_DocBase = new TableAdapterField
        (
            name: FieldsName.DocBase,
            description: FieldsDescription.DocBase,
            dbType: System.Data.DbType.Int32
        );
        private TableAdapterField m_TransType = new TableAdapterField
        (
            name: FieldsName.TransType,
            description: FieldsDescription.TransType,
            dbType: System.Data.DbType.Int32
        );
        /// <summary>
        /// Text columns such as this one give a size (60 here, 200 for NomeItem) instead of a
        /// dbType, and their properties read them back with GetString.
        /// </summary>
        private TableAdapterField m_CodItem = new TableAdapterField
        (
            name: FieldsName.CodItem,
            description: FieldsDescription.CodItem,
            size: 60
        );
        private TableAdapterField m_NomeItem = new TableAdapterField
        (
            name: FieldsName.NomeItem,
            description: FieldsDescription.NomeItem,
            size: 200
        );
        /// <summary>
        /// Positive and negative corrections are two separate decimal columns rather than one
        /// signed value. Each setter writes only its own field, and neither value is derived from
        /// the other.
        /// </summary>
        private TableAdapterField m_QtdCorrecaoPositiva = new TableAdapterField
        (
            name: FieldsName.QtdCorrecaoPositiva,
            description: FieldsDescription.QtdCorrecaoPositiva,
            dbType: System.Data.DbType.Decimal
        );
        private TableAdapterField m_QtdCorrecaoNegativa = new TableAdapterField
        (
            name: FieldsName.QtdCorrecaoNegativa,
            description: FieldsDescription.QtdCorrecaoNegativa,
            dbType: System.Data.DbType.Decimal
        );
        private TableAdapterField m_CodInsumoSubstituido = new TableAdapterField
        (
            name: FieldsName.CodInsumoSubstituido,
            description: FieldsDescription.CodInsumoSubstituido,
            size: 60
        );
        /// <summary>
        /// TableName is the value handed to the base constructor, so changing this string changes
        /// the table name the adapter is created with.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "BlocoKCorrecaoDeApontamentoK275";
        }

        /// <summary>
        /// These strings serve both as the name of each TableAdapterField and as the keys returned
        /// by ObterColunasParaExcel, so editing one changes both places at once.
        /// </summary>
        public struct FieldsName
        {   
            public static readonly string Id = "Id";
            public static readonly string CorrecaoK270Id = "CorrecaoK270Id";
            public static readonly string DocBase = "DocBase";
            public static readonly string TransType = "TransType";
            public static readonly string CodItem = "CodItem";
            public static readonly string NomeItem = "NomeItem";
            public static readonly string QtdCorrecaoPositiva = "QtdCorrecaoPositiva";
            public static readonly string QtdCorrecaoNegativa = "QtdCorrecaoNegativa";
            public static readonly string CodInsumoSubstituido = "CodInsumoSubstituido";

        }
        /// <summary>
        /// Descriptions are the human-readable labels. They are passed to each field as its
        /// description and become the values in the spreadsheet column map.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string CorrecaoK270Id = "Id. Correcao";
            public static readonly string DocBase = "Documento Base";
            public static readonly string TransType = "TransType";
            public static readonly string CodItem = "Cod. Do Item";
            public static readonly string NomeItem = "Desc. Do Item";
            public static readonly string QtdCorrecaoPositiva = "Quantidade de Correção Positiva";
            public static readonly string QtdCorrecaoNegativa = "Quantidade Correção Negativa";
            public static readonly string CodInsumoSubstituido = "Cod. Insumo Substituído";

        }
        /// <summary>
        /// The constructor does nothing beyond passing the table name to the base.
        /// </summary>
        public BlocoKCorrecaoDeApontamentoK275() : base(Definition.TableName)
        {

        }
        /// <summary>
        /// Each property is a thin wrapper. The getter converts the stored value through GetInt32,
        /// GetString or GetDecimal, and the setter assigns the raw value to the field's Value.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int CorrecaoK270Id
        {
            get { return m_CorrecaoK270Id.GetInt32(); }
            set { m_CorrecaoK270Id.Value = value; }
        }
        public string CodItem
        {
            get { return m_CodItem.GetString(); }
            set { m_CodItem.Value = value; }
        }
        public int DocBase
        {
            get { return m_DocBase.GetInt32(); }
            set { m_DocBase.Value = value; }
        }
        /// <summary>
        /// TransType is stored and exposed as a bare int, with no mapping of its values in this
        /// class. It is also left out of the spreadsheet columns.
        /// </summary>
        public int TransType
        {
            get { return m_TransType.GetInt32(); }
            set { m_TransType.Value = value; }
        }
        public string NomeItem
        {
            get { return m_NomeItem.GetString(); }
            set { m_NomeItem.Value = value; }
        }
        public decimal QtdCorrecaoPositiva
        {
            get { return m_QtdCorrecaoPositiva.GetDecimal(); }
            set { m_QtdCorrecaoPositiva.Value = value; }
        }
        public decimal QtdCorrecaoNegativa
        {
            get { return m_QtdCorrecaoNegativa.GetDecimal(); }
            set { m_QtdCorrecaoNegativa.Value = value; }
        }
        public string CodInsumoSubstituido
        {
            get { return m_CodInsumoSubstituido.GetString(); }
            set { m_CodInsumoSubstituido.Value = value; }
        }

        /// <summary>
        /// Builds a new dictionary on every call, so callers may change the result freely. It has
        /// six entries, mapping each column name to its description, and it leaves out Id,
        /// TransType and NomeItem. The collection initializer calls Add, so a repeated key would
        /// throw ArgumentException on every call.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>()
            {
                    {FieldsName.CorrecaoK270Id, FieldsDescription.CorrecaoK270Id},
                    {FieldsName.CodItem, FieldsDescription.CodItem},
                    {FieldsName.DocBase, FieldsDescription.DocBase},
                    {FieldsName.QtdCorrecaoPositiva, FieldsDescription.QtdCorrecaoPositiva},
                    {FieldsName.QtdCorrecaoNegativa, FieldsDescription.QtdCorrecaoNegativa},
                    {FieldsName.CodInsumoSubstituido, FieldsDescription.CodInsumoSubstituido},
            };
        }    
    }
}
