/*
 * Maps one PisCofinsM810 table row, a child of PisCofinsM800, to typed properties backed by
 * TableAdapterField objects. Each row is tied to its header by PisCofinsM800Id. The header's save
 * handler sets that value, and its CarregarRegistrosM810 query filters on it. Besides the empty
 * constructor, an instance can be built from a PisCofinsM410 record through CopyBy. The class
 * registers no event handlers of its own, so saving and removal are driven by the owning
 * PisCofinsM800.
 */
using Obberel.DI;
using System;
using System.Data;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM810 : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM810";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            /// <summary>
            /// Column that ties this row to its header. PisCofinsM800 queries on this name through
            /// PisCofinsM810.FieldsName, so renaming it changes that lookup too.
            /// </summary>
            public static readonly string PisCofinsM800Id = "PisCofinsM800Id";
            public static readonly string NaturezaReceita = "NaturezaReceita";
            public static readonly string ValorReceita = "ValorReceita";
            public static readonly string CodigoContaAnalitica = "CodigoContaAnalitica";
            public static readonly string DescricaoComplNaturezaReceita = "DescricaoComplNaturezaReceita";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsM800Id = "Nº RegistroM800";
            public static readonly string NaturezaReceita = "Natureza Receita";
            public static readonly string ValorReceita = "Valor Receita";
            public static readonly string CodigoContaAnalitica = "Código Conta Analítica";
            public static readonly string DescricaoComplNaturezaReceita = "Descrição Compl. Natureza Receita";
        }
        
        /// <summary>
        /// Id uses the same extended overload as the header's key. On the text fields, the numeric
        /// third argument pairs with GetString properties.
        /// </summary>
        private TableAdapterField _Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Set by the header after it is added or updated, not by this class.
        /// </summary>
        private TableAdapterField _PisCofinsM800Id = new TableAdapterField(FieldsName.PisCofinsM800Id, FieldsDescription.PisCofinsM800Id, DbType.Int32);
        private TableAdapterField _NaturezaReceita = new TableAdapterField(FieldsName.NaturezaReceita, FieldsDescription.NaturezaReceita, 10);
        private TableAdapterField _ValorReceita = new TableAdapterField(FieldsName.ValorReceita, FieldsDescription.ValorReceita, DbType.Decimal);
        private TableAdapterField _CodigoContaAnalitica = new TableAdapterField(FieldsName.CodigoContaAnalitica, FieldsDescription.CodigoContaAnalitica, 80);
        private TableAdapterField _DescricaoComplNaturezaReceita = new TableAdapterField(FieldsName.DescricaoComplNaturezaReceita, FieldsDescription.DescricaoComplNaturezaReceita, 300);

        /// <summary>
        /// Passes the table name and false to the base, the same way the header does.
        /// </summary>
        public PisCofinsM810() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Chains to this() first so base setup runs, then copies from a PisCofinsM410 record
        /// through CopyBy. If the row is later placed in a header's RegistrosM810, the header's
        /// save handler overwrites PisCofinsM800Id.
        /// </summary>
        public PisCofinsM810(PisCofinsM410 pisCofinsM410) : this()
        {
            this.CopyBy(pisCofinsM410);
        }

        public int Id { get { return _Id.GetInt32(); } set { _Id.Value = value; } }

        /// <summary>
        /// Written by PisCofinsM800's save handler from the header Id, replacing any earlier value.
        /// </summary>
        public int PisCofinsM800Id { get { return _PisCofinsM800Id.GetInt32(); } set { _PisCofinsM800Id.Value = value; } }

        public string NaturezaReceita { get { return _NaturezaReceita.GetString(); } set { _NaturezaReceita.Value = value; } }

        public decimal ValorReceita { get { return _ValorReceita.GetDecimal(); } set { _ValorReceita.Value = value; } }

        public string CodigoContaAnalitica { get { return _CodigoContaAnalitica.GetString(); } set { _CodigoContaAnalitica.Value = value; } }

        public string DescricaoComplNaturezaReceita { get { return _DescricaoComplNaturezaReceita.GetString(); } set { _DescricaoComplNaturezaReceita.Value = value; } }
    }
}
