/*
 * Persistent production-control record for one production code in a period, acting as parent of
 * ProducaoDiariaDaUsina daily rows linked by ControleDeProducaoId. After each add or update it
 * checks the stock balance of every in-memory daily row, stamps each row with this Id and saves
 * the list. Before removal it removes its daily rows as read from the database. Callers must load
 * or assign ProducaoDiariaDaUsinas before saving, and must run both duplicate checks themselves,
 * because no handler calls them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.SpedFiscal1390
{
    public class ControleDeProducaoDeUsina : TableAdapter
    {
        #region Structs de propriedades

        public struct Definition
        {
            public static readonly string TableName = "ControleDeProducaoDeUsina";
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataDoRegistro = "DataDoRegistro";
            public static readonly string CodProducao = "CodProducao";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataDoRegistro = "Data Do Registro";
            public static readonly string CodProducao = "Código Da Produção";
        }
        #endregion Structs de propriedades

        private readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, DbType.Int32, 11, 0, true, true);
        private readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, DbType.Int32);
        private readonly TableAdapterField m_DataDoRegistro = new TableAdapterField(FieldsName.DataDoRegistro, FieldsDescription.DataDoRegistro, DbType.DateTime);
        private readonly TableAdapterField m_CodProducao = new TableAdapterField(FieldsName.CodProducao, FieldsDescription.CodProducao, DbType.Int32);

        public ControleDeProducaoDeUsina() : base(Definition.TableName, false)
        {
            // Add and update share one handler, so daily rows are revalidated and saved on every
            // update as well.
            OnAfterAdd += ControleDeProducaoDeUsina_OnAfterAdd;
            OnAfterUpdate += ControleDeProducaoDeUsina_OnAfterAdd;
            OnBeforeRemove += ControleDeProducaoDeUsina_OnBeforeRemove;
        }

        private void ControleDeProducaoDeUsina_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Null means no daily rows were loaded or assigned, so nothing is saved.
            if (ProducaoDiariaDaUsinas == null)
            {
                return;
            }
            // A failed balance check throws out of the loop before SaveLines runs, so no row is
            // saved, although rows handled earlier already carry this Id.
            ProducaoDiariaDaUsinas.ForEach(ValidarRegistroFilho);
            DBGaldeZa.SaveLines(ProducaoDiariaDaUsinas);
        }

        private void ValidarRegistroFilho(ProducaoDiariaDaUsina producaoDiariaDaUsina)
        {
            producaoDiariaDaUsina.ValidarNovoRegistro();
            producaoDiariaDaUsina.ControleDeProducaoId = Id;
        }

        public void ValidarRegistroDuplicado(List<ControleDeProducaoDeUsina> registrosDoBanco)
        {
            // Matching uses only month, year and production code, and ignores the day. The limit
            // is more than one, so the list may contain this record itself: one match passes, but
            // two rows with the same code in the same month and year throw.
            if (registrosDoBanco.Where(c => c.DataDoRegistro.Month == DataDoRegistro.Month && c.DataDoRegistro.Year == DataDoRegistro.Year && c.CodProducao == CodProducao).Count() > 1)
                throw new Exception(@"Não pode haver mais de um registro com o mesmo código de produto no mesmo período");
        }

        private void ControleDeProducaoDeUsina_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            // Children are read fresh from the database rather than taken from
            // ProducaoDiariaDaUsinas, so rows that were never loaded into memory are removed as
            // well.
            ObterTodos().ForEach(c => c.Remove());
        }
    
        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }
    
        public int EntidadeId
        {
            get { return this.m_EntidadeId.GetInt32(); }
            set { this.m_EntidadeId.Value = value; }
        }
    
        public DateTime DataDoRegistro
        {
            get { return this.m_DataDoRegistro.GetDateTime(); }
            set { this.m_DataDoRegistro.Value = value; }
        }
    
        public int CodProducao
        {
            get { return this.m_CodProducao.GetInt32(); }
            set { this.m_CodProducao.Value = value; }
        }

        public CodProducaoEnum CodProducaoEnum
        {
            get { return (CodProducaoEnum)CodProducao; }
            set { CodProducao = value.To<int>(); }
        }

        public List<ProducaoDiariaDaUsina> ProducaoDiariaDaUsinas { get; set; }

        public void ObterTodosAsProducoesDiarias()
        {
            ProducaoDiariaDaUsinas = ObterTodos();
        }

        private List<ProducaoDiariaDaUsina> ObterTodos()
        {
            var consulta = new KeyValuePair<string, object>(ProducaoDiariaDaUsina.FieldsName.ControleDeProducaoId, Id);

            // Filters daily rows by ControleDeProducaoId equal to this Id, and replaces a null
            // result with an empty list, so callers never receive null.
            return DBGaldeZa.GetAll<ProducaoDiariaDaUsina>(consulta) ?? new List<ProducaoDiariaDaUsina>();
        }

        public void ValidarRegistroDuplicado(ProducaoDiariaDaUsina producaoDiariaDaUsina)
        {
            // The check inside ignores the loop item, so the same test runs once per row, and an
            // empty list runs no test at all.
            ProducaoDiariaDaUsinas.ForEach(c => Validar(producaoDiariaDaUsina));
        }

        private void Validar(ProducaoDiariaDaUsina producaoDiariaDaUsina)
        {
            // Compares the full DateTime and skips rows marked eState.Remove. Since one match is
            // allowed, the given row may already be in the list, but a second live row with the
            // same date throws.
            if (ProducaoDiariaDaUsinas.Where(c => c.DataDeProducao == producaoDiariaDaUsina.DataDeProducao && c.StateRecord != eState.Remove).ToList().Count() > 1)
                throw new Exception(@"Não pode haver mais de um registro com a mesma data de produção");
        }
    }
}
