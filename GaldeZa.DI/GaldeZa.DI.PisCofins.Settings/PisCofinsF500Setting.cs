/*
 * Holds one row of the PisCofinsF500 table as typed properties over the TableAdapter base. A row
 * has entity and setting ids and received revenue. For each of PIS and COFINS it has a CST code,
 * an exclusion amount, a base, a rate and a value. It then has a model, a CFOP, an account, a
 * complementary text, an automatic-generation flag and the document date. As in the setting
 * classes, each column pairs a FieldsName entry with a FieldsDescription label in a
 * TableAdapterField, and each property reads through a typed getter and writes the field's Value.
 * Unlike them, this class passes false to the base constructor.
 */
using System;
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.PisCofins.Settings
{
    /// <summary>
    /// Rows of this type carry amounts as well as codes; the class stores each amount as assigned
    /// and computes none of them.
    /// </summary>
    public class PisCofinsF500 : TableAdapter
    {

        public struct Definition
        {
            public static readonly string TableName = "PisCofinsF500";
        }

        /// <summary>
        /// Holds the column names. PIS and COFINS each have a parallel set of five columns: CST,
        /// exclusion value, base, rate and value. A rename on one side has no automatic counterpart
        /// on the other.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string ReceitaRecebida = "ReceitaRecebida";
            public static readonly string CSTPIS = "CSTPIS";
            public static readonly string ValorDescontoExclusaoPIS = "ValorDescontoExclusaoPIS";
            public static readonly string BasePIS = "BasePIS";
            public static readonly string AliqPIS = "AliqPIS";
            public static readonly string ValorPIS = "ValorPIS";
            public static readonly string CSTCOFINS = "CSTCOFINS";
            public static readonly string ValorDescontoExclusaoCOFINS = "ValorDescontoExclusaoCOFINS";
            public static readonly string BaseCOFINS = "BaseCOFINS";
            public static readonly string AliqCOFINS = "AliqCOFINS";
            public static readonly string ValorCOFINS = "ValorCOFINS";
            public static readonly string Modelo = "Modelo";
            public static readonly string CFOP = "CFOP";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string InfCompl = "InfCompl";
            public static readonly string GeradoAutomatico = "GeradoAutomatico";
            public static readonly string DocDate = "DocDate";
        }

        /// <summary>
        /// Holds the labels. EntidadeId and PisCofinsSettingId reuse their column name as the
        /// label, and the key is labelled "Nª".
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Nª";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string PisCofinsSettingId = "PisCofinsSettingId";
            public static readonly string ReceitaRecebida = "Receita Recebida";
            public static readonly string CSTPIS = "CST PIS";
            public static readonly string ValorDescontoExclusaoPIS = "Valor Desconto Exclusão PIS";
            public static readonly string BasePIS = "Base PIS";
            public static readonly string AliqPIS = "Aliq.PIS";
            public static readonly string ValorPIS = "Valor PIS";
            public static readonly string CSTCOFINS = "CST COFINS";
            public static readonly string ValorDescontoExclusaoCOFINS = "Valor Desconto Exclusão COFINS";
            public static readonly string BaseCOFINS = "Base COFINS";
            public static readonly string AliqCOFINS = "Aliq.COFINS";
            public static readonly string ValorCOFINS = "Valor COFINS";
            public static readonly string Modelo = "Modelo";
            public static readonly string CFOP = "CFOP";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string InfCompl = "Inf.Compl.";
            public static readonly string GeradoAutomatico = "Gerado Automatico";
            public static readonly string DocDate = "Data Documento";
        }

        /// <summary>
        /// The key uses the long constructor with DbType.Int32, 11, 0 and two true flags, the same
        /// arguments as the keys of both setting classes.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        /// <summary>
        /// This integer link to a setting row is stored as a number only; no lookup or existence
        /// check happens here.
        /// </summary>
        private TableAdapterField _PisCofinsSettingId = new TableAdapterField(FieldsName.PisCofinsSettingId, FieldsDescription.PisCofinsSettingId, DbType.Int32);
        /// <summary>
        /// Received revenue is the first of many decimal amounts in this class, all read back with
        /// GetDecimal.
        /// </summary>
        private TableAdapterField _ReceitaRecebida = new TableAdapterField(FieldsName.ReceitaRecebida, FieldsDescription.ReceitaRecebida, DbType.Decimal);
        /// <summary>
        /// The CST codes are text fields built with 4, whereas the CST fields of the F100 and F130
        /// settings are built with 10.
        /// </summary>
        private TableAdapterField _CSTPIS = new TableAdapterField(FieldsName.CSTPIS, FieldsDescription.CSTPIS, 4);
        private TableAdapterField _ValorDescontoExclusaoPIS = new TableAdapterField(FieldsName.ValorDescontoExclusaoPIS, FieldsDescription.ValorDescontoExclusaoPIS, DbType.Decimal);
        /// <summary>
        /// Base, rate and value are three separate columns. Nothing here derives ValorPIS from
        /// BasePIS and AliqPIS, or subtracts ValorDescontoExclusaoPIS from anything. Each is stored
        /// exactly as assigned, so keeping them consistent is up to the code that fills the row.
        /// </summary>
        private TableAdapterField _BasePIS = new TableAdapterField(FieldsName.BasePIS, FieldsDescription.BasePIS, DbType.Decimal);
        private TableAdapterField _AliqPIS = new TableAdapterField(FieldsName.AliqPIS, FieldsDescription.AliqPIS, DbType.Decimal);
        private TableAdapterField _ValorPIS = new TableAdapterField(FieldsName.ValorPIS, FieldsDescription.ValorPIS, DbType.Decimal);
        private TableAdapterField _CSTCOFINS = new TableAdapterField(FieldsName.CSTCOFINS, FieldsDescription.CSTCOFINS, 4);
        private TableAdapterField _ValorDescontoExclusaoCOFINS = new TableAdapterField(FieldsName.ValorDescontoExclusaoCOFINS, FieldsDescription.ValorDescontoExclusaoCOFINS, DbType.Decimal);
        /// <summary>
        /// The COFINS block mirrors the PIS block field for field, with the same types and the same
        /// lack of derivation.
        /// </summary>
        private TableAdapterField _BaseCOFINS = new TableAdapterField(FieldsName.BaseCOFINS, FieldsDescription.BaseCOFINS, DbType.Decimal);
        private TableAdapterField _AliqCOFINS = new TableAdapterField(FieldsName.AliqCOFINS, FieldsDescription.AliqCOFINS, DbType.Decimal);
        private TableAdapterField _ValorCOFINS = new TableAdapterField(FieldsName.ValorCOFINS, FieldsDescription.ValorCOFINS, DbType.Decimal);
        /// <summary>
        /// Modelo and CFOP are number-only fields read with GetString, so both are handled as text.
        /// </summary>
        private TableAdapterField _Modelo = new TableAdapterField(FieldsName.Modelo, FieldsDescription.Modelo, 4);
        private TableAdapterField _CFOP = new TableAdapterField(FieldsName.CFOP, FieldsDescription.CFOP, 10);
        /// <summary>
        /// The account and the complementary information are strings built with 60 and 255, the
        /// largest numbers among this class's number-only fields.
        /// </summary>
        private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 60);
        private TableAdapterField _InfCompl = new TableAdapterField(FieldsName.InfCompl, FieldsDescription.InfCompl, 255);
        /// <summary>
        /// This boolean flag is stored as given; nothing in this class sets it on its own.
        /// </summary>
        private TableAdapterField _GeradoAutomatico = new TableAdapterField(FieldsName.GeradoAutomatico, FieldsDescription.GeradoAutomatico, DbType.Boolean);
        /// <summary>
        /// Declared with DbType.Date while its property is a DateTime, so the column is described
        /// as a calendar date. The setter still places the whole DateTime, time part included, into
        /// Value.
        /// </summary>
        private TableAdapterField _DocDate = new TableAdapterField(FieldsName.DocDate, FieldsDescription.DocDate, DbType.Date);

        /// <summary>
        /// Passes false to the base constructor, where both setting classes pass true; the field
        /// initializers have already run before this call.
        /// </summary>
        public PisCofinsF500() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the new instance gets its own fields and the
        /// false flag before the source goes to the base CopyBy.
        /// </summary>
        public PisCofinsF500(PisCofinsF500 pisCofinsF500) : this()
        {
            base.CopyBy(pisCofinsF500);
        }

        /// <summary>
        /// Properties wrap the fields one to one, and setters assign to Value with no validation,
        /// amounts and dates included.
        /// </summary>
        public int Id
        {
            get { return _Id.GetInt32(); }
            set { _Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return _EntidadeId.GetInt32(); }
            set { _EntidadeId.Value = value; }
        }

        public int PisCofinsSettingId
        {
            get { return _PisCofinsSettingId.GetInt32(); }
            set { _PisCofinsSettingId.Value = value; }
        }

        public decimal ReceitaRecebida
        {
            get { return _ReceitaRecebida.GetDecimal(); }
            set { _ReceitaRecebida.Value = value; }
        }

        public string CSTPIS
        {
            get { return _CSTPIS.GetString(); }
            set { _CSTPIS.Value = value; }
        }

        public decimal ValorDescontoExclusaoPIS
        {
            get { return _ValorDescontoExclusaoPIS.GetDecimal(); }
            set { _ValorDescontoExclusaoPIS.Value = value; }
        }

        public decimal BasePIS
        {
            get { return _BasePIS.GetDecimal(); }
            set { _BasePIS.Value = value; }
        }

        public decimal AliqPIS
        {
            get { return _AliqPIS.GetDecimal(); }
            set { _AliqPIS.Value = value; }
        }

        public decimal ValorPIS
        {
            get { return _ValorPIS.GetDecimal(); }
            set { _ValorPIS.Value = value; }
        }

        public string CSTCOFINS
        {
            get { return _CSTCOFINS.GetString(); }
            set { _CSTCOFINS.Value = value; }
        }

        public decimal ValorDescontoExclusaoCOFINS
        {
            get { return _ValorDescontoExclusaoCOFINS.GetDecimal(); }
            set { _ValorDescontoExclusaoCOFINS.Value = value; }
        }

        public decimal BaseCOFINS
        {
            get { return _BaseCOFINS.GetDecimal(); }
            set { _BaseCOFINS.Value = value; }
        }

        public decimal AliqCOFINS
        {
            get { return _AliqCOFINS.GetDecimal(); }
            set { _AliqCOFINS.Value = value; }
        }

        public decimal ValorCOFINS
        {
            get { return _ValorCOFINS.GetDecimal(); }
            set { _ValorCOFINS.Value = value; }
        }

        public string Modelo
        {
            get { return _Modelo.GetString(); }
            set { _Modelo.Value = value; }
        }

        public string CFOP
        {
            get { return _CFOP.GetString(); }
            set { _CFOP.Value = value; }
        }

        public string ContaContabil
        {
            get { return _ContaContabil.GetString(); }
            set { _ContaContabil.Value = value; }
        }

        public string InfCompl
        {
            get { return _InfCompl.GetString(); }
            set { _InfCompl.Value = value; }
        }

        public bool GeradoAutomatico
        {
            get { return _GeradoAutomatico.GetBool(); }
            set { _GeradoAutomatico.Value = value; }
        }

        /// <summary>
        /// Reads through GetDateTime and writes the assigned DateTime to Value unchanged.
        /// </summary>
        public DateTime DocDate
        {
            get { return _DocDate.GetDateTime(); }
            set { _DocDate.Value = value; }
        }
    }
}
