using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DCTF.Repositorio;
using GaldeZa.DI.DCTF.Settings;
using GaldeZa.DI.DCTF.Settings.enums;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Compressao;
using GaldeZa.DI.Sped.ICMS.Layout;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.TabelasTemporarias;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DCTF.Layout
{
    /// <summary>
    ///     Implementação do mecanismo de gravação em memória
    /// </summary>
    public class DctfStore : IDctfStore
    {
        #region Construtores

        /// <summary>
        /// Each repository left null gets its default implementation, so callers can substitute any
        /// subset of them.
        /// </summary>
        public DctfStore(IEstabelecimentoRepository estabelecimentoRepositorio = null,
                         IMunicipioRepository municipioRepository = null,
                         IMovDctfRepository dctfRepository = null,
                         IMovDctfRepositoryTrim dctfRepositoryTrim = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
            _municipioRepository = municipioRepository ?? new MunicipioRepository();
            _movDctfRepository = dctfRepository ?? new MovimentoDctfRepository();
            _movDctfRepositoryTrim = dctfRepositoryTrim ?? new ObterMovimentoDctfTrim();
        }

        #endregion

        #region Propriedades

        public int EntidadeId { get; set; }

        public int DctfId { get; set; }

        public DateTime DataInicio { get; set; }

        public DateTime DataFinal { get; set; }

        public Estabelecimento Estabelecimento { get; set; }

        public DeclaracaoDebitoCreditoSetting DeclaracaoDebitoCreditoSetting { get; set; }

        public SituacaoDctfEnum SituacaoDctfEnum { get; set; }

        public QualificacaoPessoaJuridicaDctfEnum
            QualificacaoPessoaJuridicaDctfEnum
        {
            get;
            set;
        }

        public FormaTributacaoLucroDctfEnum
            FormaTributacaoLucroDctfEnum
        {
            get;
            set;
        }

        public QualificacaoPessoaJuridicaMITEnum
            QualificacaoPessoaJuridicaMITEnum
        {
            get;
            set;
        }

        public FormaTributacaoMITEnum
            FormaTributacaoLucroMITEnum
        {
            get;
            set;
        }

        public SituacaoPessoaJuridicaDctfEnum SituacaoPessoaJuridicaDctfEnum { get; set; }

        public AnoCalendario2014DctfEnum AnoCalendario2014DctfEnum { get; set; }

        public CriterioReconhecimentoDctfEnum CriterioReconhecimentoDctfEnum { get; set; }

        public RegimeApuracaoDctfEnum RegimeApuracaoDctfEnum { get; set; }

        public PeriodoSemMovimentacaoEnum PeriodoSemMovimentacaoEnum { get; set; }

        public Contabilista Contabilistas { get; set; }

        public Responsavel Responsavel { get; set; }

        public List<Municipio> Municipios { get; set; }

        /// <summary>
        ///     Lista de obrigações por período para gerar a DCTF.
        /// </summary>
        public List<MovDctfRegistro> MovimentoRegistroDctfs { get; set; }

        /// <summary>
        ///     Lista de obrigações por período para gerar a DCTF.
        /// </summary>
        public List<MovDctfRegistroTrim> MovimentoRegistroDctfsTrim { get; set; }

        /// <summary>
        ///     Lista de valores que serão utilizados para gerar a DCTF.
        /// </summary>
        public List<MovimentoDctf> MovimentoDctfs { get; set; }


        /// <summary>
        ///     Lista de valores que serão utilizados para gerar a DCTF quotas.
        /// </summary>
        public List<MovimentoDctfTrim> MovimentoDctfsTrim { get; set; }

        #region Propriedade MIT - DCTF

        public bool OptanteSimplesNacional { get; set; }

        public bool SuspencaoMes { get; set; }

        public bool DebitoScp { get; set; }

        public bool OptantePeloCprb { get; set; }

        public bool Retificadora { get; set; }

        public string NumeroRecibo { get; set; }

        public List<ListaSuspensoes> ListasSuspensoes { get; set; }

        //IdSuspensão X ListaSuspensoes
        public List<ListaDebitosSuspensos> ListasDebitosSuspensos { get; set; }

        //Id - DctfRecord
        public List<EventosEspeciais> ListaEventosEspeciais { get; set; }

        #endregion

        #endregion

        #region Propriedades privadas

        /// <summary>
        ///     Repositorio de estabelecimetno
        /// </summary>
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;

        /// <summary>
        ///     Repositorio de municipios
        /// </summary>
        private readonly IMunicipioRepository _municipioRepository;

        /// <summary>
        ///     Repositorio utilizado para obter os movimentos para DCTF
        /// </summary>
        private readonly IMovDctfRepository _movDctfRepository;

        /// <summary>
        ///     Repositorio utilizado para obter os movimentos para DCTF Trim
        /// </summary>
        private readonly IMovDctfRepositoryTrim _movDctfRepositoryTrim;

        #endregion

        #region Métodos

        /// <summary>
        ///     Obtem o descricao do municipio para DCTF pelo Ibge
        /// </summary>
        /// <param name="codigoIbge">Codigo IBGE</param>
        /// <returns></returns>
        public string GetMunicipio(string codigoIbge)
        {
            // An unknown IBGE code yields the Municipio_ of an empty Municipio instead of
            // throwing. Municipios must already be loaded by LoadMunicipios.
            return (Municipios.FirstOrDefault(c => c.CodigoIBGE == codigoIbge) ?? new Municipio()).Municipio_;
        }

        /// <summary>
        ///     Irá realizar a carga dos movimentos para gerar a DCTF como também os dados da Empresa, Contador e Seu Responsavel.
        /// </summary>
        public void LoadMovimento()
        {
            // Order matters here. LoadContadores reads Estabelecimento.Codigo, so the
            // establishment loads first. LoadMIT walks MovimentoRegistroDctfs, so the movements
            // load before it. EntidadeId and DctfId must be set before this call.
            LoadEstabelecimentos();

            LoadDctf();
            LoadMovimentos();
            LoadMovimentosTrim();
            LoadContadores();
            LoadMunicipios();
            LoadMIT();
        }

        /// <summary>
        /// Obtém os dados referente a DCTF principal
        /// </summary>
        private void LoadDctf()
        {
            // Reads the declaration setting keyed by DctfId.
            DeclaracaoDebitoCreditoSetting = DBGaldeZa.GetByKey<DeclaracaoDebitoCreditoSetting>(DctfId, "Período da DCTF");
        }

        private void LoadMovimentos()
        {
            MovimentoRegistroDctfs = new List<MovDctfRegistro>();
            MovimentoDctfs = new List<MovimentoDctf>();
            GetDctf(DctfId);
        }

        private void LoadMovimentosTrim()
        {
            MovimentoRegistroDctfsTrim = new List<MovDctfRegistroTrim>();
            MovimentoDctfsTrim = new List<MovimentoDctfTrim>();
            GetDctfTrim(DctfId);
        }

        public List<MovDctfRegistro> GetDctf(int dctfid)
        {
            // The list is replaced on every call, so repeated calls do not accumulate debits. The
            // query result is returned as it came back.
            MovimentoRegistroDctfs = new List<MovDctfRegistro>();

            var movimentoRegistros = DBGaldeZa.GetAll<MovDctfRegistro>(new KeyValuePair<string, object>(MovDctfRegistro.FieldsName.DctfId, dctfid));

            if (!movimentoRegistros.IsEmpty())
            {
                MovimentoRegistroDctfs.AddRange(movimentoRegistros);
            }

            return movimentoRegistros;
        }

        //get quotas consulta dctf
        public List<MovDctfRegistroTrim> GetDctfTrim(int dctfid)
        {
            // The list is replaced on every call, so repeated calls do not accumulate quarterly
            // debits.
            MovimentoRegistroDctfsTrim = new List<MovDctfRegistroTrim>();

            var movimentoRegistros = DBGaldeZa.GetAll<MovDctfRegistroTrim>(new KeyValuePair<string, object>(MovDctfRegistroTrim.FieldsName.DctfId, dctfid));

            if (!movimentoRegistros.IsEmpty())
            {
                MovimentoRegistroDctfsTrim.AddRange(movimentoRegistros);
            }

            return movimentoRegistros;
        }

        private void LoadMunicipios()
        {
            Municipios = _municipioRepository.GetAll(EntidadeId);
        }

        /// <summary>
        /// Identifica se os débitos possuíam eventos especiais e
        /// reconhece as suspensões
        /// </summary>
        private void LoadMIT()
        {
            // Special events are matched by DctfId against IdDebitoSetting.
            ListaEventosEspeciais = DBGaldeZa.GetAll<EventosEspeciais>(new KeyValuePair<string, object>(EventosEspeciais.FieldsName.IdDebitoSetting, DctfId));
            // Issues one query per debit and then one per suspension, so the query count grows
            // with both.
            ListasSuspensoes = MovimentoRegistroDctfs.SelectMany(debito => DBGaldeZa.GetAll<ListaSuspensoes>(new KeyValuePair<string, object>(ListaSuspensoes.FieldsName.DebitoId, debito.Id))).ToList();

            ListasDebitosSuspensos =
                ListasSuspensoes.SelectMany(suspensao => DBGaldeZa.GetAll<ListaDebitosSuspensos>
                    (new KeyValuePair<string, object>(ListaDebitosSuspensos.FieldsName.IdSuspensao, suspensao.Id))).ToList();
        }

        private void LoadContadores()
        {
            var contadores = _estabelecimentoRepositorio.GetContadoresByEstabelecimento(Estabelecimento.Codigo).ToList();
            var responsaveis = _estabelecimentoRepositorio.GetResponsaveisReceitaByEstabeleciomento(Estabelecimento.Codigo).ToList();

            // An establishment with no accountant stops the load with an exception. When no
            // responsible person is found, an empty Responsavel is used instead.
            if (!contadores.Any())
            {
                throw new Exception("Não encontrado contadores configurados na(s) entidades(s)");
            }

            Contabilistas = contadores.FirstOrDefault() ?? new Contabilista();
            Responsavel = responsaveis.FirstOrDefault() ?? new Responsavel();
        }

        private void LoadEstabelecimentos()
        {
            if (Estabelecimento == null)
            {
                Estabelecimento = new Estabelecimento();
            }

            // Estabelecimento is always replaced by the repository result for EntidadeId.
            Estabelecimento = _estabelecimentoRepositorio.GetByKey(EntidadeId);
        }

        /// <summary>
        ///     Importa os movimentos para Declaração de Débitos e Créditos Federais -DCTF (Versão 3.18)
        /// </summary>
        /// <param name="estabelecimento">Estabelecimento como filtro de pesquisa</param>
        /// <param name="tipoData">Tipo de data para validar o período selecionado.</param>
        /// <param name="dataInicial">Data inicial para obter os dados para DCTF.</param>
        /// <param name="dataFinal">Data Final para obter os dados para DCTF</param>
        /// <returns></returns>
        public List<MovimentoDctf> ImportDctf(int estabelecimento, TipoDataReceitaCaixaEnum tipoData, DateTime dataInicial, DateTime dataFinal)
        {
            // MovimentoDctfs is reset before importing, so only the rows of the last import
            // remain. The repository result is returned unchanged.
            MovimentoDctfs = new List<MovimentoDctf>();

            var movimentoDctf = _movDctfRepository.GetAll(estabelecimento, tipoData, dataInicial, dataFinal, 2);

            if (!movimentoDctf.IsEmpty())
            {
                MovimentoDctfs.AddRange(movimentoDctf);
            }

            return movimentoDctf;
        }

        #endregion
    }
}
