/*
 * Maps one PisCofinsM115 table row, a child of PisCofinsM110, onto typed properties that only
 * store values. Each property reads or writes a TableAdapterField built from a FieldsName column
 * name and the FieldsDescription label of the same member. The parent finds these rows by querying
 * the PisCofinsM110Id column named here. The parent also sets that id, then saves and removes the
 * rows through its own event handlers. This class attaches no handlers, so saving one touches only
 * its own row.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM115 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM115";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// PisCofinsM110.CarregarRegistros115 queries this name to find a parent's children, so
            /// renaming it changes that lookup.
            /// </summary>
            public static readonly string PisCofinsM110Id = "PisCofinsM110Id";
            public static readonly string DetalhamentoValorCredito = "DetalhamentoValorCredito";
            public static readonly string CST = "CST";

            public static readonly string DetalhamentoBaseCalculo = "DetalhamentoBaseCalculo";
            public static readonly string Aliquota = "Aliquota";
            public static readonly string DataOperacaoAjuste = "DataOperacaoAjuste";
            public static readonly string DescricaoAjuste = "DescricaoAjuste";
            public static readonly string ContaContabil = "ContaContabil";
            public static readonly string InformacaoComplementar = "InformacaoComplementar";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsM110Id = "Nº RegistroM110";
            public static readonly string DetalhamentoValorCredito = "Detalhamento Valor Crédito";
            public static readonly string CST = "CST";

            public static readonly string DetalhamentoBaseCalculo = "Detalhamento Base Cálculo";
            public static readonly string Aliquota = "Alíquota";
            public static readonly string DataOperacaoAjuste = "Data Operação Ajuste";
            public static readonly string DescricaoAjuste = "Descrição Ajuste";
            public static readonly string ContaContabil = "Conta Contábil";
            public static readonly string InformacaoComplementar = "Informação Complementar";
        }

        /// <summary>
        /// Only Id passes the extra arguments. The text columns give a number (5, 200, 100, 200) in
        /// place of a DbType.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField _PisCofinsM110Id = new TableAdapterField(FieldsName.PisCofinsM110Id, FieldsDescription.PisCofinsM110Id, DbType.Int32);
        private TableAdapterField _DetalhamentoValorCredito = new TableAdapterField(FieldsName.DetalhamentoValorCredito, FieldsDescription.DetalhamentoValorCredito, DbType.Decimal);
        private TableAdapterField _CST = new TableAdapterField(FieldsName.CST, FieldsDescription.CST, 5);
        private TableAdapterField _DetalhamentoBaseCalculo = new TableAdapterField(FieldsName.DetalhamentoBaseCalculo, FieldsDescription.DetalhamentoBaseCalculo, DbType.Decimal);

        private TableAdapterField _Aliquota = new TableAdapterField(FieldsName.Aliquota, FieldsDescription.Aliquota, DbType.Decimal);
        private TableAdapterField _DataOperacaoAjuste = new TableAdapterField(FieldsName.DataOperacaoAjuste, FieldsDescription.DataOperacaoAjuste, DbType.DateTime);
        /// <summary>
        /// The DescricaoAjuste setter trims to this same 200. The ContaContabil and
        /// InformacaoComplementar setters do no trimming of their own.
        /// </summary>
        private TableAdapterField _DescricaoAjuste = new TableAdapterField(FieldsName.DescricaoAjuste, FieldsDescription.DescricaoAjuste, 200);
        private TableAdapterField _ContaContabil = new TableAdapterField(FieldsName.ContaContabil, FieldsDescription.ContaContabil, 100);
        private TableAdapterField _InformacaoComplementar = new TableAdapterField(FieldsName.InformacaoComplementar, FieldsDescription.InformacaoComplementar, 200);

        /// <summary>
        /// Passes the table name and false to the base, the same arguments the parent uses, but
        /// registers no handlers.
        /// </summary>
        public PisCofinsM115() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// this() runs first, then CopyBy fills the fields from the given row.
        /// </summary>
        public PisCofinsM115(PisCofinsM115 pisCofinsM115) : this()
        {
            this.CopyBy(pisCofinsM115);
        }

        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }
        /// <summary>
        /// The parent's after-add/update handler writes the parent's Id here before the children
        /// are saved.
        /// </summary>
        public int PisCofinsM110Id { get { return _PisCofinsM110Id.GetInt32(); } set { _PisCofinsM110Id.Value = value; } }
        public decimal DetalhamentoValorCredito { get { return _DetalhamentoValorCredito.GetDecimal(); } set { _DetalhamentoValorCredito.Value = value; } }
        public string CST { get { return _CST.GetString(); } set { _CST.Value = value; } }
        public decimal DetalhamentoBaseCalculo { get { return _DetalhamentoBaseCalculo.GetDecimal(); } set { _DetalhamentoBaseCalculo.Value = value; } }

        public decimal Aliquota { get { return _Aliquota.GetDecimal(); } set { _Aliquota.Value = value; } }
        public DateTime DataOperacaoAjuste { get { return _DataOperacaoAjuste.GetDateTime(); } set { _DataOperacaoAjuste.Value = value; } }
        public string DescricaoAjuste {
            get
            {
                return _DescricaoAjuste.GetString();
            }
            set
            {
                // Same rule as the parent: text over 200 characters keeps its first 199, so 201
                // characters become 199. Text of 200 or fewer is stored as given, and null throws
                // at the Length check.
                if (value.Length > 200)
                {
                    _DescricaoAjuste.Value = value.Substring(0, 199);
                }
                else
                {
                    _DescricaoAjuste.Value = value;
                }
            }
        }
        /// <summary>
        /// Unlike DescricaoAjuste, no length check is made here or for InformacaoComplementar.
        /// </summary>
        public string ContaContabil { get { return _ContaContabil.GetString(); } set { _ContaContabil.Value = value; } }
        public string InformacaoComplementar { get { return _InformacaoComplementar.GetString(); } set { _InformacaoComplementar.Value = value; } }
    }
}
