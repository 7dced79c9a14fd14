/*
 * Maps one row of the PisCofinsM205 table, a single debit line under a PisCofinsM200 parent, to
 * typed properties backed by TableAdapterField objects. It has no event hooks or child lists of
 * its own. The parent loads these rows by PisCofinsM200Id, sets that link in its after-save
 * handler and removes them in its after-remove handler.
 */
using Obberel.DI;
using System;
using System.Text;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class PisCofinsM205 : TableAdapter
    {
        #region DEFINIÇÃO CONSTANTES E FIELDS

        public struct Definition
        {
            public static readonly string TableName = "PisCofinsM205";
        }

        /// <summary>
        /// PisCofinsM200 filters its child query by the PisCofinsM200Id name declared here.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string PisCofinsM200Id = "PisCofinsM200Id";
            public static readonly string NumeroCampo = "NumeroCampo";
            public static readonly string CodigoReceita = "CodigoReceita";
            public static readonly string ValorDebito = "ValorDebito";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string PisCofinsM200Id = "PisCofinsM200Id";
            public static readonly string NumeroCampo = "Número Campo";
            public static readonly string CodigoReceita = "Código da receita referente à contribuição a recolher";
            public static readonly string ValorDebito = "Valor do Débito correspondente";
        }

        /// <summary>
        /// The key field is the only one built with the extra numeric and flag arguments.
        /// CodigoReceita passes a number in place of a DbType and is read back with GetString.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_PisCofinsM200Id = new TableAdapterField(FieldsName.PisCofinsM200Id, FieldsDescription.PisCofinsM200Id, System.Data.DbType.Int32);
        private TableAdapterField m_NumeroCampo = new TableAdapterField(FieldsName.NumeroCampo, FieldsDescription.NumeroCampo, System.Data.DbType.Int32);
        private TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 6);
        private TableAdapterField m_ValorDebito = new TableAdapterField(FieldsName.ValorDebito, FieldsDescription.ValorDebito, System.Data.DbType.Decimal);

        #endregion

        #region CONSTRUTOR

        /// <summary>
        /// Only passes the table name and false to the base; no handlers are attached.
        /// </summary>
        public PisCofinsM205() : base(Definition.TableName, false)
        {
        }

        /// <summary>
        /// Runs the parameterless constructor, then copies field values from the source through
        /// CopyBy.
        /// </summary>
        public PisCofinsM205(PisCofinsM205 pPisCofinsM205) : this()
        {
            CopyBy(pPisCofinsM205);
        }

        #endregion

        #region PROPRIEDADES

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        /// <summary>
        /// Link to the parent record. PisCofinsM200 overwrites it with the parent's Id on every add
        /// or update of the parent, so a value set here before that save is replaced.
        /// </summary>
        public int PisCofinsM200Id
        {
            get { return m_PisCofinsM200Id.GetInt32(); }
            set { m_PisCofinsM200Id.Value = value; }
        }

        public int NumeroCampo
        {
            get { return m_NumeroCampo.GetInt32(); }
            set { m_NumeroCampo.Value = value; }
        }

        public string CodigoReceita
        {
            get { return m_CodigoReceita.GetString(); }
            set { m_CodigoReceita.Value = value; }
        }

        public decimal ValorDebito
        {
            get { return m_ValorDebito.GetDecimal(); }
            set { m_ValorDebito.Value = value; }
        }

        #endregion
    }
}
