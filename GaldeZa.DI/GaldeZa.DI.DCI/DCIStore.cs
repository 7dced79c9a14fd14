/*
 * Gathers what one DCI needs from a saved setting: the entity, the period, the setting's invoices
 * with their items and lines, and its mandado/retificação lines. The constructor loads these in
 * order and shares the invoice and mandado lists with the setting, so changes made here are saved
 * through it. DCIInvoice, the invoice being written, is not set here and must be assigned before
 * BlocoDCI.GerarDCI runs.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.DCI
{

    public class DCIStore
    {
        public Entidade Entidade { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public List<DCIInvoice> DciInvoices { get; set; }
        public DCIInvoice DCIInvoice { get; set; }
        public DCISetting setting {get;set;}

        public DCIStore(DCISetting setting)
        {
            DataInicial = setting.DataInicial;
            DataFinal = setting.DataFinal;
            // Assigned before the loaders, because they all read setting.
            this.setting = setting;
            LoadEntidade(setting.Entidade);
            LoadDCIInvoices();
            LoadMandadosERetificacoes();
        }

        private void LoadEntidade(int entidadeId)
        {
            Entidade = DBTaxOne.CreateObject<Entidade>();
            // With an id of zero or less, Entidade stays a fresh object that was never read from
            // the database.
            if (entidadeId > 0)
            {
                Entidade.ID = entidadeId;
                Entidade.GetByKey();
            }
        }

        private void LoadDCIInvoices()
        {
            DciInvoices = GetInvoicesFromDataBase();
            setting.Invoices = DciInvoices;
        }

        private void LoadMandadosERetificacoes()
        {
            setting.MandadosERetificacoes = GetMandadosERetificacoes(setting.ID);
        }

        /// <summary>
        /// Current invoices are flagged ToDelete before the list is replaced. The new ones are
        /// added to setting.Invoices rather than swapped in, so the setting keeps the flagged old
        /// ones alongside the new.
        /// </summary>
        public void ReloadDCIInvoices()
        {
            LoadEntidade(setting.Entidade);
            var repository = new DCIInvoiceRepository();
            DciInvoices.ForEach(c => { c.StateRecord = eState.ToDelete; });
            DciInvoices = repository.GetDCIInvoices(setting.Entidade, setting.DataInicial, setting.DataFinal, Entidade.CompanyDb);
            setting.Invoices.AddRange(DciInvoices);
        }

        private List<DCIInvoice> GetInvoicesFromDataBase()
        {
            var invoice = DBTaxOne.CreateObject<DCIInvoice>();
            var query = new TableQuery(invoice, false);
            query.Where.Add(new QueryParam(invoice.Collumns[DCIInvoice.FieldsName.SettingID], setting.ID));
            var invoices = invoice.FillCollection<DCIInvoice>(query, null);
            invoices.ForEach(c =>
            {
                c.FillItens();
                c.FillMandadosERetificacoes();
            });
            return invoices;
        }

        public List<DCIMandadoRetificacao> GetMandadosERetificacoes(int settingId)
        {
            var mandado = DBTaxOne.CreateObject<DCIMandadoRetificacao>();
            var query = new TableQuery(mandado, false);
            query.Where.Add(new QueryParam(mandado.Collumns[DCIMandadoRetificacao.FieldsName.SettingId], settingId));
            return mandado.FillCollection<DCIMandadoRetificacao>(query, null);
        }
    }
}
