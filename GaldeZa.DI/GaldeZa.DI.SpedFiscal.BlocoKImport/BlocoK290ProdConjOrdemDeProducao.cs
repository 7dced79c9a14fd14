/*
 * Maps one row of the BlocoK290ProdConjOrdemDeProducao table onto typed properties and owns two
 * child lists whose rows point back to it through their BlocoK290Id column. Handlers attached in
 * the constructor tie the children to this row. After an add or update, Salvar stamps every child
 * with the current Id and saves both lists. After a remove, Remover reloads the children from
 * storage and calls Remove on each one. The Load methods can also be called directly to fill the
 * lists, since a new instance starts with empty ones.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoK290ProdConjOrdemDeProducao : TableAdapter
    {
        #region Nome/Descricao dos Campos
        /// <summary>
        /// Column names used by the field definitions below and as keys of the spreadsheet column
        /// map.
        /// </summary>
        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string DataInicioOp = "DataInicioOp";
            public static readonly string DataFimOp = "DataFimOp";
            public static readonly string CodigoIndOp = "CodigoIndOp";
        }
        /// <summary>
        /// Labels paired with each column; Id and BlocoPeriodoId reuse the column name as their
        /// label.
        /// </summary>
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string DataInicioOp = "Data Início da OP";
            public static readonly string DataFimOp = "Data Final da OP";
            public static readonly string CodigoIndOp = "Codigo Indicador da OP";
        }
        #endregion

        public struct Definition
        {
            public static readonly string TableName = "BlocoK290ProdConjOrdemDeProducao";
        }

        #region Campos

        /// <summary>
        /// Only the key field passes the extra numeric and flag arguments that the other fields
        /// leave out.
        /// </summary>
        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_BlocoPeriodoId = new TableAdapterField(FieldsName.BlocoPeriodoId, FieldsDescription.BlocoPeriodoId, DbType.Int32);
        private readonly TableAdapterField m_DataInicioOp = new TableAdapterField(FieldsName.DataInicioOp, FieldsDescription.DataInicioOp, DbType.DateTime);
        private readonly TableAdapterField m_DataFimOp = new TableAdapterField(FieldsName.DataFimOp, FieldsDescription.DataFimOp, DbType.DateTime);
        /// <summary>
        /// The text field uses the overload that takes a number, 30, in place of a DbType.
        /// </summary>
        private readonly TableAdapterField m_CodigoIndOp = new TableAdapterField(FieldsName.CodigoIndOp, FieldsDescription.CodigoIndOp, 30);
        #endregion

        #region Construtor
        /// <summary>
        /// Both lists start empty rather than null, so Salvar can run its ForEach calls on a record
        /// whose children were never loaded or added.
        /// </summary>
        public BlocoK290ProdConjOrdemDeProducao() : base(Definition.TableName, false)
        {
            BlocoK291ProdConjItensProduzidosLista = new List<BlocoK291ProdConjItensProduzidos>();
            BlocoK292ProdConjIsnumosConsumidosLista = new List<BlocoK292ProdConjIsnumosConsumidos>();
            OnAfterRemove += Remover;
            OnAfterAdd += Salvar;
            OnAfterUpdate += Salvar;
        }

        #endregion

        #region Salvar/deletar

        /// <summary>
        /// Runs after this row is removed. It first replaces both in-memory lists with the rows
        /// stored under the current Id, so a child that exists only in memory is dropped from the
        /// lists and is not removed. It then calls Remove on each loaded child. With no stored
        /// children both lists come back empty and nothing is removed.
        /// </summary>
        private void Remover(object sender, TableAdapterEventArgs e)
        {
            LoadK291ItensProduzidos();
            LoadK292InsumosConsumidos();

            BlocoK291ProdConjItensProduzidosLista.ForEach(c => { c.Remove(); });
            BlocoK292ProdConjIsnumosConsumidosLista.ForEach(c => { c.Remove(); });



        }

        /// <summary>
        /// Replaces the consumed-inputs list with every stored K292 row whose BlocoK290Id equals
        /// this record's Id and discards whatever the list held before. Call it only after Id is
        /// set.
        /// </summary>
        public void LoadK292InsumosConsumidos()
        {
            BlocoK292ProdConjIsnumosConsumidosLista = DBTaxOne.GetAll<BlocoK292ProdConjIsnumosConsumidos>( new KeyValuePair<string, object>(BlocoK292ProdConjIsnumosConsumidos.FieldsName.BlocoK290Id, Id));
        }

        /// <summary>
        /// Same pattern as LoadK292InsumosConsumidos, for the produced-items list, filtered on the
        /// K291 BlocoK290Id column.
        /// </summary>
        public void LoadK291ItensProduzidos()
        {
            BlocoK291ProdConjItensProduzidosLista = DBTaxOne.GetAll<BlocoK291ProdConjItensProduzidos>(new KeyValuePair<string, object>(BlocoK291ProdConjItensProduzidos.FieldsName.BlocoK290Id, Id));

        }


        /// <summary>
        /// Runs after an add or an update. Each child's BlocoK290Id is overwritten with the current
        /// Id before its list is saved, so children built without a parent key end up linked to
        /// this row. K291 rows are saved before K292 rows.
        /// </summary>
        private void Salvar(object sender, TableAdapterEventArgs e)
        {

            BlocoK291ProdConjItensProduzidosLista.ForEach(c => { c.BlocoK290Id = Id; });

            SaveLines(BlocoK291ProdConjItensProduzidosLista);

            BlocoK292ProdConjIsnumosConsumidosLista.ForEach(c => { c.BlocoK290Id = Id; });

            SaveLines(BlocoK292ProdConjIsnumosConsumidosLista);


        }



        /// <summary>
        /// Builds a new map from column name to label on every call, for the spreadsheet layout.
        /// BlocoPeriodoId is left out, so four columns are listed.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            Dictionary<string, string> campos = new Dictionary<string, string>
            {
                { FieldsName.Id, FieldsDescription.Id },
                { FieldsName.DataInicioOp, FieldsDescription.DataInicioOp },
                { FieldsName.DataFimOp, FieldsDescription.DataFimOp },
                { FieldsName.CodigoIndOp, FieldsDescription.CodigoIndOp },

            };
            return campos;
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Each property reads through the matching typed getter of its TableAdapterField and
        /// writes by assigning that field's Value.
        /// </summary>
        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }
        public int BlocoPeriodoId
        {
            get { return m_BlocoPeriodoId.GetInt32(); }
            set { m_BlocoPeriodoId.Value = value; }
        }

        public DateTime DataInicioOp
        {
            get { return m_DataInicioOp.GetDateTime(); }
            set { m_DataInicioOp.Value = value; }
        }

        public DateTime DataFimOp
        {
            get { return m_DataFimOp.GetDateTime(); }
            set { m_DataFimOp.Value = value; }
        }

        public string CodigoIndOp
        {
            get { return m_CodigoIndOp.GetString(); }
            set { m_CodigoIndOp.Value = value; }
        }
        #endregion

        #region Lista
        /// <summary>
        /// The child lists are settable, so a caller may replace them. Salvar and Remover act on
        /// whichever list is assigned when the event fires.
        /// </summary>
        public List<BlocoK291ProdConjItensProduzidos> BlocoK291ProdConjItensProduzidosLista { get; set; }
        public List<BlocoK292ProdConjIsnumosConsumidos> BlocoK292ProdConjIsnumosConsumidosLista { get; set; }

        #endregion


    }
}
