/*
 * Maps the ApuracaoPeriodoDetalheUf table, which holds per-UF revenue codes for one detail row and
 * is linked by ApuracaoPeriodoDetalheId. ApuracaoPeriodoDetalhe loads, stamps and removes these
 * rows from its own events. GetByPeriodoDetalheUfs offers the same parent filter through a
 * TableQuery.
 */
using Obberel.DI;
using System.Collections.Generic;

namespace GaldeZa.DI.Apuracao
{
    public class ApuracaoPeriodoDetalheUf : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "ApuracaoPeriodoDetalheUf";
        }

        public struct FieldsName
        {
            /// <summary>
            /// The key column is spelled ID here, unlike Id in the parent table, so filters must
            /// use these constants.
            /// </summary>
            public static readonly string ID = "ID";
            public static readonly string ApuracaoPeriodoDetalheId = "ApuracaoPeriodoDetalheId";
            public static readonly string UF = "UF";
            public static readonly string CodigoReceita = "CodigoReceita";

        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string ApuracaoPeriodoDetalheId = "ApuracaoPeriodoDetalhe";
            public static readonly string UF = "UF";
            public static readonly string CodigoReceita = "Código de Receita";
        }

        /// <summary>
        /// The key field is given a null description, unlike every other field in this class.
        /// </summary>
        TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, System.Data.DbType.Int32, 11, 0, true, true);
        TableAdapterField m_ApuracaoPeriodoDetalheId = new TableAdapterField(FieldsName.ApuracaoPeriodoDetalheId, FieldsDescription.ApuracaoPeriodoDetalheId, System.Data.DbType.Int32);
        TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 30);

        public ApuracaoPeriodoDetalheUf() 
            : base(Definition.TableName, false)
        {
        }

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        /// <summary>
        /// Set by the parent's after-save handler to the parent's Id, and used as the filter column
        /// when the children are loaded.
        /// </summary>
        public int ApuracaoPeriodoDetalheId
        {
            get { return m_ApuracaoPeriodoDetalheId.GetInt32(); }
            set { m_ApuracaoPeriodoDetalheId.Value = value; }
        }

        public string UF
        {
            get { return m_UF.GetString(); }
            set { m_UF.Value = value; }
        }

        public string CodigoReceita
        {
            get { return m_CodigoReceita.GetString(); }
            set { m_CodigoReceita.Value = value; }
        }

        /// <summary>
        /// Builds a query on this adapter's table with one condition, ApuracaoPeriodoDetalheId
        /// equal to pDetalheId. It then runs the query through GetData and maps the resulting rows
        /// into a typed list. A detail with no UF rows gives an empty list.
        /// </summary>
        public List<ApuracaoPeriodoDetalheUf> GetByPeriodoDetalheUfs(int pDetalheId)
        {
            TableQuery cQuery = new TableQuery(this, false);
            cQuery.Where.Add(new QueryParam(m_ApuracaoPeriodoDetalheId, pDetalheId));

            return FillCollection<ApuracaoPeriodoDetalheUf>(this.GetData(cQuery).Rows);
        }
    }
}
