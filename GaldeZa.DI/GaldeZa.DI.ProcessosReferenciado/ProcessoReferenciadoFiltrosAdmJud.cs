/*
 * Defines a narrower record over the table named ProcessoReferenciadoFiltrosAdmJud, holding only
 * the identification, origin, court, action, date and description columns that
 * ProcessoReferenciado also has. Each column is a TableAdapterField created with the same name,
 * label and DbType or number as in ProcessoReferenciado, exposed through a plain typed property.
 * Unlike ProcessoReferenciado, its constructor attaches no handlers, so nothing here validates a
 * record before it is added or updated. It also has no enum wrappers or loading methods.
 */
namespace GaldeZa.DI.ProcessosReferenciado
{
    using Obberel.DI;
    using System;
    using System.Data;

    [Serializable]
    public class ProcessoReferenciadoFiltrosAdmJud : TableAdapter
    {
        /// <summary>
        /// This is a separate table from ProcessoReferenciado's, though its column names match.
        /// </summary>
        public struct Definition
        {
            #region Metodos (static)

            public static readonly string TableName = "ProcessoReferenciadoFiltrosAdmJud";

            #endregion
        }

        /// <summary>
        /// There are ten column names, each spelled exactly as the same column in
        /// ProcessoReferenciado.FieldsName.
        /// </summary>
        public struct FieldsName
        {
            #region Metodos (static)

            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string TipoProcessoId = "TipoProcessoId";
            public static readonly string NumeroProcesso = "NumeroProcesso";
            public static readonly string SecaoJudiciaria = "SecaoJudiciaria";
            public static readonly string Vara = "Vara";
            public static readonly string AcaojudicialId = "AcaojudicialId";
            public static readonly string AcaoAdiministrativaId = "AcaoAdiministrativaId";
            public static readonly string DataProcesso = "DataProcesso";
            public static readonly string Descricao = "Descricao";

            #endregion
        }

        /// <summary>
        /// These labels are identical to the matching entries in
        /// ProcessoReferenciado.FieldsDescription.
        /// </summary>
        public struct FieldsDescription
        {
            #region Metodos (static)

            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "ID da Entidade";
            public static readonly string TipoProcessoId = "Tipo de Processo";
            public static readonly string NumeroProcesso = "Número do Processo";
            public static readonly string SecaoJudiciaria = "Seção Judiciária";
            public static readonly string Vara = "Vara Criminal";
            public static readonly string AcaojudicialId = "Ação judicial";
            public static readonly string AcaoAdiministrativaId = "Ação Adiministrativa";
            public static readonly string DataProcesso = "Data da Sentença/Despacho";
            public static readonly string Descricao = "Descrição";

            #endregion
        }

        #region Campos

        /// <summary>
        /// Id gets the same size and flags as ProcessoReferenciado's Id field.
        /// </summary>
        private TableAdapterField m_id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private TableAdapterField m_entidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private TableAdapterField m_tipoProcesso = new TableAdapterField(FieldsName.TipoProcessoId, FieldsDescription.TipoProcessoId, DbType.Int32);
        /// <summary>
        /// The text columns use the same numbers as in ProcessoReferenciado: 20 for NumeroProcesso,
        /// 200 for SecaoJudiciaria, 2 for Vara and 100 for Descricao.
        /// </summary>
        private TableAdapterField m_numeroProcesso = new TableAdapterField(FieldsName.NumeroProcesso, FieldsDescription.NumeroProcesso, 20);
        private TableAdapterField m_secaoJudiciaria = new TableAdapterField(FieldsName.SecaoJudiciaria, FieldsDescription.SecaoJudiciaria, 200);
        private TableAdapterField m_vara = new TableAdapterField(FieldsName.Vara, FieldsDescription.Vara, 2);
        private TableAdapterField m_acaoJudicial = new TableAdapterField(FieldsName.AcaojudicialId, FieldsDescription.AcaojudicialId, DbType.Int32);
        private TableAdapterField m_acaoAdiministrativa = new TableAdapterField(FieldsName.AcaoAdiministrativaId, FieldsDescription.AcaoAdiministrativaId, DbType.Int32);
        private TableAdapterField m_data = new TableAdapterField(FieldsName.DataProcesso, FieldsDescription.DataProcesso, DbType.DateTime);
        private TableAdapterField m_descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 100);

        #endregion

        #region Construtores

        /// <summary>
        /// Passes false to the base constructor just as ProcessoReferenciado does, but subscribes
        /// to no events.
        /// </summary>
        public ProcessoReferenciadoFiltrosAdmJud()
            : base(Definition.TableName, false)
        {
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// As in ProcessoReferenciado, every property reads through its field's typed getter and
        /// writes by assigning Value.
        /// </summary>
        public int Id
        {
            get { return (m_id.GetInt32()); }
            set { m_id.Value = value; }
        }

        public int EntidadeId
        {
            get { return (m_entidadeId.GetInt32()); }
            set { m_entidadeId.Value = value; }
        }

        /// <summary>
        /// This is the raw origin id, and unlike ProcessoReferenciado there is no
        /// OrigemProcessoReferenciadoEnum property, so callers work with the integer.
        /// </summary>
        public int TipoProcessoId
        {
            get { return (m_tipoProcesso.GetInt32()); }
            set { m_tipoProcesso.Value = value; }
        }

        public string NumeroProcesso
        {
            get { return (m_numeroProcesso.GetString()); }
            set { m_numeroProcesso.Value = value; }
        }
        public string SecaoJudiciaria
        {
            get { return (m_secaoJudiciaria.GetString()); }
            set { m_secaoJudiciaria.Value = value; }
        }

        public string Vara
        {
            get { return (m_vara.GetString()); }
            set { m_vara.Value = value; }
        }
        /// <summary>
        /// The judicial action code is held as an integer, with no AcaoJudicialEnum view here.
        /// </summary>
        public int AcaojudicialId
        {
            get { return (m_acaoJudicial.GetInt32()); }
            set { m_acaoJudicial.Value = value; }
        }

        /// <summary>
        /// The administrative action code is held as an integer, with no AcaoAdiministrativaEnum
        /// view.
        /// </summary>
        public int AcaoAdiministrativaId
        {
            get { return (m_acaoAdiministrativa.GetInt32()); }
            set { m_acaoAdiministrativa.Value = value; }
        }

        /// <summary>
        /// Backed by m_data and stored under the DataProcesso column name.
        /// </summary>
        public DateTime DataProcesso
        {
            get { return (m_data.GetDateTime()); }
            set { m_data.Value = value; }
        }

        /// <summary>
        /// Nothing here requires it, while ProcessoReferenciado demands Descricao only for
        /// JusticaFederal origins.
        /// </summary>
        public string Descricao
        {
            get { return (m_descricao.GetString()); }
            set { m_descricao.Value = value; }
        }
        #endregion
    }
}
