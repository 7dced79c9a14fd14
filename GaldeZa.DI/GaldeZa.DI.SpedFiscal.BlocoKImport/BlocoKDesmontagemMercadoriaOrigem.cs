/*
 * Maps an origin row of a disassembly and keeps its destination rows in the
 * DesmontagemMercadoriaDestino list. The constructor hooks the base class's after-add,
 * after-update and after-remove events so that the children follow the parent. After an add or
 * update, every destination in memory is stamped with this record's Id and saved through DBTaxOne.
 * After a remove, the children are loaded from the database if the list is empty, then marked for
 * removal and saved. LoadDesmontagemDestino replaces the list with the rows whose
 * IdDesmontagemOrigem equals this Id, so Id must be set before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Obberel.DI;
using TaxOne.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoKImport
{
    public class BlocoKDesmontagemMercadoriaOrigem : TableAdapter
    {
        /// <summary>
        /// The value of Id is the link key for the children: the add handler copies it into them
        /// and LoadDesmontagemDestino filters on it.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(name: FieldsName.Id, description: FieldsDescription.Id, dbType: System.Data.DbType.Int32, size: 11, defaultValue: 0, primaryKey: true, autoIncrement: true);
        private TableAdapterField m_BlocoPeriodoId = new TableAdapterField(name: FieldsName.BlocoPeriodoId, description: FieldsDescription.BlocoPeriodoId, dbType: System.Data.DbType.Int32);
        private TableAdapterField m_InicioDaOrdemDeServico = new TableAdapterField(name: FieldsName.InicioDaOrdemDeServico, description: FieldsDescription.InicioDaOrdemDeServico, dbType: System.Data.DbType.DateTime);
        private TableAdapterField m_ConclusaoDaOrdemDeServico = new TableAdapterField(name: FieldsName.ConclusaoDaOrdemDeServico, description: FieldsDescription.ConclusaoDaOrdemDeServico, dbType: System.Data.DbType.DateTime);
        private TableAdapterField m_CodIndentOrdemDeServico = new TableAdapterField(name: FieldsName.CodIndentOrdemDeServico, description: FieldsDescription.CodIndentOrdemDeServico, size: 60);
        private TableAdapterField m_CodItemOrigem = new TableAdapterField(name: FieldsName.CodItemOrigem, description: FieldsDescription.CodItemOrigem, size: 60);
        private TableAdapterField m_NomeItemOrigem = new TableAdapterField(name: FieldsName.NomeItemOrigem, description: FieldsDescription.NomeItemOrigem, size: 200);
        private TableAdapterField m_QuantidadeItem = new TableAdapterField(name: FieldsName.QuantidadeItem, description: FieldsDescription.QuantidadeItem, dbType: System.Data.DbType.Decimal);

        public struct Definition
        {
            public static readonly string TableName = "BlocoKDesmontagemMercadoriaOrigem";
        }

        public struct FieldsName
        {   
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "BlocoPeriodoId";
            public static readonly string InicioDaOrdemDeServico = "InicioDaOrdemDeServico";
            public static readonly string ConclusaoDaOrdemDeServico = "ConclusaoDaOrdemDeServico";
            public static readonly string CodIndentOrdemDeServico = "CodIndentOrdemDeServico";
            public static readonly string CodItemOrigem = "CodItemOrigem";
            public static readonly string NomeItemOrigem = "NomeItemOrigem";
            public static readonly string QuantidadeItem = "QuantidadeItem";

        }
        public struct FieldsDescription
        {
            public static readonly string Id = "Id";
            public static readonly string BlocoPeriodoId = "Id Do Período";
            public static readonly string InicioDaOrdemDeServico = "Início Da Ordem de Serviço";
            public static readonly string ConclusaoDaOrdemDeServico = "Conclusão da ordem de serviço";
            public static readonly string CodIndentOrdemDeServico = "Identificação da Ordem de Serviço";
            public static readonly string CodItemOrigem = "Cód. Item";
            public static readonly string NomeItemOrigem = "Desc. Item";
            public static readonly string QuantidadeItem = "Quantidade de origem";

        }
        /// <summary>
        /// The child list starts empty, so the handlers can call ForEach and IsEmpty on it without
        /// a null check. The update event reuses the add handler, so every update of the origin
        /// also rewrites all destinations held in memory.
        /// </summary>
        public BlocoKDesmontagemMercadoriaOrigem() : base(Definition.TableName)
        {
            DesmontagemMercadoriaDestino = new List<BlocoKDesmontagemMercadoriaDestino>();
            OnAfterRemove += BlocoKDesmontagemMercadoriaOrigem_OnAfterRemove;
            OnAfterAdd += BlocoKDesmontagemMercadoriaOrigem_OnAfterAdd;
            OnAfterUpdate += BlocoKDesmontagemMercadoriaOrigem_OnAfterAdd;
        }

        /// <summary>
        /// Runs after the origin itself is removed and then removes its destinations in a second
        /// step.
        /// </summary>
        private void BlocoKDesmontagemMercadoriaOrigem_OnAfterRemove(object sender, TableAdapterEventArgs e)
        {
            // The database is read only when the list is empty. If the list already holds some
            // destinations, only those are marked, and any others stored under this Id are left
            // alone.
            if(DesmontagemMercadoriaDestino.IsEmpty())
            {
                LoadDesmontagemDestino();
            }

            // Every destination in the list is set to eState.Remove before the save, so SaveLines
            // deletes them rather than inserting or updating them.
            DesmontagemMercadoriaDestino.SetState(eState.Remove);
            SaveLines(DesmontagemMercadoriaDestino);
        }

        /// <summary>
        /// Handles both add and update. Unlike the remove path, it never loads from the database,
        /// so only destinations present in memory are written.
        /// </summary>
        private void BlocoKDesmontagemMercadoriaOrigem_OnAfterAdd(object sender, TableAdapterEventArgs e)
        {
            // Example: with Id 42 and two destinations in the list, both get IdDesmontagemOrigem =
            // 42 before the save. With an empty list nothing is stamped.
            DesmontagemMercadoriaDestino.ForEach((c) => c.IdDesmontagemOrigem = this.Id);
            // The save comes after the stamping so that each destination row is written already
            // carrying the origin's Id.
            DBTaxOne.SaveLines<BlocoKDesmontagemMercadoriaDestino>(DesmontagemMercadoriaDestino);
        }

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
        public DateTime InicioDaOrdemDeServico
        {
            get { return m_InicioDaOrdemDeServico.GetDateTime(); }
            set { m_InicioDaOrdemDeServico.Value = value; }
        }
        public DateTime ConclusaoDaOrdemDeServico
        {
            get { return m_ConclusaoDaOrdemDeServico.GetDateTime(); }
            set { m_ConclusaoDaOrdemDeServico.Value = value; }
        }
        public string CodIndentOrdemDeServico
        {
            get { return m_CodIndentOrdemDeServico.GetString(); }
            set { m_CodIndentOrdemDeServico.Value = value; }
        }
        public string CodItemOrigem
        {
            get { return m_CodItemOrigem.GetString(); }
            set { m_CodItemOrigem.Value = value; }
        }
        public string NomeItemOrigem
        {
            get { return m_NomeItemOrigem.GetString(); }
            set { m_NomeItemOrigem.Value = value; }
        }
        public decimal QuantidadeItem
        {
            get { return m_QuantidadeItem.GetDecimal(); }
            set { m_QuantidadeItem.Value = value; }
        }


        /// <summary>
        /// The setter is public, so a caller can swap the whole list. Assigning null makes the add
        /// and remove handlers throw NullReferenceException.
        /// </summary>
        public List<BlocoKDesmontagemMercadoriaDestino> DesmontagemMercadoriaDestino { get; set; }

        /// <summary>
        /// Replaces the list reference instead of merging into it, so destinations added in memory
        /// but not yet saved are dropped. The filter is a single key/value pair on
        /// IdDesmontagemOrigem.
        /// </summary>
        public void LoadDesmontagemDestino()
        {
            DesmontagemMercadoriaDestino = DBTaxOne.GetAll<BlocoKDesmontagemMercadoriaDestino>(
                new KeyValuePair<string, object>(BlocoKDesmontagemMercadoriaDestino.FieldsName.IdDesmontagemOrigem, this.Id)
            ).ToList();
            
        }
        
        /// <summary>
        /// Returns a fresh map of six columns, including Id but leaving out BlocoPeriodoId and
        /// NomeItemOrigem.
        /// </summary>
        public static Dictionary<string, string> ObterColunasParaExcel()
        {
            return new Dictionary<string, string>()
            {
                    {FieldsName.Id,                         FieldsDescription.Id},
                    {FieldsName.InicioDaOrdemDeServico,     FieldsDescription.InicioDaOrdemDeServico},
                    {FieldsName.ConclusaoDaOrdemDeServico,  FieldsDescription.ConclusaoDaOrdemDeServico},
                    {FieldsName.CodIndentOrdemDeServico,    FieldsDescription.CodIndentOrdemDeServico},
                    {FieldsName.CodItemOrigem,              FieldsDescription.CodItemOrigem},
                    {FieldsName.QuantidadeItem,             FieldsDescription.QuantidadeItem},
            };
        }

    }
}
