/*
 * Maps one row of the DecredRegistroR07 table. Each property reads and writes through its own
 * TableAdapterField, and those fields take their column names and labels from the nested
 * FieldsName and FieldsDescription structs. DecredApuracaoId ties rows to an apuração, and
 * ArquivoDECRED groups these rows by CNPJ and month into summed repasse lines.
 */
using System.Data;

using Obberel.DI;

namespace GaldeZa.DI.DECRED.Dominio
{
    public class DecredRegistroR07 : TableAdapter
    {
        /// <summary>
        /// Id is the only field built with the extra arguments 11, 0, true, true. _DecredApuracaoId
        /// and _ValorRepasse take just a DbType, while _CNPJ and _MesRepasse take a single number.
        /// </summary>
        TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        TableAdapterField _DecredApuracaoId = new TableAdapterField(FieldsName.DecredApuracaoId, FieldsDescription.DecredApuracaoId, DbType.Int32);
        TableAdapterField _CNPJ = new TableAdapterField(FieldsName.CNPJ, FieldsDescription.CNPJ, 30);
        TableAdapterField _MesRepasse = new TableAdapterField(FieldsName.MesRepasse, FieldsDescription.MesRepasse, 4);
        TableAdapterField _ValorRepasse = new TableAdapterField(FieldsName.ValorRepasse, FieldsDescription.ValorRepasse, DbType.Decimal);

        /// <summary>
        /// Binds the adapter to the DecredRegistroR07 table name and passes false as the second
        /// base argument.
        /// </summary>
        public DecredRegistroR07() : base(Definition.TableName, false)
        { }

        /// <summary>
        /// Fills a new row by CopyBy from an R06 row. This constructor names no base constructor,
        /// so TableAdapter's parameterless one runs instead of the table-name overload.
        /// </summary>
        public DecredRegistroR07(DecredRegistroR06 objeto)
        {
            CopyBy<DecredRegistroR06>(objeto);
        }

        public int ID
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int DecredApuracaoId
        {
            get { return _DecredApuracaoId.GetInt32(); }
            set { _DecredApuracaoId.Value = value; }
        }

        public string CNPJ
        {
            // Returns the stored value as is. ArquivoDECRED applies NoSimbols only when it writes
            // the file.
            get { return _CNPJ.GetString(); }
            set { _CNPJ.Value = value; }
        }

        public string MesRepasse
        {
            get { return _MesRepasse.GetString(); }
            set { _MesRepasse.Value = value; }
        }

        /// <summary>
        /// Amounts from several rows with the same CNPJ and month are added together by
        /// ArquivoDECRED before writing.
        /// </summary>
        public decimal ValorRepasse
        {
            get { return _ValorRepasse.GetDecimal(); }
            set { _ValorRepasse.Value = value; }
        }

        public struct Definition
        {
            /// <summary>
            /// Table name that the parameterless constructor passes to TableAdapter.
            /// </summary>
            public static readonly string TableName = "DecredRegistroR07";
        }

        public struct FieldsName
        {
            /// <summary>
            /// Column names that the field declarations above pass to each TableAdapterField.
            /// </summary>
            public static readonly string Id = "Id";
            public static readonly string DecredApuracaoId = "DecredApuracaoId";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string MesRepasse = "MesRepasse";
            public static readonly string ValorRepasse = "ValorRepasse";
        }

        public struct FieldsDescription
        {
            /// <summary>
            /// Display labels passed alongside each column name.
            /// </summary>
            public static readonly string Id = "Código";
            public static readonly string DecredApuracaoId = "Nº Apuracao";
            public static readonly string CNPJ = "CNPJ";
            public static readonly string MesRepasse = "Mês Repasse";
            public static readonly string ValorRepasse = "Valor Repasse";
        }
    }
}
