/*
 * Maps the ModeloFiscalReferencia table, which pairs a ModeloFiscal code with a Referencia code.
 * When the table has no rows, the OnBeforeLoadValues handler fills InicialValues with 22 fixed
 * pairs; once any row exists it leaves InicialValues alone. The OnBeforeAdd handler throws when
 * the Referencia is already stored, so one ModeloFiscal may have several references but each
 * reference appears in one row. The lookups build a TableQuery on this instance with a single
 * equality filter.
 */
using Obberel.DI.B1.Documents;
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GaldeZa.DI.ModelosFiscais
{
    public class ModeloFiscalReferencia : TableAdapter
    {
        #region Construtor

        /// <summary>
        /// Every instance registers both handlers, including the 22 instances built in the seed
        /// list.
        /// </summary>
        public ModeloFiscalReferencia() : base("ModeloFiscalReferencia")
        {
            this.OnBeforeAdd += new TableAdapterEventHandler(ModeloFiscalReferencia_OnBeforeAdd);
            this.InicialValue = true;
            OnBeforeLoadValues += ModeloFiscalReferencia_OnBeforeLoadValues;
        }

        private void ModeloFiscalReferencia_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            
            // Any stored row, even a single one, skips seeding entirely, so the list is never
            // merged into a partly filled table.
            if (DBGaldeZa.GetAll<ModeloFiscalReferencia>().Count > 0)
                return;
            // Replaces InicialValues instead of appending to it. ModeloFiscal repeats ("01" twice,
            // "57" twice), but every Referencia is distinct, so no seed trips the OnBeforeAdd
            // check against another seed.
            InicialValues = new List<TableAdapter>
            {
                new ModeloFiscalReferencia() { ModeloFiscal = "01", Referencia = "1"},
                new ModeloFiscalReferencia() { ModeloFiscal = "01", Referencia = "2"},
                new ModeloFiscalReferencia() { ModeloFiscal = "02", Referencia = "3"},
                new ModeloFiscalReferencia() { ModeloFiscal = "04", Referencia = "5"},
                new ModeloFiscalReferencia() { ModeloFiscal = "06", Referencia = "6"},
                new ModeloFiscalReferencia() { ModeloFiscal = "07", Referencia = "7"},
                new ModeloFiscalReferencia() { ModeloFiscal = "08", Referencia = "8"},
                new ModeloFiscalReferencia() { ModeloFiscal = "09", Referencia = "33"},
                new ModeloFiscalReferencia() { ModeloFiscal = "10", Referencia = "9"},
                new ModeloFiscalReferencia() { ModeloFiscal = "11", Referencia = "10"},
                new ModeloFiscalReferencia() { ModeloFiscal = "13", Referencia = "11"},
                new ModeloFiscalReferencia() { ModeloFiscal = "14", Referencia = "12"},
                new ModeloFiscalReferencia() { ModeloFiscal = "15", Referencia = "13"},
                new ModeloFiscalReferencia() { ModeloFiscal = "16", Referencia = "14"},
                new ModeloFiscalReferencia() { ModeloFiscal = "18", Referencia = "16"},
                new ModeloFiscalReferencia() { ModeloFiscal = "21", Referencia = "18"},
                new ModeloFiscalReferencia() { ModeloFiscal = "22", Referencia = "19"},
                new ModeloFiscalReferencia() { ModeloFiscal = "55", Referencia = "39"},
                new ModeloFiscalReferencia() { ModeloFiscal = "57", Referencia = "45"},
                new ModeloFiscalReferencia() { ModeloFiscal = "57", Referencia = "44"},
                new ModeloFiscalReferencia() { ModeloFiscal = "65", Referencia = "54"},
                new ModeloFiscalReferencia() { ModeloFiscal = "99", Referencia = "46"},
            };
        }                                                       

        #endregion Construtor

        #region Declarações

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, null, DbType.Int32, 11, null, true, true);
        /// <summary>
        /// Both code columns are strings, so "01" and "1" are different values in filters and
        /// comparisons.
        /// </summary>
        private readonly TableAdapterField m_ModeloFiscal = new TableAdapterField(FieldsName.ModeloFiscal, null, 10);
        private readonly TableAdapterField m_Referencia = new TableAdapterField(FieldsName.Referencia, null, 10);

        #endregion Declarações
  
        #region "Properties"

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ModeloFiscal = "ModeloFiscal";
            public static readonly string Referencia = "Referencia";
        }

        public int Id { get => m_Id.GetInt32() ; set => m_Id.Value = value; }

        /// <summary>
        /// Queries rows with the current Referencia. Any hit, whatever its ModeloFiscal, throws
        /// with the Portuguese message. An empty Referencia is queried as it is.
        /// </summary>
        private void ModeloFiscalReferencia_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            if (GetByRerencia(Referencia).Count > 0)
                throw new Exception("O Modelo fiscal de referência já está em uso");
        }
        public string ModeloFiscal { get => m_ModeloFiscal.GetString(); set => m_ModeloFiscal.Value = value; }
        public string Referencia { get => m_Referencia.GetString(); set => m_Referencia.Value = value; }
        #endregion

        #region Metodos

        /// <summary>
        /// Sets both columns, then calls the parameterless GetByKey and returns its result. Both
        /// values stay on the instance afterwards.
        /// </summary>
        public bool GetBykey(string pModeloFiscal, string pReferencia)
        {
            ModeloFiscal = pModeloFiscal;
            Referencia = pReferencia;
            return this.GetByKey();
        }

        /// <summary>
        /// Filters on ModeloFiscal only, so "57" matches both seeded pairs, with references "45"
        /// and "44", if they are stored.
        /// </summary>
        internal List<ModeloFiscalReferencia> GetByModeloFiscal(string pModeloFiscal)
        {
            TableQuery Query = new TableQuery(this, false);
            Query.Where.Add(new QueryParam(m_ModeloFiscal, pModeloFiscal));
            return FillCollection<ModeloFiscalReferencia>(GetData(Query).Rows);
        }

        /// <summary>
        /// Same query shape as GetByModeloFiscal but filtered on Referencia. OnBeforeAdd uses its
        /// Count to detect a reference already in use.
        /// </summary>
        internal List<ModeloFiscalReferencia> GetByRerencia(string pReferencia)
        {
            TableQuery Query = new TableQuery(this, false);
            Query.Where.Add(new QueryParam(m_Referencia, pReferencia));
            return FillCollection<ModeloFiscalReferencia>(GetData(Query).Rows);
        }
        #endregion
    }
}
