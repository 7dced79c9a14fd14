/*
 * Builds Convenio742017 rows for a period from the outgoing fiscal notes returned by
 * NotaModelo22Servicos. ObterNotas sets the filter from the period's entity and dates, loads the
 * entity, and stores it on both the service and the period. It then fetches notes of the period's
 * Modelo and passes them to PreencherConvenio, which reads each note's business partner, fiscal
 * ids and invoice total from B1. The rows are returned without being saved.
 */
using System.Collections.Generic;
using Obberel.DI.B1;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Modelo22;
using GaldeZa.DI.Modelo21_22;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Convenio.Convenio74_2017
{
    public class Convenio742017Servicos
    {
        private NotaModelo22Servicos _modelo22Servicos;
        /// <summary>
        /// Set by ObterNotas; PreencherConvenio reads its CompanyDb, CNPJ and CPF, so it must run
        /// after ObterNotas sets it.
        /// </summary>
        private Entidade _entidade;
        public Convenio742017Servicos()
        {
            _modelo22Servicos = new NotaModelo22Servicos();
        }

        public List<Convenio742017> ObterNotas(Convenio742017Periodo convenio742017Periodo)
        {
            // Filters to output operations (Saida) of the period's entity between the period's
            // start and end dates.
            var movimentoFiscalParametros = new MovimentoFiscalParametros(
                convenio742017Periodo.EntidadeId,
                string.Empty,
                new IndicadorOperacaoEnum[] { IndicadorOperacaoEnum.Saida },
                convenio742017Periodo.DataInicioPeriodo,
                convenio742017Periodo.DataFinalPeriodo);
            _entidade = DBGaldeZa.GetByKey<Entidade>(convenio742017Periodo.EntidadeId);
            convenio742017Periodo.Entidade = _entidade;
            // A fresh NotaModelo22Servicos replaces the one built in the constructor on every
            // call.
            _modelo22Servicos = new NotaModelo22Servicos();
            var notaFiscalModelo = _modelo22Servicos.ObterNotasModelo22(movimentoFiscalParametros, convenio742017Periodo.Modelo, "False", false, "99");
            return PreencherConvenio(notaFiscalModelo);
        }

        private List<Convenio742017> PreencherConvenio(List<NotaFiscalModelo21_22> modelo2122S)
        {
            List<Convenio742017> convenios = new List<Convenio742017>();
            foreach (var modelo2122 in modelo2122S)
            {
                var businessPartner   = B1Helper.GetBusinessPartner(modelo2122.CardCode, _entidade.CompanyDb);
                var fiscalId          = B1Helper.GetBusinessPartnerFiscalId(modelo2122.CardCode, _entidade.CompanyDb);
                // Each note costs three B1 lookups against the entity's CompanyDb.
                var docTotal          = B1Helper.GetDocument(modelo2122.DocEntry, eDocumentObjectType.dDocObjetctTypeInvoice, _entidade.CompanyDb).DocTotal;
                // Emitente takes the entity's CNPJ, or its CPF when CNPJ is null or empty;
                // destinatário takes TaxId0, or TaxId4 when TaxId0 equals the empty string.
                var convenio742017 = new Convenio742017()
                {
                    CpfCnpjEmitente   = string.IsNullOrEmpty(_entidade.CNPJ) ? _entidade.CPF : _entidade.CNPJ,
                    CpfCnpjDestinatario  = fiscalId.TaxId0 != string.Empty ? fiscalId.TaxId0 : fiscalId.TaxId4,
                    InscricaoEstadual = fiscalId.TaxId1.ToUpper(),
                    RazaoSocial       = modelo2122.CardName,
                    UF = businessPartner.State1,
                    DataEmissao        = modelo2122.DocLanc,
                    ModeloNf          = modelo2122.Model.To<int>(),
                    SerieNf           = modelo2122.SeriesStr,
                    NumeroNf          = modelo2122.DocEntry.To<string>(),
                    CodAutomacaoDigital      = modelo2122.ChaveDeAcesso,
                    NumeroFaturaComercial    = modelo2122.Serial.To<string>(),
                    TerminalTelefonicoPrincipal = modelo2122.TerminalTelefonicoPrincipal,
                    TerminalTelefonico = modelo2122.TerminalTelefonico,
                    ValorDaFatura     = docTotal,
                    ObjType           = modelo2122.ObjType.To<int>(),
                };
                convenios.Add(convenio742017);
            }
            return convenios;
        }
    }
}
