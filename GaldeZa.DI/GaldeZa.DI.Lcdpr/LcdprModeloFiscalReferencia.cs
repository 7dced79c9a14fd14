/*
 * Stores links between a reference code and a fiscal model in the LcdprModeloFiscalReferencia
 * table. Before each add it rejects a Referencia that is already stored, so through adds a
 * reference maps to at most one model. On create or before loading values it seeds eleven links,
 * all to model "1", but only while the table is empty. The two internal queries filter by model or
 * by reference; LcdprModeloFiscal.FillLines and the add check rely on them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obberel.DI;
using System.Data;
using System.Windows.Forms;

namespace GaldeZa.DI.Lcdpr
{
    public class LcdprModeloFiscalReferencia : Obberel.DI.TableAdapter
    {


        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string ModeloFiscal = "ModeloFiscal";
            public static readonly string Referencia = "Referencia";
        }

        /// <summary>
        /// These columns have no descriptions, so each field is built with a null label.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, null, DbType.Int32, 11, null, true, true);
        readonly TableAdapterField m_ModeloFiscal = new TableAdapterField(FieldsName.ModeloFiscal, null, 10);
        readonly TableAdapterField m_Referencia = new TableAdapterField(FieldsName.Referencia, null, 10);


        public LcdprModeloFiscalReferencia()
            : base("LcdprModeloFiscalReferencia", false)
        {
            OnBeforeAdd += LcdprModeloFiscalReferencia_OnBeforeAdd;
            InicialValue = true;

            OnBeforeLoadValues += LcdprModeloFiscalReferencia_OnBeforeLoadValues;
            OnAfterCreate += LcdprModeloFiscalReferencia_OnBeforeLoadValues;
            OnAfterSelect += LcdprModeloFiscalReferencia_OnAfterSelect;
            OnAfterUpdate += LcdprModeloFiscalReferencia_OnAfterUpdate;
            OnAfterAdd += LcdprModeloFiscalReferencia_OnAfterAdd;
        }


        private void LcdprModeloFiscalReferencia_OnAfterSelect(object sender, TableAdapterEventArgs e)
        {
            
        }


        private void LcdprModeloFiscalReferencia_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            // Reads every stored row only to test for emptiness; any existing row skips seeding
            // entirely, so seed rows are never merged into a table that already has links.
            var objVerifica = DBTaxOne.GetAll<LcdprModeloFiscalReferencia>();

            if (objVerifica.Count != 0)
                return;

            // Keep each Referencia here distinct, since the add check rejects one already stored.
            InicialValues = new List<TableAdapter>{
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "1"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "2"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "3"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "5"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "6"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "7"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "39"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "45"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "44"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "54"},
                new LcdprModeloFiscalReferencia(){ModeloFiscal = "1", Referencia = "46"},
            };
        }

        private void LcdprModeloFiscalReferencia_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
        }

        private void LcdprModeloFiscalReferencia_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            
        }

        public Int32 Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }
        /// <summary>
        /// Queries by the Referencia currently set on this instance; any match aborts the add with
        /// an exception saying the reference is already in use. Only OnBeforeAdd runs this check;
        /// no update handler repeats it.
        /// </summary>
        private void LcdprModeloFiscalReferencia_OnBeforeAdd(object Sender, TableAdapterEventArgs e)
        {
            if (GetByRerencia(Referencia).Count > 0)
                throw new Exception("O Modelo fiscal de referência já está em uso");
        }

        public string ModeloFiscal
        {
            get { return m_ModeloFiscal.GetString(); }
            set { m_ModeloFiscal.Value = value; }
        }

        public string Referencia
        {
            get { return m_Referencia.GetString(); }
            set { m_Referencia.Value = value; }
        }



        /// <summary>
        /// Overwrites this instance's ModeloFiscal and Referencia with the given pair, then returns
        /// the base GetByKey result; the previous values are gone whether or not a row is found.
        /// </summary>
        public bool GetBykey(string pModeloFiscal, string pReferencia)
        {
            ModeloFiscal = pModeloFiscal;
            Referencia = pReferencia;

            return GetByKey();
        }

        /// <summary>
        /// Builds an equality filter in which the field object supplies the column and
        /// pModeloFiscal the value, runs it through GetData and turns the returned rows into
        /// LcdprModeloFiscalReferencia objects with FillCollection.
        /// </summary>
        internal List<LcdprModeloFiscalReferencia> GetByModeloFiscal(string pModeloFiscal)
        {
            TableQuery m_TableQuery = new TableQuery(this, false);
            m_TableQuery.Where.Add(new QueryParam(m_ModeloFiscal, pModeloFiscal));

            return FillCollection<LcdprModeloFiscalReferencia>(base.GetData(m_TableQuery).Rows);
        }

        /// <summary>
        /// Same query shape as GetByModeloFiscal but on Referencia; the add check relies on its
        /// Count.
        /// </summary>
        internal List<LcdprModeloFiscalReferencia> GetByRerencia(string pReferencia)
        {
            TableQuery m_TableQuery = new TableQuery(this, false);
            m_TableQuery.Where.Add(new QueryParam(m_Referencia, pReferencia));

            return FillCollection<LcdprModeloFiscalReferencia>(base.GetData(m_TableQuery).Rows);
        }
    }
}
