/*
 * Maps one row of the ConglomeradoEconomicoConfEntidadeK300 table. Each public property reads and
 * writes the value held by a TableAdapterField, which carries the column name from FieldsName and
 * the label from FieldsDescription. The constructor hands the table name to TableAdapter, so every
 * instance is bound to that table from creation.
 */
using System.Data;
using Obberel.DI;

namespace GaldeZa.DI.SpedContabil.ConglomeradosEconomicos
{
    public class ConglomeradoEconomicoConfEntidadeK300: TableAdapter
    {
        #region Estruturas
        public struct Definition
        {
            public static readonly string TableName = "ConglomeradoEconomicoConfEntidadeK300";
        }

        /// <summary>
        /// These are the column names used when building each TableAdapterField; changing one here
        /// changes which column that field is bound to.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoK030PeriodoId = "BlocoK030PeriodoId";
            public static readonly string IdEntidade = "IdEntidade";
            public static readonly string NomeEntidade = "NomeEntidade";
        }

        /// <summary>
        /// These are human-readable labels paired with the column names; only the IdEntidade and
        /// NomeEntidade labels differ from their column names.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoK030PeriodoId = "BlocoK030PeriodoId";
            public static readonly string IdEntidade = "Id da Entidade";
            public static readonly string NomeEntidade = "Nome da Entidade";
        }
        #endregion

        /// <summary>
        /// Only the Id field is built with the extra size and flag arguments; the others pass a
        /// DbType alone or, for text, a length.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        private readonly TableAdapterField m_BlocoK030PeriodoId = new TableAdapterField(FieldsName.BlocoK030PeriodoId, FieldsDescription.BlocoK030PeriodoId, DbType.Int32);
        public int BlocoK030PeriodoId
        {
            get { return m_BlocoK030PeriodoId.GetInt32(); }
            set { m_BlocoK030PeriodoId.Value = value; }
        }
        
        private readonly TableAdapterField m_IdEntidade = new TableAdapterField(FieldsName.IdEntidade, FieldsDescription.IdEntidade, DbType.Int32);
        public int IdEntidade
        {
            get { return m_IdEntidade.GetInt32(); }
            set { m_IdEntidade.Value = value; }
        }

        private readonly TableAdapterField m_NomeEntidade = new TableAdapterField(FieldsName.NomeEntidade, FieldsDescription.NomeEntidade, 200);
        public string NomeEntidade
        {
            get { return m_NomeEntidade.GetString(); }
            set { m_NomeEntidade.Value = value; }
        }



        /// <summary>
        /// The constructor body is empty because all field objects are created by their
        /// initializers before it runs.
        /// </summary>
        public ConglomeradoEconomicoConfEntidadeK300() : base (Definition.TableName)
        {
            
        }
    }
}
