/*
 * Stores one tax row for a document line and writes back the adjusted tax values for that line.
 * Each column is held in a private TableAdapterField, and a typed property reads or writes it.
 * FieldsName gives the column text that both the fields and the SQL use. Update writes only the
 * adjustment flag and the five U_TX_ amounts to the table named by TableName, matching the row on
 * DocEntry and LineSeq. On HANA it builds a statement with the values written into the text, and
 * on other databases it sends a parameterized statement. Before calling Update, the caller must
 * set TableName, DocEntry, LineSeq and the adjusted values.
 */
using System;
using System.Data;

using Obberel.DI;
using Obberel.DI.B1;
using SAPbobsCOM;
using System.Text;
using TaxOne.Tipos;

namespace GaldeZa.DI.DocumentTaxes
{
    /// <summary>
    /// Adapter for one tax row, registered with the base under the name "DocumentTax". Create is
    /// empty, so rows are only changed through Update, which targets TableName rather than that
    /// base name.
    /// </summary>
    public class DocumentTax : TableAdapter
    {
        /// <summary>
        /// Column names shared by the field declarations and the SQL that Update builds, so
        /// renaming a value here changes the column the statements address. Each value is written
        /// into the SQL text exactly as it appears here.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string DocEntry = "DocEntry";
            public static readonly string DocNum = "DocNum";
            public static readonly string DocSerial = "DocSerial";
            public static readonly string Document = "Document";

            public static readonly string SeqCode = "SeqCode";
            public static readonly string Business = "Business";
            public static readonly string CardCode = "cardCode";
            public static readonly string CardName = "CardName";

            public static readonly string Item = "Item";
            public static readonly string ItemCode = "ItemCode";
            public static readonly string ItemName = "ItemName";

            public static readonly string DocDate = "DocDate";
            public static readonly string TaxDate = "TaxDate";

            public static readonly string LineSeq = "LineSeq";
            public static readonly string RelateType = "RelateType";
            public static readonly string ExpnsName = "ExpnsName";
            public static readonly string Code = "Code";
            public static readonly string BaseSum = "BaseSum";
            public static readonly string TaxRate = "TaxRate";
            public static readonly string TaxSum = "TaxSum";
            public static readonly string U_ExcAmtL = "U_ExcAmtL";
            public static readonly string U_OthAmtL = "U_OthAmtL";
            public static readonly string Entity = "Entity";
            public static readonly string TaxType = "TaxType";
            public static readonly string U_TX_Adjusted = "U_TX_Adjusted";
            public static readonly string U_TX_BaseSum = "U_TX_BaseSum";
            public static readonly string U_TX_TaxRate = "U_TX_TaxRate";
            public static readonly string U_TX_TaxSum = "U_TX_TaxSum";
            public static readonly string U_TX_U_ExcAmtL = "U_TX_U_ExcAmtL";
            public static readonly string U_TX_U_OthAmtL = "U_TX_U_OthAmtL";

        }

        /// <summary>
        /// Display labels, one for each FieldsName entry under the same member name; nothing in
        /// this class reads them.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string DocEntry = "Nº Interno";
            public static readonly string DocNum = "Número do Documento";
            public static readonly string DocSerial = "Serial";
            public static readonly string Document = "Document";

            public static readonly string SeqCode = "Código da Sequencia";
            public static readonly string Business = "Business";
            public static readonly string CardCode = "Cód. Parceiro de Negócios";
            public static readonly string CardName = "Parceiro de Negócios";

            public static readonly string Item = "Item";
            public static readonly string ItemCode = "Cód. do Item";
            public static readonly string ItemName = "Descrição do Item";

            public static readonly string DocDate = "Data do Lançamento";
            public static readonly string TaxDate = "Data de Documento";

