/*
 * Maps one declaration period and manages its child Convenio742017 rows through TableAdapter
 * events. The constructor fixes Tipo to "FC" and hooks the events. Before an add or update, the
 * period's saved rows are deleted and Volume, Cnpj and Uf are refreshed; after the write, the
 * in-memory ListaConvenio742017 is stamped with the period Id and saved; before a removal, the
 * saved rows are loaded and deleted. ListaConvenio742017 and Entidade must therefore be set before
 * saving, either by ObterConveniosDoPeriodo or assignment, and by ObterEntidade or
 * Convenio742017Servicos.ObterNotas.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Obberel.DI;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.Convenio.Convenio74_2017
{
    public class Convenio742017Periodo : TableAdapter
    {
        /// <summary>
        /// Tipo value given to every new period; Convenio742017Arquivo puts Tipo at the end of the
        /// file name.
        /// </summary>
        private const string FATURA_COMERCIAL = "FC";

        #region Definition
        public struct Definition
        {
            public static readonly string TableName = "Convenio742017Periodo";
        }

        public struct FieldsName
        {
            public static readonly string Id                = "Id";
            public static readonly string EntidadeId        = "EntidadeId";
            public static readonly string Serie             = "Serie";
            public static readonly string Tipo              = "Tipo";
            public static readonly string Situacao          = "Situacao";
            public static readonly string Volume            = "Volume";
            public static readonly string DataInicioPeriodo = "DataInicioPeriodo";
            public static readonly string DataFinalPeriodo  = "DataFinalPeriodo";
            public static readonly string Modelo            = "Modelo";
            public static readonly string Cnpj              = "Cnpj";
            public static readonly string Uf                = "Uf";
        }

        public struct FieldsDescription
        {
            public static readonly string Id                = "Id";
            public static readonly string EntidadeId        = "EntidadeId";
            public static readonly string Serie             = "Serie";
            public static readonly string Tipo              = "Tipo";
            public static readonly string Situacao          = "Situação";
            public static readonly string Volume            = "Volume";
            public static readonly string DataInicioPeriodo = "Data Inicio Período";
            public static readonly string DataFinalPeriodo  = "Data Final Período";
            public static readonly string Modelo            = "Modelo";
            public static readonly string Cnpj              = "CNPJ";
            public static readonly string Uf                = "UF";
        }
        #endregion
        /// <summary>
        /// Id is the only field declared with the extra size and flag arguments; child rows refer
        /// to it through PeriodoId.
        /// </summary>
        private TableAdapterField m_Id = new TableAdapterField(FieldsName.Id,
                        FieldsDescription.Id,                       DbType.Int32,    11,         0,    true,  true);

        private TableAdapterField m_DataInicioPeriodo = new TableAdapterField(FieldsName.DataInicioPeriodo,
                        FieldsDescription.DataInicioPeriodo, DbType.DateTime);

        private TableAdapterField m_DataFinalPeriodo = new TableAdapterField(FieldsName.DataFinalPeriodo,
                        FieldsDescription.DataFinalPeriodo, DbType.DateTime);

        private TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId,
                        FieldsDescription.EntidadeId,      DbType.Int32);

        /// <summary>
        /// Tipo is 2 characters and Situacao is 1; both become the last two parts of the export
        /// file name.
        /// </summary>
        private TableAdapterField m_Tipo = new TableAdapterField(FieldsName.Tipo,
                        FieldsDescription.Tipo,                         2);
        private TableAdapterField m_Situacao = new TableAdapterField(FieldsName.Situacao,
                        FieldsDescription.Situacao,                     1);

        private TableAdapterField m_Volume = new TableAdapterField(FieldsName.Volume,
                        FieldsDescription.Volume,          DbType.Int32);

        private TableAdapterField m_Modelo = new TableAdapterField(FieldsName.Modelo,
                        FieldsDescription.Modelo,                        2);

        private TableAdapterField m_Serie = new TableAdapterField(FieldsName.Serie,
                        FieldsDescription.Serie,                         3);

        private TableAdapterField m_Cnpj = new TableAdapterField(FieldsName.Cnpj,
                        FieldsDescription.Cnpj,                          20);

        private TableAdapterField m_Uf = new TableAdapterField(FieldsName.Uf,
                        FieldsDescription.Uf,                      2);

        public Convenio742017Periodo()
            : base(Definition.TableName, false)
        {
            SetTipo();
            base.OnBeforeRemove += Convenio2012017Pariodo_OnBeforeRemove;
            base.OnBeforeAdd += Convenio2012017Pariodo_OnBeforeAdd;
            // Updates reuse the add handler, so an update also deletes the saved rows and recounts
            // Volume.
            base.OnBeforeUpdate += Convenio2012017Pariodo_OnBeforeAdd;
            // The rows are saved after the period is written, so Id is read only once that write
            // has happened.
            base.OnAfterAdd += SalvarConvenio;
            base.OnAfterUpdate += SalvarConvenio;
        }

        private void SetTipo()
        {
            Tipo = FATURA_COMERCIAL;
        }

        private void Convenio2012017Pariodo_OnBeforeRemove(object sender, TableAdapterEventArgs e)
        {
            // Reloads from the database rather than using the in-memory list, so the rows saved
            // earlier are the ones removed; afterwards ListaConvenio742017 holds those removed
            // rows.
            ObterConveniosDoPeriodo();
            ListaConvenio742017.ForEach(c => c.Remove());
        }

        public void ObterConveniosDoPeriodo()
        {
            ListaConvenio742017 = ObterConveniosDoPeriodoSalvos();
        }

        private List<Convenio742017> ObterConveniosDoPeriodoSalvos()
        {
            // Selects every Convenio742017 whose PeriodoId equals this period's Id.
            return DBGaldeZa.GetAll<Convenio742017>(new KeyValuePair<string, object>(Convenio742017.FieldsName.PeriodoId, Id));
        }

        private void Convenio2012017Pariodo_OnBeforeAdd(object sender, TableAdapterEventArgs e)
        {
            // Deletes what was saved before, so that SalvarConvenio, which runs after the write,
            // saves the current list in their place. Volume comes from the list in memory, not
            // from the deleted rows: five rows in the list give Volume 5.
            ObterConveniosDoPeriodoSalvos().ForEach(c => c.Remove());
            Volume = ListaConvenio742017.Count;
            // Copied from Entidade on every add or update, so the file name built from Cnpj and Uf
            // follows the entity's current data.
            Cnpj   = Entidade.CNPJ;
            Uf     = Entidade.UF;
        }

        /// <summary>
        /// Builds month then year as text for each date and throws when the two strings differ. A
        /// period that starts and ends in month 3 of one year passes; one that runs from month 3
        /// into month 4 throws.
        /// </summary>
        public void Validar()
        {
            string inicioPeriodo = $"{DataInicioPeriodo.Month}{DataInicioPeriodo.Year}";
            string fimPeriodo = $"{DataFinalPeriodo.Month}{DataFinalPeriodo.Year}";

            if (inicioPeriodo != fimPeriodo)
            {
                throw new Exception("O período deve estar dentro do mesmo mês!");
            }
        }

        private void SalvarConvenio(object sender, TableAdapterEventArgs e)
        {
            // Every row in the list is stamped with this period's Id before the batch save, which
            // keeps rows matching the PeriodoId filter used for later reloads and deletions.
            ListaConvenio742017.ForEach(c => c.PeriodoId = Id);
            DBGaldeZa.SaveLines(ListaConvenio742017);
        }
        /// <summary>
        /// Rows of this period held in memory; null until assigned or loaded by
        /// ObterConveniosDoPeriodo.
        /// </summary>
        public List<Convenio742017> ListaConvenio742017 { get; set; }

        public string Tipo
        {
            get { return this.m_Tipo.GetString(); }
            set { this.m_Tipo.Value = value;}
        }

        public string Situacao
        {
            get { return this.m_Situacao.GetString(); }
            set { this.m_Situacao.Value = value; }
        }

        /// <summary>
        /// Set from ListaConvenio742017's count in the before-add/update handler.
        /// </summary>
        public int Volume
        {
            get { return this.m_Volume.GetInt32(); }
            set { this.m_Volume.Value = value; }
        }


        public int Id
        {
            get { return this.m_Id.GetInt32(); }
            set { this.m_Id.Value = value; }
        }

        public DateTime DataInicioPeriodo
        {
            get { return this.m_DataInicioPeriodo.GetDateTime(); }
            set { this.m_DataInicioPeriodo.Value = value; }
        }

        public DateTime DataFinalPeriodo
        {
            get { return this.m_DataFinalPeriodo.GetDateTime(); }
            set { this.m_DataFinalPeriodo.Value = value; }
        }

        public int EntidadeId
        {
            get { return this.m_EntidadeId.GetInt32(); }
            set { this.m_EntidadeId.Value = value; }
        }

        public string Modelo
        {
            get { return this.m_Modelo.GetString(); }
            set { this.m_Modelo.Value = value; }
        }

        public string Serie
        {
            get { return this.m_Serie.GetString(); }
            set { this.m_Serie.Value = value; }
        }
        public string Cnpj
        {
            get { return this.m_Cnpj.GetString(); }
            set { this.m_Cnpj.Value = value; }
        }

        public string Uf
        {
            get { return this.m_Uf.GetString(); }
            set { this.m_Uf.Value = value; }
        }

        public void ObterEntidade()
        {
            // Falls back to a new Entidade when no row has the key, so Entidade is never null
            // after this call.
            Entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId) ?? new Entidade();
        }
        public Entidade Entidade { get; set; }
    }
}
