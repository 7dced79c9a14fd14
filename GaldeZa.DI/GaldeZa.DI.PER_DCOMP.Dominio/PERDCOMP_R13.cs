/*
 * Maps one row of the PERDCOMP_R13 table. Each column is held in a TableAdapterField and exposed
 * by a typed property that reads through the field's typed getter and writes to its Value.
 * FieldsName supplies the column names and FieldsDescription the display labels, both passed into
 * the field constructors. The property names match those RegistroR13.Escrever reads from each R13
 * entry, where the values are fitted to the file's widths: 14 characters per CNPJ, 4 for CFOP, 3
 * for the series, and 14 digits with two implied decimals per amount.
 */
using Obberel.DI;
using System;
using System.Data;


namespace GaldeZa.DI.PER_DCOMP.Dominio
{
    
    public class PERDCOMP_R13 : TableAdapter
    {
        /// <summary>
        /// ID is the only field built with arguments beyond name, label and type; it gets the same
        /// ones as the Id of NftsSelectVersao.
        /// </summary>
        private TableAdapterField _ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _PERDECOP_ApuracaoId = new TableAdapterField(FieldsName.PERDECOP_ApuracaoId, FieldsDescription.PERDECOP_ApuracaoId, DbType.Int32);
        /// <summary>
        /// String columns are built with a number in place of a DbType and read back through
        /// GetString. RegistroR13 writes the CNPJs into 14-character fields after NoSimbols.
        /// </summary>
        private TableAdapterField _CNPJDeclarante = new TableAdapterField(FieldsName.CNPJDeclarante, FieldsDescription.CNPJDeclarante, 20);
        private TableAdapterField _CNPJSucedida = new TableAdapterField(FieldsName.CNPJSucedida, FieldsDescription.CNPJSucedida, 20);
        private TableAdapterField _CNPJEstabelecimento = new TableAdapterField(FieldsName.CNPJEstabelecimento, FieldsDescription.CNPJEstabelecimento, 20);
        private TableAdapterField _CNPJEmitente = new TableAdapterField(FieldsName.CNPJEmitente, FieldsDescription.CNPJEmitente, 20);
        /// <summary>
        /// RegistroR13 writes this as 9 zero-padded digits; a number above 999999999 gives a longer
        /// field, because IntConverter does not cut.
        /// </summary>
        private TableAdapterField _NumeroNotaFiscal = new TableAdapterField(FieldsName.NumeroNotaFiscal, FieldsDescription.NumeroNotaFiscal, DbType.Int32);
        /// <summary>
        /// RegistroR13 writes the series into a 3-character field through StringConverter.
        /// </summary>
        private TableAdapterField _Serie = new TableAdapterField(FieldsName.Serie, FieldsDescription.Serie, 4);
        /// <summary>
        /// Both dates are written to the file as ddMMyyyy, 8 characters each.
        /// </summary>
        private TableAdapterField _DataEmissao = new TableAdapterField(FieldsName.DataEmissao, FieldsDescription.DataEmissao, DbType.DateTime);
        private TableAdapterField _DataEntradaEstabelecimento = new TableAdapterField(FieldsName.DataEntradaEstabelecimento, FieldsDescription.DataEntradaEstabelecimento, DbType.DateTime);
        /// <summary>
        /// RegistroR13 writes this into a 4-character field through StringConverter.
        /// </summary>
        private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 6);
        /// <summary>
        /// The amounts go to the file through DecimalConverter(14, 2), which throws for values
        /// above 999999999999.99.
        /// </summary>
        private TableAdapterField _ValorTotal = new TableAdapterField(FieldsName.ValorTotal, FieldsDescription.ValorTotal, DbType.Decimal);
        private TableAdapterField _ValorIPIDestacado = new TableAdapterField(FieldsName.ValorIPIDestacado, FieldsDescription.ValorIPIDestacado, DbType.Decimal);
        private TableAdapterField _ValorIPICreditado = new TableAdapterField(FieldsName.ValorIPICreditado, FieldsDescription.ValorIPICreditado, DbType.Decimal);

        /// <summary>
        /// Table name handed to the TableAdapter base by the parameterless constructor.
        /// </summary>
        public struct Definition
        {
            public static readonly string TableName = "PERDCOMP_R13";
        }

