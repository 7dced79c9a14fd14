/*
 * Maps one row of the ApuracaoPeriodoStUf table: a UF and a revenue code attached to an
 * ApuracaoPeriodoSt header through ApuracaoPeriodoStId. The header loads, saves and deletes these
 * rows as a list. GetByApuracaoPeriodoStUfs runs the same parent-key lookup as a query on this
 * adapter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obberel.DI;

namespace GaldeZa.DI.Apuracao
{
    public class ApuracaoPeriodoStUf : TableAdapter
    {
        public ApuracaoPeriodoStUf()
            : base(Definition.TableName)
        {

        }

        public struct Definition
        {
            public static readonly string TableName = "ApuracaoPeriodoStUf";
        }

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string ApuracaoPeriodoStId = "ApuracaoPeriodoStId";
            public static readonly string UF = "UF";
            public static readonly string CodigoReceita = "CodigoReceita";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string ApuracaoPeriodoStId = "ApuracaoPeriodoSt";
            public static readonly string UF = "UF";
            public static readonly string CodigoReceita = "Código de Receita";
        }

        /// <summary>
        /// Unlike the other fields, the key has a null display description.
        /// </summary>
        private readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, null, System.Data.DbType.Int32, 11, 0, true, true);
        /// <summary>
        /// Parent key. When lines are saved through the header, its after-save hook overwrites this
        /// value with the header's ID.
        /// </summary>
        private readonly TableAdapterField m_ApuracaoPeriodoStId = new TableAdapterField(FieldsName.ApuracaoPeriodoStId, FieldsDescription.ApuracaoPeriodoStId, System.Data.DbType.Int32);
        private readonly TableAdapterField m_UF = new TableAdapterField(FieldsName.UF, FieldsDescription.UF, 2);
        private readonly TableAdapterField m_CodigoReceita = new TableAdapterField(FieldsName.CodigoReceita, FieldsDescription.CodigoReceita, 30);

        public int ID
        {
            get { return m_ID.GetInt32(); }
            set { m_ID.Value = value; }
        }

        public int ApuracaoPeriodoStId
        {
            get { return m_ApuracaoPeriodoStId.GetInt32(); }
            set { m_ApuracaoPeriodoStId.Value = value; }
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
        /// Returns every line whose parent key equals pId, which is the same filter the header's
        /// FillLines uses.
        /// </summary>
        public List<ApuracaoPeriodoStUf> GetByApuracaoPeriodoStUfs(int pId)
        {
            var query = new TableQuery(this);
            query.Where.Add(new QueryParam(m_ApuracaoPeriodoStId, pId));
            return FillCollection<ApuracaoPeriodoStUf>(GetData(query).Rows);
        }
    }
}
