/*
 * Builds, saves and exports the record sets of an IN86Apuracao. Loader objects turn loaded
 * movements into record lists stored on the apuracao, and writer objects turn an apuracao into one
 * output file per record type. Every loader is created in the constructor around the same apuracao
 * and one shared ICargaDeDados. Because of that, each fill path calls CarregarMovimentos on the
 * shared object before it asks a loader for records. CarregarRegistros marks all saved records for
 * removal, refills every collection and saves once; the ...ComCargaMovimento and ..._ComCarga
 * methods redo one collection and save at once. GerarTodosArquivosIN86 creates the writers for the
 * apuracao it is given and writes 22 files in a fixed sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obberel.DI;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_10_ArquivosComplementaresPisCofins;
using GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_2_ArquivosFornecedoresEClientes;
using GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_3_DocumentosFiscais;
using GaldeZa.DI.IN86.Arquivo.Individual.Registros.Registros_4_9_ArquivosAuxiliares;
using GaldeZa.DI.IN86.Dominio;

namespace GaldeZa.DI.IN86.Infra
{
    /// <summary>
    /// Each instance is tied to the apuracao passed to its constructor and holds three kinds of
    /// state: that apuracao, the loaders built around it, and writer fields. The writer fields are
    /// overwritten on every export, so two exports on one instance must not overlap.
    /// </summary>
    public class IN86Servico : Dominio.IIN86Servico
    {
        /// <summary>
        /// The apuracao that every fill method and Salvar reads and changes. It stays null when the
        /// parameterless constructor is used, so none of the fill or Salvar methods can run on such
        /// an instance.
        /// </summary>
        private readonly IN86Apuracao _apuracao;

        /// <summary>
        /// The same instance is handed to every loader below. Each fill path calls
        /// CarregarMovimentos on it before asking a loader for records, so all loaders are built
        /// around one shared load.
        /// </summary>
        private readonly ICargaDeDados _cargaDeDados;

        /// <summary>
        /// The only source of the 4.2.1 supplier and customer records in this class.
        /// </summary>
        private readonly ICargaFornecedoresEClientes _cargaFornecedoresEClientes;

        /// <summary>
        /// Judging by the calls made on it here, it supplies the 4.3.5 masters and the 4.10.2 and
        /// 4.11.2 complementary records.
        /// </summary>
        private readonly ICargaNotasFiscaisDeServicoEmitidasPJ _cargaNotasFiscaisDeServicoEmitidasPJ;

        /// <summary>
        /// Held as the concrete type. The calls made on it here draw the 4.3.1 masters and the
        /// 4.10.1, 4.10.4, 4.11.1 and 4.11.3 complementary records from it.
        /// </summary>
        private readonly CargaMercadoriasServicosEntradaSaidaEmitidasPJ _cargaMercadoriasServicosEntradaSaidaEmitidasPJ;

        /// <summary>
        /// Supplies the 4.3.8 masters and the 4.10.6 and 4.11.5 complementary records, through the
        /// calls made on it in this class.
        /// </summary>
        private readonly ICargaNotasFiscaisDeServicoEmitidasPorTerceiros _cargaNotasFiscaisDeServicoEmitidasPorTerceiros;

        /// <summary>
        /// The only source of the 4.9.1 register records used here.
        /// </summary>
        private readonly ICargaDeDadosCadastroDePessoasJuridicasEFisicas _cargaDeDadosCadastroDePessoasJuridicasEFisicas;

        /// <summary>
        /// Also held as the concrete type. It supplies the 4.3.3 masters and the 4.10.5 and 4.11.4
        /// complementary records.
        /// </summary>
        private readonly CargaMercadoriasServicosEntradaTerceiros _cargaMercadoriasServicosEntradaTerceiros;

        /// <summary>
        /// The only source of the 4.9.4 table records.
        /// </summary>
        private readonly ICargaTabelaNaturezaOperacao _cargaTabelaNaturezaOperacao;

        /// <summary>
        /// The only source of the 4.9.5 table records.
        /// </summary>
        private readonly ICargaTabelaMercadoriasServicos _cargaTabelaMercadoriasServicos;

        /// <summary>
        /// Writer for the 4.2.1 file. This field and every writer field below stay null until
        /// DefinirArquivosIN86 assigns them, and each export replaces them with new objects.
        /// </summary>
        private RArquivo_4_2_1_FornecedoresEClientes _arquivoFornecedoresEClientes;

        private RArquivo_4_3_1_MestreMercadoriasServicosPJ _arquivoMestreMercadoriasServicos;

        /// <summary>
        /// No method in this class fills a 4.3.2 collection. This writer receives only the
        /// apuracao, and the same holds for the 4.3.4, 4.3.6 and 4.3.9 item writers.
        /// </summary>
        private RArquivo_4_3_2_ItensMercadoriasServicosPJ _arquivoItensMercadoriasServicos;

        private RArquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros _arquivoMestreMercadoriasServicosEntradasTerceiros;

        private RArquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros _arquivoItensMercadoriasServicosEntradasTerceiros;

        private RArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ _arquivoMestreNotasFiscaisServicoEmitidasPJ;

        private RArquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ _arquivoItensNotasFiscaisServicoEmitidasPJ;

        private RArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros _arquivoMestreNotasFiscaisServicoEmitidasPorTerceiros;

        private RArquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros _arquivoItensNotasFiscaisServicoEmitidasPorTerceiros;

        private RArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas _arquivoCadastroDePessoasJuridicasEFisicas;

        private RArquivo_4_9_4_TabelaNaturezaOperacao _arquivo_4_9_4_TabelaNaturezaOperacao;

        private RArquivo_4_9_5_TabelaMercadoriasServicos _arquivo_4_9_5_TabelaMercadoriasServicos;

        private RArquivo_4_10_1_ComplementarRegistroSaidaMercadoriasServicos _arquivoComplementarRegistroSaida;

        private RArquivo_4_10_2_ComplementarRegistroSaidaMercServNaoSujeitoIcms _arquivoComplementarRegistroSaidaNaoSujeitoICMS;

        private RArquivo_4_10_4_ComplementarRegistroEntradaMercServEmitidasPropriaPJ _arquivoComplementarRegistroEntradaEmitidasPropriaPJ;

        /// <summary>
        /// The 4.10.5 writer field, and the 4.10.6 one after it, lack the _arquivo prefix that the
        /// other writer fields use. Search for them by the section fragment.
        /// </summary>
        private RArquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros _4_10_5_ComplementarEntradaMercServEmitidasTerceiros;

        private RArquivo_4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms _4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms;

        /// <summary>
        /// The 4.11 writer types are written with full namespace paths because their namespace is
        /// not among the using directives at the top.
        /// </summary>
        private IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos
            _arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos;

        private IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms
            _arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms;

        private IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ
            _arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ;

        private IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros
            _arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros;

        /// <summary>
        /// Holds the 4.11.5 writer under a shorter name than its type. GerarArquivo_4_11_5 uses
        /// this field.
        /// </summary>
        private IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms
            _arquivo_4_11_5_ComplementarEntradaServ;

        /// <summary>
        /// Leaves _apuracao, every loader and every writer null. On such an instance only the
        /// methods that touch neither _apuracao nor the loaders can run:
        /// ObterIN86ApuracoesPorEntidade, SalvarApuracao, and GerarTodosArquivosIN86, which creates
        /// its writers itself.
        /// </summary>
        public IN86Servico()
        {
        }

        /// <summary>
        /// Binds the instance to one apuracao and builds all nine loaders around it, so later fill
        /// calls need no further setup.
        /// </summary>
        public IN86Servico(IN86Apuracao apuracao)
        {
            _apuracao = apuracao;

            // Created before any loader because each loader takes this field as an argument.
            // Moving a loader above this assignment would hand it a null ICargaDeDados.
            _cargaDeDados = new CargaDeDados(apuracao);
            _cargaFornecedoresEClientes = new CargaFornecedoresEClientes(apuracao, _cargaDeDados);
            _cargaNotasFiscaisDeServicoEmitidasPJ = new CargaNotasFiscaisDeServicoEmitidasPJ(apuracao, _cargaDeDados);
            // From here on the field _apuracao is passed instead of the parameter. Both hold the
            // same reference once the first assignment has run.
            _cargaMercadoriasServicosEntradaSaidaEmitidasPJ = new CargaMercadoriasServicosEntradaSaidaEmitidasPJ(_apuracao, _cargaDeDados);
            _cargaNotasFiscaisDeServicoEmitidasPorTerceiros = new CargaNotasFiscaisDeServicoEmitidasPorTerceiros(_apuracao, _cargaDeDados);

            _cargaDeDadosCadastroDePessoasJuridicasEFisicas = new CargaDeDadosCadastroDePessoasJuridicasEFisicas(_apuracao, _cargaDeDados);
            _cargaMercadoriasServicosEntradaTerceiros = new CargaMercadoriasServicosEntradaTerceiros(_apuracao, _cargaDeDados);
            _cargaTabelaNaturezaOperacao = new CargaTabelaNaturezaOperacao(_apuracao, _cargaDeDados);
            _cargaTabelaMercadoriasServicos = new CargaTabelaMercadoriasServicos(_apuracao, _cargaDeDados);
        }

        /// <summary>
        /// Lists the saved apuracoes of one entity, filtered on EntidadeId, with the newest period
        /// first.
        /// </summary>
        public List<IN86Apuracao> ObterIN86ApuracoesPorEntidade(int entidadeId)
        {
            // The created object acts only as the table description for the query and as the
            // object FillCollection runs on.
            var apuracao = DBGaldeZa.CreateObject<IN86Apuracao>();
            var query = new TableQuery(apuracao, false);
            query.Where.Add(new QueryParam(apuracao.Collumns[IN86Apuracao.FieldsName.EntidadeId], eCondition.Equals,
                entidadeId));
            // A descending order on DataInicial places the most recent period at index 0. For
            // example, a period starting in March comes before one starting in January of the same
            // year.
            query.OrderBy.Add(new OrderBy(new QueryParam(apuracao.Collumns[IN86Apuracao.FieldsName.DataInicial]),
                eOrder.Desc));
            var lista = apuracao.FillCollection<IN86Apuracao>(query).ToList();
            // Each returned record is set to eState.Select before the list goes back to the
            // caller, whatever state FillCollection left it in.
            lista.ForEach(c => { c.StateRecord = eState.Select; });
            return lista;
        }

        /// <summary>
        /// Rebuilds only the 4.10.1 collection from a fresh load of movements and saves the whole
        /// apuracao straight away.
        /// </summary>
        public void PreencherArquivosRegistroSaidaMercServComCargaMovimento()
        {
            // Reloads the shared movements first, so the loader, which was built around this same
            // ICargaDeDados, is asked only after a fresh load.
            _cargaDeDados.CarregarMovimentos();
            // The marking must come before the assignment. Once the property holds the new list,
            // marking through it would mark the freshly built records instead of the saved ones.
            _apuracao.Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(c => c.Remove());
            _apuracao.Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos =
                _cargaMercadoriasServicosEntradaSaidaEmitidasPJ.ObterArquivos_4_10_1_RegistroSaidaComplMercServ()
                    .ToList();
            // Persists the entire apuracao, so other pending changes on it are saved too, not only
            // this collection.
            Salvar();
        }

        /// <summary>
        /// Same reload, mark, replace and save sequence, applied to the 4.10.4 collection. The
        /// records come from ObterArquivos_4_10_4_ComplementarSaidaMercServEmitidasPropriaPJ on the
        /// own-issued goods loader.
        /// </summary>
        public void PreencherArquivo_4_10_4_ComCarga()
        {
            _cargaDeDados.CarregarMovimentos();

            _apuracao.Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ.ForEach(c => c.Remove());
            _apuracao
                .Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ =
                _cargaMercadoriasServicosEntradaSaidaEmitidasPJ.ObterArquivos_4_10_4_ComplementarSaidaMercServEmitidasPropriaPJ().ToList();
            Salvar();
        }

        /// <summary>
        /// Same sequence for the 4.10.5 collection, with the records taken from the third-party
        /// goods entry loader.
        /// </summary>
        public void PreencherArquivo_4_10_5_ComCarga()
        {
            _cargaDeDados.CarregarMovimentos();

            _apuracao.Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros.ForEach(c => c.Remove());
            _apuracao
                .Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros =
                _cargaMercadoriasServicosEntradaTerceiros.ObterArquivos_4_10_5_ComplementarEntradaMercServEmitidasTerceiros().ToList();
            Salvar();
        }

        /// <summary>
        /// Same sequence for the 4.10.6 collection, with the records taken from the loader for
        /// service invoices issued by third parties.
        /// </summary>
        public void PreencherArquivo_4_10_6_ComCarga()
        {
            _cargaDeDados.CarregarMovimentos();

            _apuracao.Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms.ForEach(c => c.Remove());
            _apuracao
                .Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms =
                _cargaNotasFiscaisDeServicoEmitidasPorTerceiros.ObterArquivos_4_10_6_ComplementarEntradaServNaoSujeitoIcms().ToList();
            Salvar();
        }

        /// <summary>
        /// Same sequence for the 4.10.2 collection, with the records taken from the loader for
        /// service invoices issued by the company itself.
        /// </summary>
        public void PreencherArquivoRegistroSaidaMercServNaoSujeitoICMS()
        {
            _cargaDeDados.CarregarMovimentos();

            _apuracao
                .Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms
                .ForEach(c => c.Remove());
            _apuracao
                .Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms =
                _cargaNotasFiscaisDeServicoEmitidasPJ.ObterArquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms()
                    .ToList();
            Salvar();
        }

        /// <summary>
        /// Saves the apuracao passed in, which need not be _apuracao. It does not touch instance
        /// state, so it also works on an instance made with the parameterless constructor.
        /// </summary>
        public void SalvarApuracao(IN86Apuracao in86Apuracao)
        {
            DBGaldeZa.Save(in86Apuracao);
        }

        /// <summary>
        /// Regenerates every record collection of _apuracao from one fresh load of movements. The
        /// removal marks and the new records are both persisted by the single Salvar call at the
        /// end.
        /// </summary>
        public void CarregarRegistros()
        {
            // Must run before the fills below. They append to the same lists, so marking
            // afterwards would also mark the newly built records.
            RemoverRegistrosAnteriores();

            // Loaded once for the whole batch. None of the fill calls below reload, unlike the
            // standalone ...ComCargaMovimento methods.
            _cargaDeDados.CarregarMovimentos();
            
            // Of the fills in this sequence, only this one marks its collection again before
            // appending. The others append or assign only.
            PreencherArquivoFornecedoresEClientes();
            PreencherArquivoMestreNotasFiscaisServicoEmitidasPJ();
            // Assigns new 4.3.1 and 4.3.3 lists through the property setters instead of appending
            // to the existing ones.
            PreencherArquivosMestresMercadoriasServicos();
            PreencherArquivosMestreNotasFiscaisServicoEmitidasPorTerceiros();
            // Covers all five 4.10 collections and 4.11.2 to 4.11.5. The 4.11.1 collection comes
            // from the call that follows.
            PreencherArquivosComplementares();
            PreencherArquivosComplementaresRetencaoFontePrevidenciaSocial();
            PreencherArquivoCadastroDePessoasJuridicasEFisicas();
            PreencherArquivoTabelaNaturezaOperacao();
            PreencherArquivoMercadoriasServicos();
            // One save for the whole regeneration, covering the records marked by
            // RemoverRegistrosAnteriores and everything appended since.
            Salvar();
        }

        /// <summary>
        /// Calls four helpers; go by what they fill, not by their names. The first appends all five
        /// 4.10 collections, the second 4.11.2 and 4.11.5, the third 4.11.3, and the fourth 4.11.4.
        /// </summary>
        private void PreencherArquivosComplementares()
        {
            PreencherArquivosComplementaresRegistrosSaidasMercadoriasServicos();
            PreencherArquivosComplementaresRegistrosSaidasServicosNaoSujeitosIcms();
            PreencherArquivosComplementaresRegistrosEntradasMercServEmitidasPropriaPJ();
            PreencherArquivosComplementaresRegistrosEntradasMercServEmitidasTerceiros();
        }

        /// <summary>
        /// Appends the 4.10.1, 4.10.2, 4.10.4, 4.10.5 and 4.10.6 records, drawing on three
        /// different loaders. It does no loading itself, so CarregarMovimentos must already have
        /// run.
        /// </summary>
        private void PreencherArquivosComplementaresRegistrosSaidasMercadoriasServicos()
        {
            _apuracao
                .Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos
                .AddRange(
                    _cargaMercadoriasServicosEntradaSaidaEmitidasPJ.ObterArquivos_4_10_1_RegistroSaidaComplMercServ()
                        .ToList());

            _apuracao
                .Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms
                .AddRange(
                    _cargaNotasFiscaisDeServicoEmitidasPJ.ObterArquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms()
                        .ToList());

            _apuracao
                .Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ
                .AddRange(
                    _cargaMercadoriasServicosEntradaSaidaEmitidasPJ.ObterArquivos_4_10_4_ComplementarSaidaMercServEmitidasPropriaPJ().ToList());

            _apuracao
                .Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros
                .AddRange(_cargaMercadoriasServicosEntradaTerceiros
                    .ObterArquivos_4_10_5_ComplementarEntradaMercServEmitidasTerceiros().ToList());

            _apuracao
                .Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms
                .AddRange(_cargaNotasFiscaisDeServicoEmitidasPorTerceiros.ObterArquivos_4_10_6_ComplementarEntradaServNaoSujeitoIcms()
                    .ToList());
        }

        /// <summary>
        /// Appends 4.11.2 from the loader for service invoices issued by the company and 4.11.5
        /// from the loader for those issued by third parties.
        /// </summary>
        private void PreencherArquivosComplementaresRegistrosSaidasServicosNaoSujeitosIcms()
        {
            _apuracao.Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms.AddRange(
                _cargaNotasFiscaisDeServicoEmitidasPJ.ObterArquivos_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms().ToList());

            _apuracao.Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms.AddRange(
                _cargaNotasFiscaisDeServicoEmitidasPorTerceiros.ObterArquivos_4_11_5_ComplementarEntradaServNaoSujeitoIcms().ToList());
        }

        /// <summary>
        /// Appends only the 4.11.3 records, taken from the own-issued goods loader.
        /// </summary>
        private void PreencherArquivosComplementaresRegistrosEntradasMercServEmitidasPropriaPJ()
        {
            _apuracao.Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ.AddRange(
                _cargaMercadoriasServicosEntradaSaidaEmitidasPJ.ObterArquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ()
                    .ToList());
        }

        /// <summary>
        /// Appends only the 4.11.4 records, taken from the third-party goods entry loader.
        /// </summary>
        private void PreencherArquivosComplementaresRegistrosEntradasMercServEmitidasTerceiros()
        {
            _apuracao.Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros.AddRange(
                _cargaMercadoriasServicosEntradaTerceiros.ObterArquivos_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros().ToList());
        }

        /// <summary>
        /// Unlike the other batch fills, this one assigns both master lists instead of appending to
        /// them.
        /// </summary>
        private void PreencherArquivosMestresMercadoriasServicos()
        {
            _apuracao.Arquivos_4_3_1_MestreMercadoriasServicosPJs =
                _cargaMercadoriasServicosEntradaSaidaEmitidasPJ.ObterArquivosMestresMercadoriasServicos().ToList();
            _apuracao.Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros =
                _cargaMercadoriasServicosEntradaTerceiros.ObterArquivosMestresMercadoriasServicosEntradasTerceiros()
                    .ToList();
        }

        /// <summary>
        /// Asks the apuracao to populate its saved collections for the master files and tables,
        /// then for the complementary files. RemoverRegistrosAnteriores relies on this so that the
        /// saved records are present to be marked.
        /// </summary>
        public void CarregarRegistrosSalvos()
        {
            _apuracao.PreencherLinhasArquivo_4_2_1_FornecedoresEClientes();
            _apuracao.PreencherLinhasArquivo_4_3_1_MestreMercadoriasServicosPJ();
            _apuracao.PreencherLinhasArquivo_4_3_3_MestresMercadoriasServicosEntradasTerceiros();
            _apuracao.PreencherLinhasArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ();
            _apuracao.PreencherLinhasArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros();
            _apuracao.PreencherLinhasArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas();
            _apuracao.PreencherLinhasArquivo_4_9_4_TabelaNaturezaOperacao();
            _apuracao.PreencherLinhasArquivo_4_9_5_TabelaMercadoriasServicos();
            CarregarArquivosComplementares();
        }

        /// <summary>
        /// Requests the 4.9.1 register together with 4.10.1, 4.10.2, 4.10.4, 4.10.5, 4.10.6 and
        /// 4.11.2 to 4.11.5.
        /// </summary>
        private void CarregarArquivosComplementares()
        {
            _apuracao.PreencherLinhasArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas();
            _apuracao.PreencherLinhasArquivo_4_10_1_ComplementarRegistroSaidaMercServ();
            _apuracao.PreencherLinhasArquivo_4_10_2_ComplementarRegistroSaidaMercServNaoSujeitoICMS();
            _apuracao.PreencherLinhasArquivo_4_10_4_ComplementarEntradaMercServEmitidasPropriaPJ();
            _apuracao.PreencherLinhasArquivo_4_10_5_ComplementarRegistroEntradaMercServEmitidasTerceiros();
            _apuracao.PreencherLinhasArquivo_4_10_6_ComplementarRegistroEntradaNaoSujeitoIcms();
            _apuracao.PreencherLinhasArquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms();
            _apuracao.PreencherLinhasArquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ();
            _apuracao.PreencherLinhasArquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros();
            _apuracao.PreencherLinhasArquivo_4_11_5_ComplementarRegistroEntradaServNaoSujeitoIcms();
        }

        /// <summary>
        /// Populates the saved collections, then marks their records for removal. CarregarRegistros
        /// persists the result through its final Salvar.
        /// </summary>
        private void RemoverRegistrosAnteriores()
        {
            CarregarRegistrosSalvos();

            _apuracao.Arquivos_4_2_1_FornecedoresEClientes.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs.ForEach(c => c.Remove());
            _apuracao.Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.ForEach(c => c.Remove());
            // Each 4.3.3 master has its own 4.3.4 item records marked along with it.
            _apuracao.Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros.ForEach(x =>
            {
                x.Remove();
                x.Arquivos_4_3_4_ItensMercadoriasServicosEntradasTerceiros.ForEach(f => f.Remove());
            });
            _apuracao.Arquivos_4_3_1_MestreMercadoriasServicosPJs.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_9_4_TabelaNaturezaOperacao.ForEach(n => n.Remove());
            _apuracao.Arquivos_4_9_5_TabelaMercadoriasServicos.ForEach(n => n.Remove());
            RemoverArquivosComplementares();
            // Runs after all collections have been marked and acts on the apuracao itself rather
            // than on its child records.
            _apuracao.SetModifyState();
        }

        private void RemoverArquivosComplementares()
        {
            Remover4_10();
            Remover4_11();
        }

        /// <summary>
        /// Marks all five 4.11 collections, 4.11.1 included.
        /// </summary>
        private void Remover4_11()
        {
            _apuracao.Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms.ForEach(a => a.Remove());
        }

        /// <summary>
        /// Marks the five 4.10 collections this class fills: 4.10.1, 4.10.2, 4.10.4, 4.10.5 and
        /// 4.10.6.
        /// </summary>
        private void Remover4_10()
        {
            _apuracao.Arquivos_4_10_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(x => x.Remove());
            _apuracao.Arquivos_4_10_2_ComplementaresRegistrosSaidasMercServNaoSujeitosIcms.ForEach(x => x.Remove());
            _apuracao.Arquivos_4_10_4_RegistroComplementarEntradaMercServEmitidasPropriaPJ.ForEach(x => x.Remove());
            _apuracao.Arquivos_4_10_5_ComplementaresEntradaMercServEmitidasTerceiros.ForEach(x => x.Remove());
            _apuracao.Arquivos_4_10_6_ComplementaresEntradaServNaoSujeitoIcms.ForEach(x => x.Remove());
        }

        /// <summary>
        /// Standalone rebuild of the 4.3.3 masters: it reloads movements, marks the current
        /// masters, assigns a new list and saves.
        /// </summary>
        public void PreencherArquivosMestresMercadoriasServicosEntradasTerceirosComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();

            _apuracao.Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_3_3_MestreMercadoriasServicosEntradasTerceiros =
                _cargaMercadoriasServicosEntradaTerceiros.ObterArquivosMestresMercadoriasServicosEntradasTerceiros()
                    .ToList();
            Salvar();
        }

        /// <summary>
        /// Marks first, then appends, so the marked records stay in the list next to the new ones
        /// and the next save sees both. It neither reloads nor saves; in CarregarRegistros those
        /// steps happen around it.
        /// </summary>
        public void PreencherArquivoFornecedoresEClientes()
        {
            _apuracao.Arquivos_4_2_1_FornecedoresEClientes.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_2_1_FornecedoresEClientes.AddRange(_cargaFornecedoresEClientes
                .ObterArquivosFornecedoresEClientes());
        }

        /// <summary>
        /// Append only, with no reload, marking or save. Inside CarregarRegistros the surrounding
        /// steps supply those. Called on its own, it adds on top of whatever the 4.3.5 list already
        /// holds.
        /// </summary>
        public void PreencherArquivoMestreNotasFiscaisServicoEmitidasPJ()
        {
            _apuracao.Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs.AddRange(_cargaNotasFiscaisDeServicoEmitidasPJ
                .ObterArquivoMestreNotasFiscaisServicoEmitidasPJ());
        }

        /// <summary>
        /// Standalone version for 4.3.5. It reloads, marks the existing records, appends fresh ones
        /// to the same list and saves.
        /// </summary>
        public void PreencherArquivoMestreNotasFiscaisServicoEmitidasPJComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();

            _apuracao.Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_3_5_MestreNotasFiscaisServicoEmitidasPJs.AddRange(
                _cargaNotasFiscaisDeServicoEmitidasPJ.ObterArquivoMestreNotasFiscaisServicoEmitidasPJ());

            Salvar();
        }

        /// <summary>
        /// Standalone rebuild of the 4.3.1 masters. The existing ones are marked before the
        /// property receives a new list.
        /// </summary>
        public void PreencherArquivosMestresMercadoriasServicosComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();

            _apuracao.Arquivos_4_3_1_MestreMercadoriasServicosPJs.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_3_1_MestreMercadoriasServicosPJs =
                _cargaMercadoriasServicosEntradaSaidaEmitidasPJ.ObterArquivosMestresMercadoriasServicos().ToList();

            Salvar();
        }

        /// <summary>
        /// Append-only fill for 4.3.8, used by CarregarRegistros after its single load of
        /// movements.
        /// </summary>
        public void PreencherArquivosMestreNotasFiscaisServicoEmitidasPorTerceiros()
        {
            _apuracao.Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.AddRange(
                _cargaNotasFiscaisDeServicoEmitidasPorTerceiros.ObterArquivoMestreNotasFiscaisServicoEmitidasPorTerceiros());
        }

        /// <summary>
        /// Standalone version for 4.3.8. The marked records stay in the list beside the appended
        /// ones until the save.
        /// </summary>
        public void PreencherArquivosMestreNotasFiscaisServicoEmitidasPorTerceirosComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();

            _apuracao.Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.ForEach(a => a.Remove());

            _apuracao.Arquivos_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros.AddRange(
                _cargaNotasFiscaisDeServicoEmitidasPorTerceiros.ObterArquivoMestreNotasFiscaisServicoEmitidasPorTerceiros());

            Salvar();
        }

        /// <summary>
        /// Append-only fill for the 4.9.1 register. It expects CarregarMovimentos to have run
        /// already.
        /// </summary>
        public void PreencherArquivoCadastroDePessoasJuridicasEFisicas()
        {
            _apuracao.Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas.AddRange(_cargaDeDadosCadastroDePessoasJuridicasEFisicas.ObterCadastroDePessoasJuridicasEFisicas());
        }

        /// <summary>
        /// Standalone version for 4.9.1: it reloads, marks, appends to the same list and saves.
        /// </summary>
        public void PreencherArquivoCadastroDePessoasJuridicasEFisicasComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();
            _apuracao.Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas.ForEach(c => c.Remove());
            _apuracao.Arquivos_4_9_1_CadastroDePessoasJuridicasEFisicas.AddRange(_cargaDeDadosCadastroDePessoasJuridicasEFisicas.ObterCadastroDePessoasJuridicasEFisicas());
            Salvar();
        }

        /// <summary>
        /// Append-only fill for 4.11.1, the one 4.11 collection that
        /// PreencherArquivosComplementares does not cover.
        /// </summary>
        private void PreencherArquivosComplementaresRetencaoFontePrevidenciaSocial()
        {
            _apuracao.Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos.AddRange(
                _cargaMercadoriasServicosEntradaSaidaEmitidasPJ.ObterArquivo4_11_1ComplementarRegistroSaidaMercadoriasServicos().ToList());
        }

        /// <summary>
        /// Standalone version for 4.11.1. Like the 4.10.1 rebuild, it assigns a new list after
        /// marking instead of appending.
        /// </summary>
        public void PreencherArquivosComplementaresRetencaoFontePrevidenciaSocialComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();
            _apuracao.Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos.ForEach(a => a.Remove());
            _apuracao.Arquivos_4_11_1_ComplementaresRegistrosSaidasMercadoriasServicos = _cargaMercadoriasServicosEntradaSaidaEmitidasPJ
                .ObterArquivo4_11_1ComplementarRegistroSaidaMercadoriasServicos().ToList();
            Salvar();
        }

        /// <summary>
        /// Append-only fill for the 4.9.4 table, with no reload or save of its own.
        /// </summary>
        public void PreencherArquivoTabelaNaturezaOperacao()
        {
            _apuracao.Arquivos_4_9_4_TabelaNaturezaOperacao.AddRange(_cargaTabelaNaturezaOperacao.ObterTabelasNaturezaOperacao());
        }

        /// <summary>
        /// Standalone version for 4.9.4: it reloads, marks, appends and saves.
        /// </summary>
        public void PreencherArquivoTabelaNaturezaOperacaoComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();
            _apuracao.Arquivos_4_9_4_TabelaNaturezaOperacao.ForEach(c => c.Remove());
            _apuracao.Arquivos_4_9_4_TabelaNaturezaOperacao.AddRange(_cargaTabelaNaturezaOperacao.ObterTabelasNaturezaOperacao());
            Salvar();
        }

        /// <summary>
        /// Append-only fill for the 4.9.5 table, with no reload or save of its own.
        /// </summary>
        public void PreencherArquivoMercadoriasServicos()
        {
            _apuracao.Arquivos_4_9_5_TabelaMercadoriasServicos.AddRange(_cargaTabelaMercadoriasServicos
                .ObterTabelasMercadoriasServicos());
        }

        /// <summary>
        /// Standalone version for 4.9.5, following the same reload, mark, append and save order.
        /// </summary>
        public void PreencherArquivoMercadoriasServicosComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();
            _apuracao.Arquivos_4_9_5_TabelaMercadoriasServicos.ForEach(c => c.Remove());
            _apuracao.Arquivos_4_9_5_TabelaMercadoriasServicos.AddRange(_cargaTabelaMercadoriasServicos.ObterTabelasMercadoriasServicos());
            Salvar();
        }

        /// <summary>
        /// Standalone version for 4.11.2, filled from the loader for service invoices issued by the
        /// company.
        /// </summary>
        public void PreencherArquivosComplementaresRegistrosSaidasServicosNaoSujeitosIcmsComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();
            _apuracao
                .Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms
                .ForEach(a => a.Remove());

            _apuracao
                .Arquivos_4_11_2_ComplementaresRegistrosSaidasServicosNaoSujeitosIcms
                .AddRange(_cargaNotasFiscaisDeServicoEmitidasPJ
                    .ObterArquivos_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms().ToList());
            Salvar();
        }

        /// <summary>
        /// Standalone version for 4.11.3, filled from the own-issued goods loader.
        /// </summary>
        public void PreencherArquivosComplementaresRegistrosEntradasMercServEmitidasPropriaPJComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();
            _apuracao
                .Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ
                .ForEach(a => a.Remove());

            _apuracao.Arquivos_4_11_3_ComplementaresRegistrosEntradasMercServEmitidasPropriaPJ.AddRange(
                _cargaMercadoriasServicosEntradaSaidaEmitidasPJ.ObterArquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ().ToList());
            Salvar();
        }

        /// <summary>
        /// Standalone version for 4.11.5, filled from the loader for service invoices issued by
        /// third parties.
        /// </summary>
        public void PreencherArquivo_4_11_5_ComCarga()
        {
            _cargaDeDados.CarregarMovimentos();
            
            _apuracao.Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms.ForEach(c => c.Remove());
            _apuracao
                .Arquivos_4_11_5_ComplementaresRegistrosEntradasServNaoSujeitosIcms
                .AddRange(_cargaNotasFiscaisDeServicoEmitidasPorTerceiros.ObterArquivos_4_11_5_ComplementarEntradaServNaoSujeitoIcms().ToList());
            Salvar();
        }

        /// <summary>
        /// Standalone version for 4.11.4, filled from the third-party goods entry loader.
        /// </summary>
        public void PreencherArquivosComplementaresRegistrosEntradasMercServEmitidasTerceirosComCargaMovimento()
        {
            _cargaDeDados.CarregarMovimentos();
            _apuracao.Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros.ForEach(c => c.Remove());
            _apuracao.Arquivos_4_11_4_ComplementaresRegistrosEntradasMercServEmitidasTerceiros.AddRange(
                _cargaMercadoriasServicosEntradaTerceiros.ObterArquivos_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros().ToList());
            Salvar();
        }

        /// <summary>
        /// Saves _apuracao as a whole. Every standalone fill ends here, and CarregarRegistros calls
        /// it once after all its fills.
        /// </summary>
        public void Salvar()
        {
            DBGaldeZa.Save(_apuracao);
        }

        /// <summary>
        /// Exports the apuracao given as an argument, not _apuracao, into 22 files under
        /// caminhoArquivo.
        /// </summary>
        public void GerarTodosArquivosIN86(string caminhoArquivo, IN86Apuracao apuracao)
        {
            // The entity is looked up from the apuracao's EntidadeId, and every file name below is
            // derived from it.
            var entidade = DBGaldeZa.GetByKey<Entidade>(apuracao.EntidadeId, "Entidade");
            // Lines are filled before DefinirArquivosIN86, so each writer is constructed around an
            // apuracao whose lines are already filled.
            apuracao.PreencherLinhas();
            // Creates new writers bound to this apuracao and overwrites those of any earlier
            // export. Every GerarArquivo call below depends on this.
            DefinirArquivosIN86(apuracao);

            // The order is fixed: 4.2.1, the 4.3 masters and items, the 4.9 tables, then the 4.10
            // and 4.11 complementary files. There is no exception handling, so a failure in one
            // call leaves all later files unwritten.
            GerarArquivo_4_2_1(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_3_1(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_3_2(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_3_3(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_3_4(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_3_5(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_3_6(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_3_8(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_3_9(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_9_1(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_9_4(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_9_5(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_10_1(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_10_2(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_10_4(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_10_5(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_10_6(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_11_1(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_11_2(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_11_3(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_11_4(caminhoArquivo, apuracao, entidade);
            GerarArquivo_4_11_5(caminhoArquivo, apuracao, entidade);
        }

        /// <summary>
        /// Each GerarArquivo method asks its writer for a file name, passing the entity, the
        /// IN86Constantes code, the period dates and the directory, then writes to that name.
        /// Called before DefinirArquivosIN86 has run, the writer field is still null.
        /// </summary>
        public void GerarArquivo_4_2_1(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoFornecedoresEClientes.ObterNomeArquivo(entidade, IN86Constantes.ARQUIVO_4_2_1,
                apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoFornecedoresEClientes.Escrever(nomeArquivo);
        }

        /// <summary>
        /// Same two steps with the 4.3.1 masters writer and the ARQUIVO_4_3_1 code.
        /// </summary>
        public void GerarArquivo_4_3_1(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoMestreMercadoriasServicos.ObterNomeArquivo(entidade, IN86Constantes.ARQUIVO_4_3_1,
                apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoMestreMercadoriasServicos.Escrever(nomeArquivo);
        }

        /// <summary>
        /// The 4.3.2 file is written even though this class never fills a 4.3.2 collection.
        /// </summary>
        public void GerarArquivo_4_3_2(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoItensMercadoriasServicos.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_3_2, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoItensMercadoriasServicos.Escrever(nomeArquivo);
        }

        /// <summary>
        /// Same two steps for the 4.3.3 third-party entry masters.
        /// </summary>
        public void GerarArquivo_4_3_3(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoMestreMercadoriasServicosEntradasTerceiros.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_3_3, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoMestreMercadoriasServicosEntradasTerceiros.Escrever(nomeArquivo);
        }

        /// <summary>
        /// The 4.3.4 item records written here are the ones RemoverRegistrosAnteriores marks
        /// through their 4.3.3 masters.
        /// </summary>
        public void GerarArquivo_4_3_4(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoItensMercadoriasServicosEntradasTerceiros.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_3_4, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoItensMercadoriasServicosEntradasTerceiros.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_3_5(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoMestreNotasFiscaisServicoEmitidasPJ.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_3_5, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoMestreNotasFiscaisServicoEmitidasPJ.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_3_6(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoItensNotasFiscaisServicoEmitidasPJ.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_3_6, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoItensNotasFiscaisServicoEmitidasPJ.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_3_8(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoMestreNotasFiscaisServicoEmitidasPorTerceiros.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_3_8, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoMestreNotasFiscaisServicoEmitidasPorTerceiros.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_3_9(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoItensNotasFiscaisServicoEmitidasPorTerceiros.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_3_9, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoItensNotasFiscaisServicoEmitidasPorTerceiros.Escrever(nomeArquivo);
        }

        /// <summary>
        /// Same two steps for the 4.9.1 register; the 4.9.4 and 4.9.5 tables follow.
        /// </summary>
        public void GerarArquivo_4_9_1(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoCadastroDePessoasJuridicasEFisicas.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_9_1, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoCadastroDePessoasJuridicasEFisicas.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_9_4(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivo_4_9_4_TabelaNaturezaOperacao.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_9_4, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivo_4_9_4_TabelaNaturezaOperacao.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_9_5(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivo_4_9_5_TabelaMercadoriasServicos.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_9_5, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivo_4_9_5_TabelaMercadoriasServicos.Escrever(nomeArquivo);
        }

        /// <summary>
        /// The complementary 4.10 files start here, each paired with its own IN86Constantes code.
        /// </summary>
        public void GerarArquivo_4_10_1(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoComplementarRegistroSaida.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_10_1, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoComplementarRegistroSaida.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_10_2(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoComplementarRegistroSaidaNaoSujeitoICMS.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_10_2, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoComplementarRegistroSaidaNaoSujeitoICMS.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_10_4(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivoComplementarRegistroEntradaEmitidasPropriaPJ.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_10_4, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivoComplementarRegistroEntradaEmitidasPropriaPJ.Escrever(nomeArquivo);
        }

        /// <summary>
        /// Uses the field without the _arquivo prefix, together with the ARQUIVO_4_10_5 code.
        /// </summary>
        public void GerarArquivo_4_10_5(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _4_10_5_ComplementarEntradaMercServEmitidasTerceiros.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_10_5, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _4_10_5_ComplementarEntradaMercServEmitidasTerceiros.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_10_6(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_10_6, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms.Escrever(nomeArquivo);
        }

        /// <summary>
        /// The five 4.11 writers follow the same pattern; only the field and the constant differ.
        /// </summary>
        public void GerarArquivo_4_11_1(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_11_1, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_11_2(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo =
                _arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms.ObterNomeArquivo(entidade,
                    IN86Constantes.ARQUIVO_4_11_2, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_11_3(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo =
                _arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ.ObterNomeArquivo(entidade,
                    IN86Constantes.ARQUIVO_4_11_3, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ.Escrever(nomeArquivo);
        }

        public void GerarArquivo_4_11_4(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo =
                _arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros.ObterNomeArquivo(entidade,
                    IN86Constantes.ARQUIVO_4_11_4, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros.Escrever(nomeArquivo);
        }

        /// <summary>
        /// The field _arquivo_4_11_5_ComplementarEntradaServ holds an instance of
        /// RArquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms.
        /// </summary>
        public void GerarArquivo_4_11_5(string caminhoArquivo, IN86Apuracao apuracao, Entidade entidade)
        {
            var nomeArquivo = _arquivo_4_11_5_ComplementarEntradaServ.ObterNomeArquivo(entidade,
                IN86Constantes.ARQUIVO_4_11_5, apuracao.DataInicial, apuracao.DataFinal, caminhoArquivo);
            _arquivo_4_11_5_ComplementarEntradaServ.Escrever(nomeArquivo);
        }

        /// <summary>
        /// Creates one writer per output file, 22 in all, each given the same apuracao.
        /// GerarTodosArquivosIN86 calls it just before writing, so the writers always match the
        /// apuracao being exported.
        /// </summary>
        private void DefinirArquivosIN86(IN86Apuracao apuracao)
        {
            _arquivoFornecedoresEClientes = new RArquivo_4_2_1_FornecedoresEClientes(apuracao);
            _arquivoMestreMercadoriasServicos = new RArquivo_4_3_1_MestreMercadoriasServicosPJ(apuracao);
            _arquivoItensMercadoriasServicos = new RArquivo_4_3_2_ItensMercadoriasServicosPJ(apuracao);
            _arquivoMestreMercadoriasServicosEntradasTerceiros =
                new RArquivo_4_3_3_MestreMercadoriasServicosEntradasTerceiros(apuracao);
            _arquivoItensMercadoriasServicosEntradasTerceiros =
                new RArquivo_4_3_4_ItensMercadoriasServicosEntradasTerceiros(apuracao);
            _arquivoMestreNotasFiscaisServicoEmitidasPJ = new RArquivo_4_3_5_MestreNotasFiscaisServicoEmitidasPJ(apuracao);
            _arquivoItensNotasFiscaisServicoEmitidasPJ = new RArquivo_4_3_6_ItensNotasFiscaisServicoEmitidasPJ(apuracao);
            _arquivoMestreNotasFiscaisServicoEmitidasPorTerceiros =
                new RArquivo_4_3_8_MestreNotasFiscaisServicoEmitidasPorTerceiros(apuracao);
            _arquivoItensNotasFiscaisServicoEmitidasPorTerceiros =
                new RArquivo_4_3_9_ItensNotasFiscaisServicoEmitidasPorTerceiros(apuracao);
            _arquivoCadastroDePessoasJuridicasEFisicas = new RArquivo_4_9_1_CadastroDePessoasJuridicasEFisicas(apuracao);
            _arquivo_4_9_4_TabelaNaturezaOperacao = new RArquivo_4_9_4_TabelaNaturezaOperacao(apuracao);
            _arquivo_4_9_5_TabelaMercadoriasServicos = new RArquivo_4_9_5_TabelaMercadoriasServicos(apuracao);
            _arquivoComplementarRegistroSaida =
                new RArquivo_4_10_1_ComplementarRegistroSaidaMercadoriasServicos(apuracao);
            _arquivoComplementarRegistroSaidaNaoSujeitoICMS =
                new RArquivo_4_10_2_ComplementarRegistroSaidaMercServNaoSujeitoIcms(apuracao);
            _arquivoComplementarRegistroEntradaEmitidasPropriaPJ =
                new RArquivo_4_10_4_ComplementarRegistroEntradaMercServEmitidasPropriaPJ(apuracao);
            _4_10_5_ComplementarEntradaMercServEmitidasTerceiros =
                new RArquivo_4_10_5_ComplementarEntradaMercServEmitidasTerceiros(apuracao);
            _4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms =
                new RArquivo_4_10_6_ComplementarRegistroEntradaServNaoSujeitoIcms(apuracao);
            // Written with full namespace paths because the 4.11 namespace is not imported.
            _arquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos =
                new IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_1_ComplementarRegistroSaidaMercadoriasServicos(apuracao);
            _arquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms =
                new IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_2_ComplementarRegistroSaidaServicosNaoSujeitosIcms(apuracao);
            _arquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ =
                new IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_3_ComplementarRegistroEntradaMercServEmitidasPropriaPJ(apuracao);
            _arquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros =
                new IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_4_ComplementarRegistroEntradaMercServEmitidasTerceiros(apuracao);
            _arquivo_4_11_5_ComplementarEntradaServ =
                new IN86.Arquivo.Individual.Registros.Registros_4_11_ArquivosComplementaresRetencaoFontePrevidenciaSocial.RArquivo_4_11_5_ComplementarRegistroEntradaServicosNaoSujeitosIcms(apuracao);
        }
    }
}