        /// <summary>
        /// Column names, used as the first argument of each TableAdapterField above.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string PERDECOP_ApuracaoId = "PERDECOP_ApuracaoId";
            public static readonly string CNPJDeclarante = "CNPJDeclarante";
            public static readonly string CNPJSucedida = "CNPJSucedida";
            public static readonly string CNPJEstabelecimento = "CNPJEstabelecimento";
            public static readonly string CNPJEmitente = "CNPJEmitente";
            public static readonly string NumeroNotaFiscal = "NumeroNotaFiscal";
            public static readonly string Serie = "Serie";
            public static readonly string DataEmissao = "DataEmissao";
            public static readonly string DataEntradaEstabelecimento = "DataEntradaEstabelecimento";
            public static readonly string CFOP = "CFOP";
            public static readonly string ValorTotal = "ValorTotal";
            public static readonly string ValorIPIDestacado = "ValorIPIDestacado";
            public static readonly string ValorIPICreditado  = "ValorIPICreditado";
        }

        /// <summary>
        /// Display labels, used as the second argument of each field.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string ID = "Código";
            public static readonly string PERDECOP_ApuracaoId = "Código Apuração";
            public static readonly string CNPJDeclarante = "CNPJ Declarante";
            public static readonly string CNPJSucedida = "CNPJ Sucedida";
            public static readonly string CNPJEstabelecimento = "CNPJ Estabelecimento";
            public static readonly string CNPJEmitente = "CNPJ Emitente";
            public static readonly string NumeroNotaFiscal = "Número Nota Fiscal";
            public static readonly string Serie = "Série";
            public static readonly string DataEmissao = "Data Emissão";
            public static readonly string DataEntradaEstabelecimento = "Data Entrada Estabelecimento";
            public static readonly string CFOP = "CFOP";
            public static readonly string ValorTotal = "Valor Total";
            public static readonly string ValorIPIDestacado = "Valor IPI Destacado";
            public static readonly string ValorIPICreditado = "Valor IPI Creditado";
        }

        public PERDCOMP_R13()
            : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Copies the given instance's field values through CopyBy.
        /// </summary>
        public PERDCOMP_R13(PERDCOMP_R13 PERDECOP_R13)
        {
            CopyBy(PERDECOP_R13);
        }

        /// <summary>
        /// Reads through GetInt32; the setter stores the int as the field's Value.
        /// </summary>
        public int ID
        {
            get { return _ID.GetInt32(); }
            set { _ID.Value = value; }
        }

        public int PERDECOP_ApuracaoId
        {
            get { return _PERDECOP_ApuracaoId.GetInt32(); }
            set { _PERDECOP_ApuracaoId.Value = value; }
        }

        /// <summary>
        /// The setter stores the text as given; NoSimbols is applied only when RegistroR13 writes
        /// it.
        /// </summary>
        public string CNPJDeclarante
        {
            get { return _CNPJDeclarante.GetString(); }
            set { _CNPJDeclarante.Value = value; }
        }

        public string CNPJSucedida
        {
            get { return _CNPJSucedida.GetString(); }
            set { _CNPJSucedida.Value = value; }
        }

        public string CNPJEstabelecimento
        {
            get { return _CNPJEstabelecimento.GetString(); }
            set { _CNPJEstabelecimento.Value = value; }
        }

        public string CNPJEmitente
        {
            get { return _CNPJEmitente.GetString(); }
            set { _CNPJEmitente.Value = value; }
        }

        /// <summary>
        /// Read through GetInt32 and copied as is into the R13 record's NumeroNotaFiscal.
        /// </summary>
        public int NumeroNotaFiscal
        {
            get { return _NumeroNotaFiscal.GetInt32(); }
            set { _NumeroNotaFiscal.Value = value; }
        }

        public string Serie
        {
            get { return _Serie.GetString(); }
            set { _Serie.Value = value; }
        }

        public DateTime DataEmissao
        {
            get { return _DataEmissao.GetDateTime(); }
            set { _DataEmissao.Value = value; }
        }

        public DateTime DataEntradaEstabelecimento
        {
            get { return _DataEntradaEstabelecimento.GetDateTime(); }
            set { _DataEntradaEstabelecimento.Value = value; }
        }

        public string CFOP
        {
            get { return _CFOP.GetString(); }
            set { _CFOP.Value = value; }
        }

        public decimal ValorTotal
        {
            get { return _ValorTotal.GetDecimal(); }
            set { _ValorTotal.Value = value; }
        }

        public decimal ValorIPIDestacado
        {
            get { return _ValorIPIDestacado.GetDecimal(); }
            set { _ValorIPIDestacado.Value = value; }
        }

        /// <summary>
        /// Third amount of the R13 line, written after ValorTotal and ValorIPIDestacado, in the
        /// order the R13 record declares them.
        /// </summary>
        public decimal ValorIPICreditado
        {
            get { return _ValorIPICreditado.GetDecimal(); }
            set { _ValorIPICreditado.Value = value; }
        }
    }
}
