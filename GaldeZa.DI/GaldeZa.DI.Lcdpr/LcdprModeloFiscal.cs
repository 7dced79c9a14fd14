/*
 * Represents the LcdprModeloFiscal table of fiscal models, each with a description and entry and
 * exit note species codes, plus two child lists of reference rows and list items. The constructor
 * wires base-class events: on create and before loading values it supplies six seed rows, and
 * after any add or update it calls SaveLines so the children are written with the model's ID.
 * FillLines must run after ID is set to load the children, and a static helper maps a reference
 * number back to its model number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Obberel.DI;
using System.Data;
using System.Windows.Forms;

namespace GaldeZa.DI.Lcdpr
{
    public class LcdprModeloFiscal : Obberel.DI.TableAdapter
    {

        public struct FieldsName
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descricao";
            public static readonly string EspecieNotaFiscalEntrada = "EspecieNotaFiscalEntrada";
            public static readonly string EspecieNotaFiscalSaida = "EspecieNotaFiscalSaida";
        }

        public struct FieldsDescription
        {
            public static readonly string ID = "ID";
            public static readonly string Descricao = "Descrição";
            public static readonly string EspecieNotaFiscalEntrada = "Espécie da Nota Fiscal de Entrada";
            public static readonly string EspecieNotaFiscalSaida = "Espécie da Nota Fiscal de Saída";
        }


        /// <summary>
        /// ID is a string column, so model numbers such as "1" are stored as text and
        /// ObterModeloPelaReferencia has to parse them back to int.
        /// </summary>
        readonly TableAdapterField m_ID = new TableAdapterField(FieldsName.ID, FieldsDescription.ID, DbType.String, 10, null, true, false);
        readonly TableAdapterField m_Descricao = new TableAdapterField(FieldsName.Descricao, FieldsDescription.Descricao, 100);
        readonly TableAdapterField m_EspecieNotaFiscalEntrada = new TableAdapterField(FieldsName.EspecieNotaFiscalEntrada, FieldsDescription.EspecieNotaFiscalEntrada, 10);
        readonly TableAdapterField m_EspecieNotaFiscalSaida = new TableAdapterField(FieldsName.EspecieNotaFiscalSaida, FieldsDescription.EspecieNotaFiscalSaida, 10);


        public LcdprModeloFiscal()
            : base("LcdprModeloFiscal", false)
        {
            this.InicialValue = true;



            // One handler serves both OnAfterCreate and OnBeforeLoadValues, so the seed list is
            // rebuilt whenever either event fires.
            OnAfterCreate += LcdprModeloFiscal_OnBeforeLoadValues;
            OnBeforeLoadValues += LcdprModeloFiscal_OnBeforeLoadValues;
            this.OnAfterAdd += LcdprModeloFiscal_OnAfterAdd;
            this.OnAfterUpdate += LcdprModeloFiscal_OnAfterUpdate;
            OnBeforeRemove += LcdprModeloFiscal_OnBeforeRemove;


            // Both child lists start empty rather than null so SaveLines can run on a new record
            // before FillLines; List.ForEach on a null list would throw.
            LcdprModeloFiscalReferencias = new List<LcdprModeloFiscalReferencia>();
            LcdprModeloListasItens = new List<LcdprModeloListaItens>();
        }

        private void LcdprModeloFiscal_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            


        }

        private void LcdprModeloFiscal_OnBeforeLoadValues(object sender, TableAdapterEventArgs e)
        {
            // Assigns a new list each time rather than appending, so the six rows are not
            // duplicated when the handler runs more than once. Row "6" leaves both species fields
            // unset.
            this.InicialValues = new List<TableAdapter>{
                new LcdprModeloFiscal(){ID = "1", Descricao = "Nota Fiscal", EspecieNotaFiscalEntrada = "NF", EspecieNotaFiscalSaida="NFF"},
                new LcdprModeloFiscal(){ID = "2", Descricao = "Fatura", EspecieNotaFiscalEntrada = "FT", EspecieNotaFiscalSaida="FT"},
                new LcdprModeloFiscal(){ID = "3", Descricao = "Recibo", EspecieNotaFiscalEntrada = "RE", EspecieNotaFiscalSaida="RE"},
                new LcdprModeloFiscal(){ID = "4", Descricao = "Contrato", EspecieNotaFiscalEntrada = "CO", EspecieNotaFiscalSaida="CO"},
                new LcdprModeloFiscal(){ID = "5", Descricao = "Folha de Pagamento", EspecieNotaFiscalEntrada = "FP", EspecieNotaFiscalSaida="FP"},
                new LcdprModeloFiscal(){ID = "6", Descricao = "Outros"},
            };
        }

        private void LcdprModeloFiscal_OnAfterUpdate(object sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }

        private void LcdprModeloFiscal_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            SaveLines();
        }


        /// <summary>
        /// Any exception from base.Create is swallowed, so a failed create neither stops the caller
        /// nor leaves any trace.
        /// </summary>
        public override void Create()
        {
            try
            {
                base.Create();
            }
            catch { }
        }

        


        public string ID
        {
            get { return m_ID.GetString(); }
            set { m_ID.Value = value; }
        }

        public string Descricao
        {
            get { return m_Descricao.GetString(); }
            set { m_Descricao.Value = value; }
        }
        
        public string EspecieNotaFiscalEntrada
        {
            get { return m_EspecieNotaFiscalEntrada.GetString(); }
            set { m_EspecieNotaFiscalEntrada.Value = value; }
        }

        public string EspecieNotaFiscalSaida
        {
            get { return m_EspecieNotaFiscalSaida.GetString(); }
            set { m_EspecieNotaFiscalSaida.Value = value; }
        }

        public List<LcdprModeloFiscalReferencia> LcdprModeloFiscalReferencias { get; set; }
        public List<LcdprModeloListaItens> LcdprModeloListasItens { get; set; }

        /// <summary>
        /// Replaces both child lists with the rows stored for the current ID, each query going
        /// through a fresh DBTaxOne-created object, so nothing on this instance changes except the
        /// two lists.
        /// </summary>
        public void FillLines()
        {
            var refer = DBTaxOne.CreateObject<LcdprModeloFiscalReferencia>();
            this.LcdprModeloFiscalReferencias = refer.GetByModeloFiscal(this.ID);

            var itens = DBTaxOne.CreateObject<LcdprModeloListaItens>();
            this.LcdprModeloListasItens = itens.GetByModeloFiscal(this.ID);
        }

        /// <summary>
        /// Each child's ModeloFiscal is overwritten with this.ID before its list is saved, so
        /// children added without a model, or taken from another one, end up linked to this record;
        /// references are saved before list items.
        /// </summary>
        public void SaveLines()
        {
            this.LcdprModeloFiscalReferencias.ForEach(c => c.ModeloFiscal = this.ID);
            DBTaxOne.SaveLines(this.LcdprModeloFiscalReferencias);

            this.LcdprModeloListasItens.ForEach(c => c.ModeloFiscal = this.ID);
            DBTaxOne.SaveLines(this.LcdprModeloListasItens);
        }

        /// <summary>
        /// Takes the first reference row whose Referencia equals referenceId and parses its
        /// ModeloFiscal. With the seed rows, referenceId 5 finds "1" and returns 1; with no match
        /// the null-conditional yields null, TryParse fails and the result is 0, as it also is for
        /// a non-numeric code.
        /// </summary>
        public static int ObterModeloPelaReferencia(int referenceId)
        {
            var codeModel = DBTaxOne.GetAll<LcdprModeloFiscalReferencia>(new KeyValuePair<string, object>(LcdprModeloFiscalReferencia.FieldsName.Referencia, referenceId)).FirstOrDefault()?.ModeloFiscal;

            int.TryParse(codeModel, out var codeModelInt);

            return codeModelInt;
        }


    }
}
