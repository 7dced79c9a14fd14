/*
 * Wraps two file importers, the NFC-e/CF-e SAT XML importer and the Cat52 importer, with timing,
 * logging and error collection. Each Importar method increments the caller's counter before
 * importing, so failed files are counted too. Out-of-memory errors are logged and rethrown as they
 * are. Any other error is logged as fatal and rethrown inside an AggregateException after the
 * end-of-processing log. After each XML import, the inner service's _xmlCaList entries are
 * appended to this class's own _xmlCaList, so this list grows across files until the caller clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat;
using GaldeZa.Dominio.ECFs;
using GaldeZa.Dominio.Contexto;
using TaxOne.Infra;
using TaxOne.Infra.AcessoADados;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport
{
    public class ServicoDeImportacaoSat
    {
        private static readonly ILog LOG = LogFactory.GetLog<ServicoDeImportacaoSat>();
        private readonly NFeCFeSat.XmlImportService _importServiceNfceSat;
        private readonly Cat52.Cat52ImportService _importServiceCat52 = new Cat52ImportService();

        /// <summary>
        /// Stays null until the first import that yields entries, and then accumulates across calls
        /// to ImportarNfceSat.
        /// </summary>
        public List<NFeCFeSat.Xmls.IXml> _xmlCaList { get; set; }

        public ServicoDeImportacaoSat(IServicoDeEcf servicoDeEcf = null, ITodasAsEcf todasAsEcf = null, IControleDeTransacao controleDeTransacao = null)
        {
            // The optional dependencies are handed straight to the XML importer and may be null.
            _importServiceNfceSat = new NFeCFeSat.XmlImportService(servicoDeEcf, todasAsEcf, controleDeTransacao);
        }

        public void TryUpdateStatusDoc(NFeCFeSat.Xmls.IXml xml, string companyDb)
        {
            try
            {
                _importServiceNfceSat.TryUpdateStatusDoc(xml, companyDb);
            }
            catch (Exception ex)
            {
                LOG.Error(ex.Message, ex);
                // Rethrows after logging so the caller still sees the original exception and
                // stack.
                throw;
            }
        }

        public void ImportarNfceSat(ECF ecf, string fileName, string companyDb, bool InfLogProcesso, ref int count)
        {
            var watch = new Stopwatch();
            watch.Start();
            var exceptions = new List<Exception>();

            if (InfLogProcesso)
                LOG.InfoFormat("Inicio do Processamento do Arquivo : [{0}]", fileName);

            try
            {
                // Incremented before the import runs, so a file that throws is still counted.
                count++;
                _importServiceNfceSat.ImportFile(fileName, companyDb);

                if (_importServiceNfceSat._xmlCaList != null && _importServiceNfceSat._xmlCaList.Any())
                {
                    if (_xmlCaList == null)
                        _xmlCaList = new List<NFeCFeSat.Xmls.IXml>();

                    _xmlCaList.AddRange(_importServiceNfceSat._xmlCaList);
                }
                // Clearing the inner list prevents the next file from re-adding the same entries.
                // If ImportFile throws, this line is skipped and the inner list keeps its
                // contents.
                _importServiceNfceSat._xmlCaList = null;
            }
            catch (OutOfMemoryException ex)
            {
                LOG.InfoFormat("Estouro de memória derrubando aplicativo : [{0}]", fileName);
                LOG.Error(ex.Message, ex);
                throw;
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
                LOG.InfoFormat("Erro ao processaro arquivo : [{0}]", fileName);
                LOG.Fatal(ex.Message, ex);
            }

            watch.Stop();
            if (InfLogProcesso)
                LOG.InfoFormat("Fim do Processamento do Arquivo do XML : [{0}] - Tempo Total [ {1} ]", fileName, watch.Elapsed);

            // The list holds at most one exception, so the AggregateException wraps just the
            // failure of this file.
            if (exceptions.Any())
                throw new AggregateException(exceptions);
        }

        public void ImportarCat52(ECF ecf, string fileName, bool InfLogProcesso, ref int count)
        {
            var watch = new Stopwatch();
            watch.Start();
            var exceptions = new List<Exception>();

            if (InfLogProcesso)
                LOG.InfoFormat("Inicio do Processamento do Arquivo : [{0}]", fileName);

            try
            {
                count++;
                _importServiceCat52.ImportFromFileService(fileName);
            }
            catch (OutOfMemoryException ex)
            {
                LOG.InfoFormat("Estouro de memória derrubando aplicativo : [{0}]", fileName);
                LOG.Error(ex.Message, ex);
                throw;
            }
            catch (Exception ex)
            {
                exceptions.Add(ex);
                LOG.InfoFormat("Erro ao processaro arquivo : [{0}]", fileName);
                LOG.Fatal(ex.Message, ex);
            }

            watch.Stop();
            // Unlike ImportarNfceSat, this end log is written whether or not InfLogProcesso is
            // set.
            LOG.InfoFormat("Fim do Processamento do Arquivo do XML : [{0}] - Tempo Total [ {1} ]", fileName, watch.Elapsed);

            if (exceptions.Any())
                throw new AggregateException(exceptions);
        }
    }
}