            public static readonly string LineSeq = "Sequência da Linha";
            public static readonly string RelateType = "RelateType";
            public static readonly string ExpnsName = "Despesa Adicional";
            public static readonly string Code = "Categoria do Imposto";
            public static readonly string BaseSum = "Base de Cálculo";
            public static readonly string TaxRate = "Alíquota";
            public static readonly string TaxSum = "Total do Imposto";
            public static readonly string U_ExcAmtL = "Total de Isentos";
            public static readonly string U_OthAmtL = "Total de Outros";
            public static readonly string Entity = "Entidade";
            public static readonly string TaxType = "Tipo do Imposto";
            public static readonly string U_TX_Adjusted = "Ajustado";
            public static readonly string U_TX_BaseSum = "Cálculo de Base (Ajust.)";
            public static readonly string U_TX_TaxRate = "Alíquota (Ajust.)";
            public static readonly string U_TX_TaxSum = "Total de Imposto (Ajust.)";
            public static readonly string U_TX_U_ExcAmtL = "Total de Isentos (Ajust.)";
            public static readonly string U_TX_U_OthAmtL = "Total de Outros (Ajust.)";

        }        

        /// <summary>
        /// Each field starts with a null value. Numeric and date columns pass a DbType, while the
        /// text columns pass a number instead, such as 10 for Code and 200 for CardName.
        /// </summary>
        private readonly TableAdapterField m_DocEntry = new TableAdapterField(FieldsName.DocEntry, null, DbType.Int32);
        private readonly TableAdapterField m_DocNum = new TableAdapterField(FieldsName.DocNum, null, DbType.Int32);
        private readonly TableAdapterField m_DocSerial = new TableAdapterField(FieldsName.DocSerial, null, DbType.Int32);
        private readonly TableAdapterField m_SeqCode = new TableAdapterField(FieldsName.SeqCode, null, DbType.Int32);

        private readonly TableAdapterField m_DocDate = new TableAdapterField(FieldsName.DocDate, null, DbType.DateTime);
        private readonly TableAdapterField m_TaxDate = new TableAdapterField(FieldsName.TaxDate, null, DbType.DateTime);

        private readonly TableAdapterField m_LineSeq = new TableAdapterField(FieldsName.LineSeq, null, DbType.Int32);
        private readonly TableAdapterField m_Code = new TableAdapterField(FieldsName.Code, null, 10);
        private readonly TableAdapterField m_CardCode = new TableAdapterField(FieldsName.CardCode, null, 15);
        private readonly TableAdapterField m_CardName = new TableAdapterField(FieldsName.CardName, null, 200);
        private readonly TableAdapterField m_ItemCode = new TableAdapterField(FieldsName.ItemCode, null, 15);
        private readonly TableAdapterField m_ItemName = new TableAdapterField(FieldsName.ItemName, null, 200);
        private readonly TableAdapterField m_RelateType = new TableAdapterField(FieldsName.RelateType, null, DbType.Int32);
        private readonly TableAdapterField m_BaseSum = new TableAdapterField(FieldsName.BaseSum, null, DbType.Decimal);
        private readonly TableAdapterField m_TaxRate = new TableAdapterField(FieldsName.TaxRate, null, DbType.Decimal);
        private readonly TableAdapterField m_TaxSum = new TableAdapterField(FieldsName.TaxSum, null, DbType.Decimal);
        private readonly TableAdapterField m_U_ExcAmtL = new TableAdapterField(FieldsName.U_ExcAmtL, null, DbType.Decimal);
        private readonly TableAdapterField m_U_OthAmtL = new TableAdapterField(FieldsName.U_OthAmtL, null, DbType.Decimal);

        /// <summary>
        /// The adjustment flag is kept as a one-character string; TX_Adjusted turns it into "Y" or
        /// "N".
        /// </summary>
        private readonly TableAdapterField m_U_TX_Adjusted = new TableAdapterField(FieldsName.U_TX_Adjusted, null, 1);

        /// <summary>
        /// Adjusted counterparts of BaseSum, TaxRate, TaxSum, U_ExcAmtL and U_OthAmtL. Together
        /// with the flag, these are the only columns either update path writes; the unadjusted
        /// fields are never sent back.
        /// </summary>
        private readonly TableAdapterField m_TX_BaseSum = new TableAdapterField(FieldsName.U_TX_BaseSum, null, DbType.Decimal);
        private readonly TableAdapterField m_TX_TaxRate = new TableAdapterField(FieldsName.U_TX_TaxRate, null, DbType.Decimal);
        private readonly TableAdapterField m_TX_TaxSum = new TableAdapterField(FieldsName.U_TX_TaxSum, null, DbType.Decimal);
        private readonly TableAdapterField m_TX_U_ExcAmtL = new TableAdapterField(FieldsName.U_TX_U_ExcAmtL, null, DbType.Decimal);
        private readonly TableAdapterField m_TX_U_OthAmtL = new TableAdapterField(FieldsName.U_TX_U_OthAmtL, null, DbType.Decimal);

        private readonly TableAdapterField m_ExpnsName = new TableAdapterField(FieldsName.ExpnsName, null, 200);
        private readonly TableAdapterField m_TaxType = new TableAdapterField(FieldsName.TaxType, null, 40);

        public DocumentTax() : base("DocumentTax", false)
        {

        }

        /// <summary>
        /// Empty override, so calling Create writes nothing.
        /// </summary>
        public override void Create()
        {
        }

        /// <summary>
        /// Each typed property reads through the matching Get method of its field and writes by
        /// assigning Value directly, so the field keeps the value it was given.
        /// </summary>
        public int DocEntry
        {
            get { return m_DocEntry.GetInt32(); }
            set { m_DocEntry.Value = value; }
        }

        public int DocNum
        {
            get { return m_DocNum.GetInt32(); }
            set { m_DocNum.Value = value; }
        }

        public int DocSerial
        {
            get { return m_DocSerial.GetInt32(); }
            set { m_DocSerial.Value = value; }
        }

        public int SeqCode
        {
            get { return m_SeqCode.GetInt32(); }
            set { m_SeqCode.Value = value; }
        }

        public DateTime DocDate
        {
            get { return m_DocDate.GetDateTime(); }
            set { m_DocDate.Value = value; }
        }

        public DateTime TaxDate
        {
            get { return m_TaxDate.GetDateTime(); }
            set { m_TaxDate.Value = value; }
        }

        public int LineSeq
        {
            get { return m_LineSeq.GetInt32(); }
            set { m_LineSeq.Value = value; }
        }

        public string Code
        {
            get { return m_Code.GetString(); }
            set { m_Code.Value = value; }
        }
        
        public string CardCode
        {
            get { return m_CardCode.GetString(); }
            set { m_CardCode.Value = value; }
        }
        
        public string CardName
        {
            get { return m_CardName.GetString(); }
            set { m_CardName.Value = value; }
        }
        
        public string ItemCode
        {
            get { return m_ItemCode.GetString(); }
            set { m_ItemCode.Value = value; }
        }
        
        public string ItemName
        {
            get { return m_ItemName.GetString(); }
            set { m_ItemName.Value = value; }
        }

        /// <summary>
        /// The property name differs from its column: RelativeType is stored in the RelateType
        /// column.
        /// </summary>
        public int RelativeType
        {
            get { return m_RelateType.GetInt32(); }
            set { m_RelateType.Value = value; }
        }
        public string TaxType
        {
            get { return m_TaxType.GetString(); }
            set { m_TaxType.Value = value; }
        }

        /// <summary>
        /// The getter compares the raw string exactly with "Y", so "y", "N", an empty string or
        /// null all read as false. The setter writes true as "Y" and false as "N".
        /// </summary>
        public bool TX_Adjusted
        {
            get { return U_TX_Adjusted == "Y"; }
            set { m_U_TX_Adjusted.Value = value ? "Y" : "N"; }
        }

        public decimal U_TX_BaseSum
        {
            get { return m_TX_BaseSum.GetDecimal(); }
            set { m_TX_BaseSum.Value = value; }
        }

        public decimal U_TX_TaxRate
        {
            get { return m_TX_TaxRate.GetDecimal(); }
            set { m_TX_TaxRate.Value = value; }
        }

        public decimal U_TX_TaxSum
        {
            get { return m_TX_TaxSum.GetDecimal(); }
            set { m_TX_TaxSum.Value = value; }
        }

        public decimal U_TX_U_ExcAmtL
        {
            get { return m_TX_U_ExcAmtL.GetDecimal(); }
            set { m_TX_U_ExcAmtL.Value = value; }
        }

        public decimal U_TX_U_OthAmtL
        {
            get { return m_TX_U_OthAmtL.GetDecimal(); }
            set { m_TX_U_OthAmtL.Value = value; }
        }
        
        public decimal BaseSum
        {
            get { return m_BaseSum.GetDecimal(); }
            set { m_BaseSum.Value = value; }
        }
        
        public decimal TaxRate
        {
            get { return m_TaxRate.GetDecimal(); }
            set { m_TaxRate.Value = value; }
        }
        
        public decimal TaxSum
        {
            get { return m_TaxSum.GetDecimal(); }
            set { m_TaxSum.Value = value; }
        }
        
        public decimal U_ExcAmtL
        {
            get { return m_U_ExcAmtL.GetDecimal(); }
            set { m_U_ExcAmtL.Value = value; }
        }
        
        public decimal U_OthAmtL
        {
            get { return m_U_OthAmtL.GetDecimal(); }
            set { m_U_OthAmtL.Value = value; }
        }

        public string ExpnsName
        {
            get { return m_ExpnsName.GetString(); }
            set { m_ExpnsName.Value = value; }
        }
        
        /// <summary>
        /// Raw access to the same field that TX_Adjusted uses; assigning anything other than "Y"
        /// here makes TX_Adjusted return false.
        /// </summary>
        public string U_TX_Adjusted
        {
            get { return m_U_TX_Adjusted.GetString(); }
            set { m_U_TX_Adjusted.Value = value; }
        }
        /// <summary>
        /// Not backed by a TableAdapterField. Both update paths write it into the statement text
        /// exactly as given, so it must hold the full table name before Update runs.
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// Plain property with no field behind it. It is not written by either update path, even
        /// though FieldsName also lists an Entity column.
        /// </summary>
        public string Entity { get; set; }

        public override void Update()
        {
            // The HANA check comes first, and the return means the parameterized statement below
            // is only built for other databases.
            if (Connection.Instance.IsHana)
            {
                UpdateForHana();
                return;
            }

            StringBuilder sb = new StringBuilder();
            var lstParams = new TableAdapterFieldCollection();

           
            // Sets the flag and the five adjusted amounts for the rows whose DocEntry and LineSeq
            // both match. If no row matches, nothing changes, and every row sharing that pair is
            // updated.
            sb.AppendLine($" Update {TableName} SET ");
            sb.AppendLine($"       {FieldsName.U_TX_Adjusted} = @{FieldsName.U_TX_Adjusted},");
            sb.AppendLine($"       {FieldsName.U_TX_BaseSum} = @{FieldsName.U_TX_BaseSum},");
            sb.AppendLine($"       {FieldsName.U_TX_TaxRate} = @{FieldsName.U_TX_TaxRate},");
            sb.AppendLine($"       {FieldsName.U_TX_TaxSum} = @{FieldsName.U_TX_TaxSum},");
            sb.AppendLine($"       {FieldsName.U_TX_U_ExcAmtL} = @{FieldsName.U_TX_U_ExcAmtL},");
            sb.AppendLine($"       {FieldsName.U_TX_U_OthAmtL} = @{FieldsName.U_TX_U_OthAmtL} ");
            sb.AppendLine($" Where  ");
            sb.AppendLine($"       {FieldsName.DocEntry} = @{FieldsName.DocEntry} ");
            sb.AppendLine($"   AND {FieldsName.LineSeq} = @{FieldsName.LineSeq} ");

            // The fields themselves are passed as parameters; each @ placeholder above uses the
            // same FieldsName text that its field was built with.
            lstParams.Add(m_DocEntry);
            lstParams.Add(m_DocNum);
            lstParams.Add(m_LineSeq);
            lstParams.Add(m_U_TX_Adjusted);
            lstParams.Add(m_TX_BaseSum);
            lstParams.Add(m_TX_TaxRate);
            lstParams.Add(m_TX_TaxSum);
            lstParams.Add(m_TX_U_ExcAmtL);
            lstParams.Add(m_TX_U_OthAmtL);

            // Sends the text together with the parameter collection, so values never appear in the
            // SQL string on this path.
            Connection.Instance.SqlServerExecute(sb.ToString(),lstParams);
        }

        /// <summary>
        /// Método para update de forma manual no caso do Banco de Dados HAN
        /// </summary>
        public void UpdateForHana()
        {
            // On this path the values are written into the statement as literals and the column
            // names are double-quoted, so no parameter collection is built.
            StringBuilder sb = new StringBuilder();


            sb.AppendLine($" Update {TableName}");
            sb.AppendLine($" SET ");
            // The flag is turned into a string and any single quote is doubled, so a value such as
            // O'K becomes the literal 'O''K'. A null value becomes an empty string and is written
            // as ''.
            sb.AppendLine($"    \"{FieldsName.U_TX_Adjusted}\" = '{Convert.ToString(m_U_TX_Adjusted.Value).Replace("'", "''")}',");
            // Each decimal is turned to text and commas are replaced with dots, so a value printed
            // as 1234,56 under a comma-decimal culture is written as 1234.56. These values are not
            // quoted, so the text must form a numeric literal.
            sb.AppendLine($"    \"{FieldsName.U_TX_BaseSum}\" = {m_TX_BaseSum.Value.To<string>().Replace(",", ".")},");
            sb.AppendLine($"    \"{FieldsName.U_TX_TaxRate}\" = {m_TX_TaxRate.Value.To<string>().Replace(",", ".")},");
            sb.AppendLine($"    \"{FieldsName.U_TX_TaxSum}\" = {m_TX_TaxSum.Value.To<string>().Replace(",", ".")},");
            sb.AppendLine($"    \"{FieldsName.U_TX_U_ExcAmtL}\" = {m_TX_U_ExcAmtL.Value.To<string>().Replace(",", ".")},");
            sb.AppendLine($"    \"{FieldsName.U_TX_U_OthAmtL}\" = {m_TX_U_OthAmtL.Value.To<string>().Replace(",", ".")}");
            sb.AppendLine($" Where  ");
            // The key values are written unquoted from the field values, so DocEntry and LineSeq
            // must be set to integers beforehand.
            sb.AppendLine($"    \"{FieldsName.DocEntry}\" = {m_DocEntry.Value} ");
            sb.AppendLine($"AND  \"{FieldsName.LineSeq}\" = {m_LineSeq.Value} ");

            // Called with the text alone; everything the statement needs is already in the string.
            Connection.Instance.SqlServerExecute(sb.ToString());
        }
    }
}
