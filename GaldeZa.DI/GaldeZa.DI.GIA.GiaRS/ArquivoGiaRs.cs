/*
 * Defines three pieces used to build a GIA-RS output for one entity and period: a persisted
 * settings row, a parameter object that loads every dataset the output needs, and the contributor
 * header record that writes its own fields and then hands control to the movement records. A
 * caller sets EntidadeId, DataInicial and DataFinal on ParametroGiaRS and calls LoadMovimento.
 * That call fills Entidade, Contabilista and the movement, establishment, item, adjustment and
 * attachment lists in a fixed order, because later loaders read what earlier ones stored.
 * RegistroContribuinte reads those values from the IParametroGiaRS it was given when Append runs.
 * It also draws its sequence number from the parameter object's GetSequencial counter, so every
 * record that writes with the same parameter object shares that numbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaProt.Registros;
using Obberel.DI;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaRS.CamadaydoBloco.Registros;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaRS.TabelasExternasGiaRs;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaRS
{
    /// <summary>
    /// Maps one row of the table named by Definition.TableName; every public property reads and
    /// writes through its TableAdapterField, so values live in the base adapter's fields, not in
    /// separate backing members.
    /// </summary>
    public class GiaRsSetting : TableAdapter
    {
        /// <summary>
        /// Only the Id field passes a size, a scale and the two extra flags; every other field uses
        /// the shorter constructor and its defaults.
        /// </summary>
        readonly TableAdapterField m_Id = new TableAdapterField(FieldsName.Id, FieldsDescription.Id, System.Data.DbType.Int32, 11, 0, true, true);
        readonly TableAdapterField m_EntidadeId = new TableAdapterField(FieldsName.EntidadeId, FieldsDescription.EntidadeId, System.Data.DbType.Int32);
        readonly TableAdapterField m_DataInicial = new TableAdapterField(FieldsName.DataInicial, FieldsDescription.DataInicial, System.Data.DbType.DateTime);
        readonly TableAdapterField m_DataFinal = new TableAdapterField(FieldsName.DataFinal, FieldsDescription.DataFinal, System.Data.DbType.DateTime);
        readonly TableAdapterField m_DataReferencia = new TableAdapterField(FieldsName.DataReferencia, FieldsDescription.DataReferencia, System.Data.DbType.DateTime);
        readonly TableAdapterField m_TipoGiaId = new TableAdapterField(FieldsName.TipoGiaId, FieldsDescription.TipoGiaId, System.Data.DbType.Int32);
        readonly TableAdapterField m_Faturamento = new TableAdapterField(FieldsName.Faturamento, FieldsDescription.Faturamento, System.Data.DbType.Decimal);
        readonly TableAdapterField m_NumeroFuncionarios = new TableAdapterField(FieldsName.NumeroFuncionarios, FieldsDescription.NumeroFuncionarios, System.Data.DbType.Int32);
        readonly TableAdapterField m_ValorFolhaPagamento = new TableAdapterField(FieldsName.ValorFolhaPagamento, FieldsDescription.ValorFolhaPagamento, System.Data.DbType.Decimal);
        readonly TableAdapterField m_InicioAtividades = new TableAdapterField(FieldsName.InicioAtividades, FieldsDescription.InicioAtividades, System.Data.DbType.Boolean);
        readonly TableAdapterField m_TerminoAtividades = new TableAdapterField(FieldsName.TerminoAtividades, FieldsDescription.TerminoAtividades, System.Data.DbType.Boolean);
        readonly TableAdapterField m_RealizouOperSubsTrib = new TableAdapterField(FieldsName.RealizouOperSubsTrib, FieldsDescription.RealizouOperSubsTrib, System.Data.DbType.Boolean);

        public struct Definition
        {
            public static readonly string TableName = "GiaRsSetting";
        }

        public GiaRsSetting() : base(Definition.TableName, false)
        { }

        /// <summary>
        /// this() runs first, so the table name is set before CopyBy copies the source instance's
        /// field values into the new one.
        /// </summary>
        public GiaRsSetting(GiaRsSetting giaRsSetting) : this()
        {
            CopyBy(giaRsSetting);
        }

        public struct FieldsName
        {
            public static readonly string Id = "Id";
            public static readonly string EntidadeId = "EntidadeId";
            public static readonly string DataInicial = "DataInicial";
            public static readonly string DataFinal = "DataFinal";
            public static readonly string DataReferencia = "DataReferencia";
            public static readonly string TipoGiaId = "TipoGiaId";
            public static readonly string Faturamento = "Faturamento";
            public static readonly string NumeroFuncionarios = "NumeroFuncionarios";
            public static readonly string ValorFolhaPagamento = "ValorFolhaPagamento";
            public static readonly string InicioAtividades = "InicioAtividades";
            public static readonly string TerminoAtividades = "TerminoAtividades";
            public static readonly string RealizouOperSubsTrib = "RealizouOperSubsTrib";
        }

        public struct FieldsDescription
        {
            public static readonly string Id = "Nº";
            public static readonly string EntidadeId = "Nome da Entidade";
            public static readonly string DataInicial = "Data de Inicio";
            public static readonly string DataFinal = "Data de Termino";
            public static readonly string DataReferencia = "Data Referência";
            public static readonly string Retificacao = "Retificadora";
            public static readonly string TipoGiaId = "Tipo Gia";
            public static readonly string Faturamento = "Faturamento";
            public static readonly string NumeroFuncionarios = "NumeroFuncionarios";
            public static readonly string ValorFolhaPagamento = "ValorFolhaPagamento";
            public static readonly string InicioAtividades = "Início das Atividades";
            public static readonly string TerminoAtividades = "Termino das Atividades";
            public static readonly string RealizouOperSubsTrib = "RealizouOperSubsTrib";
        }

        public int Id
        {
            get { return m_Id.GetInt32(); }
            set { m_Id.Value = value; }
        }

        public int EntidadeId
        {
            get { return m_EntidadeId.GetInt32(); }
            set { m_EntidadeId.Value = value; }
        }

        public DateTime DataInicial
        {
            get { return m_DataInicial.GetDateTime(); }
            set { m_DataInicial.Value = value; }
        }

        public DateTime DataFinal
        {
            get { return m_DataFinal.GetDateTime(); }
            set { m_DataFinal.Value = value; }
        }

        public DateTime DataReferencia
        {
            get { return m_DataReferencia.GetDateTime(); }
            set { m_DataReferencia.Value = value; }
        }

        public int TipoGiaId
        {
            get { return m_TipoGiaId.GetInt32(); }
            set { m_TipoGiaId.Value = value; }
        }

        /// <summary>
        /// An enum view over the same column as TipoGiaId: the getter casts the stored int, and the
        /// setter converts with To&lt;int&gt;() and stores through TipoGiaId, so changing either
        /// property changes both.
        /// </summary>
        public TipoGiaRsEnum TipoGiaEnumRs
        {
            get { return (TipoGiaRsEnum)TipoGiaId; }
            set { TipoGiaId = value.To<int>(); }
        }

        public decimal Faturamento
        {
            get { return m_Faturamento.GetDecimal(); }
            set { m_Faturamento.Value = value; }
        }

        public int NumeroFuncionarios
        {
            get { return m_NumeroFuncionarios.GetInt32(); }
            set { m_NumeroFuncionarios.Value = value; }
        }

        public decimal ValorFolhaPagamento
        {
            get { return m_ValorFolhaPagamento.GetDecimal(); }
            set { m_ValorFolhaPagamento.Value = value; }
        }

        public bool InicioAtividades
        {
            get { return m_InicioAtividades.GetBoolean(); }
            set { m_InicioAtividades.Value = value; }
        }

        public bool TerminoAtividades
        {
            get { return m_TerminoAtividades.GetBoolean(); }
            set { m_TerminoAtividades.Value = value; }
        }

        public bool RealizouOperSubsTrib
        {
            get { return m_RealizouOperSubsTrib.GetBoolean(); }
            set { m_RealizouOperSubsTrib.Value = value; }
        }
    }
    /// <summary>
    /// Collects the inputs and loaded datasets for one output run; the lists are filled by the
    /// private loaders and then read by the records through IParametroGiaRS.
    /// </summary>
    public class ParametroGiaRS : IParametroGiaRS
    {
        private readonly IMovimentoRepository _movimentoRepository;
        private readonly IEstabelecimentoRepository _estabelecimentoRepository;
        private readonly ItemRepository _itemRepository;
        private readonly IApuracaoResumoRepository _apuracaoResumoRepository;
        /// <summary>
        /// Starts at 1 and belongs to this instance; GetSequencial returns the current value and
        /// then increments it.
        /// </summary>
        private int _sequencial = 1;

        /// <summary>
        /// Every repository argument is optional; a null argument falls back to the default
        /// concrete repository, so callers can pass their own implementations or none at all.
        /// </summary>
        public ParametroGiaRS(
            IMovimentoRepository movimentoRepository = null,
            IEstabelecimentoRepository estabelecimentoRepository = null,
            GaldeZa.DI.PisCofins.IItemRepository itemRepository = null,
            IApuracaoResumoRepository apuracaoResumoRepository = null)
        {

            this._estabelecimentoRepository = estabelecimentoRepository ?? new EstabelecimentoRepositorio();
            _movimentoRepository = movimentoRepository ?? new MovimentoRepositorio();
            // The parameter is typed as the PisCofins IItemRepository but is stored as the
            // concrete ItemRepository, so a passed implementation must be an ItemRepository or
            // this cast throws InvalidCastException.
            _itemRepository = (ItemRepository) (itemRepository ?? new ItemRepository())
  ;
            _apuracaoResumoRepository = apuracaoResumoRepository ?? new ApuracaoResumoRepository();
        }

        /// <summary>
        /// Requires EntidadeId, DataInicial and DataFinal to be set first. Entidade is loaded
        /// before LoadContabilista because its error message reads Entidade. Movements and
        /// establishments must be loaded before LoadItems, which filters items against movements,
        /// and before LoadTabelaAnexoGia, which iterates the establishments.
        /// </summary>
        public void LoadMovimento()
        {
            LoadEntities();
            ValidaDatasMagneticos.ValidaDatas(EntidadeId, DataInicial, DataFinal, false);
            LoadContabilista();

            LoadMovimentos();
            LoadApuracaoResumo();
            LoadEstabelecimentos();
            LoadItems();
            LoadTabelaAnexoGia();
        }

        private void LoadTabelaAnexoGia()
        {
            // The list is created only when null, so calling the loader again appends to what an
            // earlier call stored.
            if (AnexosGiaRses == null)
            {
                AnexosGiaRses = new List<AnexosGiaRs>();
            }
            foreach (var estabelecimento in Estabelecimentos)
            {
                // Runs one query per establishment and matches the attachment's EntidadeId column
                // against that establishment's Codigo, so the results cover the matrix and all of
                // its branches.
                var anexosGia = DBGaldeZa.GetAll<AnexosGiaRs>(new KeyValuePair<string, dynamic>(AnexosGiaRs.FieldsName.EntidadeId, estabelecimento.Codigo));
                if (!anexosGia.IsEmpty())
                {
                    AnexosGiaRses.AddRange(anexosGia);
                }
            }
        }

        /// <summary>
        /// Puts the matrix, looked up by EntidadeId, first in the list and then appends every
        /// branch returned by GetByMatriz; a missing matrix throws before any branch is read.
        /// </summary>
        private void LoadEstabelecimentos()
        {
            if (Estabelecimentos == null)
                Estabelecimentos = new List<Estabelecimento>();

            var matriz = _estabelecimentoRepository.GetByKey(this.EntidadeId);
            if (matriz == null)
                throw new Exception("Não foi encontrado nenhum establecimento");

            Estabelecimentos.Add(matriz);

            var filiais = _estabelecimentoRepository.GetByMatriz(this.EntidadeId);
            foreach (var estabelecimento in filiais)
            {
                Estabelecimentos.Add(estabelecimento);
            }
        }

        /// <summary>
        /// Gathers the items of every loaded establishment and then keeps only the items that some
        /// loaded movement refers to.
        /// </summary>
        private void LoadItems()
        {
            if (Items == null)
                Items = new List<GaldeZa.DI.Sped.Item>();

            foreach (var estabelecimento in Estabelecimentos)
            {
                var itensEstabelecimento = _itemRepository.GetAll(estabelecimento.Codigo);
                if (estabelecimento.EscrituracaoMatriz)
                {
                    // Items of an establishment whose books are kept by the matrix get the
                    // matrix's MatrizConsolidadora as their EstabelecimentoId; that reassigned ID
                    // is what the movement filter below compares.
                    itensEstabelecimento.ForEach(c => { c.EstabelecimentoId = estabelecimento.MatrizConsolidadora; });
                }
                if (itensEstabelecimento != null)
                    Items.AddRange(itensEstabelecimento);
            }

            // Removes every item that has no movement matching both keys. For example, item "X"
            // with EstabelecimentoId 5 stays only if some movement has Entidade 5 and Item "X".
            // The check scans all movements for each item.
            Items.RemoveAll(c => Movimentos.Any(m => m.Entidade == c.EstabelecimentoId && m.Item == c.Codigo) == false);

        }

        /// <summary>
        /// Loads the summary for tax type 1 over the period, the adjustment movements of that
        /// summary's PeriodoApuracao, then the UF entries and AjusteApuracao rows tied to each of
        /// those movements.
        /// </summary>
        public void LoadApuracaoResumo()
        {
            if (ResumoApuracaoIcms == null)
            {
                ResumoApuracaoIcms = new ApuracaoPeriodoResumo();
            }

            // The returned summary's PeriodoApuracao keys the adjustment query on the next line,
            // so a null result throws NullReferenceException there.
            ResumoApuracaoIcms = this.GetResumoApuracaoByTax(1);
            AjusteApuracaoIcms = DBGaldeZa.GetAll<ApuracaoAjustes.AjusteApuracaoMovimento>(new KeyValuePair<string, object>(ApuracaoAjustes.AjusteApuracaoMovimento.FieldsName.PeriodoApuracao, ResumoApuracaoIcms.PeriodoApuracao));
            if (AjusteApuracaoUfs == null)
            {
                AjusteApuracaoUfs = new List<ApuracaoAjustes.AjusteApuracaoUF>();
            }

            if (ApuracaoGiaRses == null)
            {
                ApuracaoGiaRses = new List<ApuracaoAjustes.ApuracaoGiaRs>();
            }

            // For each adjustment movement, the UF adjustments whose AjusteApuracaoID equals the
            // movement's AjusteApuracao are appended.
            foreach (var ajusteApuracaoMovimento in AjusteApuracaoIcms)
            {
                var ajustesetUfs =
                    DBGaldeZa.GetAll<ApuracaoAjustes.AjusteApuracaoUF>(new KeyValuePair<string, dynamic>(
                        ApuracaoAjustes.AjusteApuracaoUF.FieldsName.AjusteApuracaoID, ajusteApuracaoMovimento.AjusteApuracao));

                if (!ajustesetUfs.IsEmpty())
                {
                    AjusteApuracaoUfs.AddRange(ajustesetUfs);
                }

                // Reads the whole ApuracaoGiaRs table with no filter and reassigns it on each
                // pass; when there are no adjustment movements the list stays as initialized
                // above.
                ApuracaoGiaRses = DBGaldeZa.GetAll<ApuracaoAjustes.ApuracaoGiaRs>();
            }

            if (AjusteApuracaos == null)
            {
                AjusteApuracaos = new List<ApuracaoAjustes.AjusteApuracao>();
            }

            // Each pass builds a query with a single equality on ID and appends what
            // FillCollection returns; two movements pointing at the same adjustment add that
            // adjustment twice.
            foreach (var ajusteApuracao in AjusteApuracaoIcms)
            {
                var ajuste = DBGaldeZa.CreateObject<ApuracaoAjustes.AjusteApuracao>();
                var query = new TableQuery(ajuste, false);
                query.Where.Add(new QueryParam(ajuste.Collumns[ApuracaoAjustes.AjusteApuracao.FieldsName.ID],
                    ajusteApuracao.AjusteApuracao));
                AjusteApuracaos.AddRange(ajuste.FillCollection<ApuracaoAjustes.AjusteApuracao>(query, null));
            }

        }

        /// <summary>
        /// Looks up the matrix establishment by EntidadeId and asks the summary repository for the
        /// given tax type between DataInicial and DataFinal.
        /// </summary>
        private ApuracaoPeriodoResumo GetResumoApuracaoByTax(int tipoImposto)
        {
            var estabelecimentoRepository = new EstabelecimentoRepositorio();
            var matriz = estabelecimentoRepository.GetByKey(EntidadeId);

            return _apuracaoResumoRepository.GetResumoApuracaoByTax(matriz, tipoImposto, DataInicial, DataFinal);
        }

        /// <summary>
        /// LoadMovimento fills Entidade, Contabilista and the lists below; DataReferencia and the
        /// remaining scalar values are not touched by the loaders in this class.
        /// </summary>
        public int EntidadeId { get; set; }
        public Entidade Entidade { get; set; }
        public DateTime DataInicial { get; set; }

        public DateTime DataFinal { get; set; }

        public DateTime DataReferencia { get; set; }

        public Contabilista Contabilista { get; set; }

        public TipoGiaRsEnum TipoGiaId { get; set; }

        public List<Movimento> Movimentos { get; set; }
        public List<Item> Items { get; set; }
        public List<AnexosGiaRs> AnexosGiaRses { get; set; }

        public List<Estabelecimento> Estabelecimentos { get; set; }

        public ApuracaoPeriodoResumo ResumoApuracaoIcms { get; set; }

        public List<ApuracaoAjustes.AjusteApuracaoMovimento> AjusteApuracaoIcms { get; set; }

        public List<ApuracaoAjustes.AjusteApuracaoUF> AjusteApuracaoUfs { get; set; }

        public List<ApuracaoAjustes.AjusteApuracao> AjusteApuracaos { get; set; }

        public List<ApuracaoAjustes.ApuracaoGiaRs> ApuracaoGiaRses { get; set; }

        public int QuantidadeFuncionarios { get; set; }

        public decimal ValorFolhaPagamento { get; set; }

        public string InicioAtividade { get; set; }

        public string TerminoAtividade { get; set; }

        public string RealizouOperSubsTrib { get; set; }

        public decimal Faturamento { get; set; }

        /// <summary>
        /// Post-increment: the first call returns 1, the second returns 2, and so on for the
        /// lifetime of this instance.
        /// </summary>
        public int GetSequencial()
        {
            return _sequencial++;
        }

        /// <summary>
        /// Takes the first accountant linked to the entity and throws, naming the entity's ID and
        /// NomeFantasia, when there is none; this needs Entidade to be loaded first.
        /// </summary>
        private void LoadContabilista()
        {
            var contabilista =
                _estabelecimentoRepository.GetContadoresByEstabelecimento(new[] { EntidadeId })
                    .FirstOrDefault();
            if (contabilista == null)
            {
                throw new Exception($"Não há nenhum responsável cadastrado na Entidade : {Entidade.ID}-{Entidade.NomeFantasia}");
            }
            Contabilista = contabilista;
        }

        /// <summary>
        /// Appends entry movements, then exit movements, for the entity and period, and then drops
        /// the ones excluded from the output.
        /// </summary>
        private void LoadMovimentos()
        {
            // A list that already has entries is kept, so the new query results are appended to
            // it.
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<Movimento>();
            }

            AddMovimentoIfNotNull(IndicadorOperacaoEnum.Entrada);
            AddMovimentoIfNotNull(IndicadorOperacaoEnum.Saida);
            RemoverMovimentos();
        }

        private void RemoverMovimentos()
        {
            // A movement is removed if either list matches. For example, Situacao "02" is removed
            // whatever its model, and Model "99" is removed whatever its situation.
            var situacoesNaoInclusasNaGia = new[] { "02", "03", "04", "05" };
            var modelosNaoEscrituraveisGia = new[] { "03", "3A", "3B", "99" };
            Movimentos.RemoveAll(c => situacoesNaoInclusasNaGia.Contains(c.Situacao) ||
                                      modelosNaoEscrituraveisGia.Contains(c.Model));
        }


        /// <summary>
        /// Queries one operation direction for the entity and period and appends the results only
        /// when the query returned any rows.
        /// </summary>
        private void AddMovimentoIfNotNull(IndicadorOperacaoEnum operacao)
        {
            var movimentos = _movimentoRepository.GetAll(EntidadeId, operacao, DataInicial, DataFinal);
            if (!movimentos.IsEmpty())
            {
                Movimentos.AddRange(movimentos);
            }
        }

        /// <summary>
        /// Loads the entity row by EntidadeId; LoadContabilista reads it for its error message.
        /// </summary>
        private void LoadEntities()
        {
            Entidade = DBGaldeZa.GetByKey<Entidade>(EntidadeId, "Entidade");
        }
    }
    /// <summary>
    /// Writes the contributor header record; the movement records passed to it are also registered
    /// as its child records and written through its Append.
    /// </summary>
    public class RegistroContribuinte : RegistroGiaRS, IRegistroMovimentoGia, IRegistroGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;
        /// <summary>
        /// Only the type, version and record ID fields hold constants; every other field is filled
        /// again on each Append.
        /// </summary>
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4, false, false, null);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2, false, false, null);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial", true);
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal", true);
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno", true);
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10, true);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true, 0);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4, false, false, null);
        private readonly NumericoCodigoIdentificacaoGiaRS _cnpj = new NumericoCodigoIdentificacaoGiaRS("CNPJ", 14, true);
        private readonly AlphaGiaRS _razaoSocial = new AlphaGiaRS("Razao_Social", 50, false, false, null);
        private readonly NumericoCodigoIdentificacaoGiaRS _ddd = new NumericoCodigoIdentificacaoGiaRS("DDD", 3, true);
        private readonly NumericoCodigoIdentificacaoGiaRS _telefone = new NumericoCodigoIdentificacaoGiaRS("Telefone", 9, true);
        private readonly AlphaGiaRS _selEntregaCompleta = new AlphaGiaRS("Sel_Entrega_Completa", 1, false, false, null);
        private readonly AlphaGiaRS _codigoEntrega = new AlphaGiaRS("Codigo_Entrega", 6, false, false, null);

        /// <summary>
        /// Sets the constant values, registers the fields with the base record in the order they
        /// are listed, and then registers the child records.
        /// </summary>
        public RegistroContribuinte(
            IParametroGiaRS parametroGiaRs,
            List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentos = registroMovimentoGias;

            SetCamposFixos();

            AddFields();
            // ToList<IRegistroGia>() creates a new list of the same child objects for the base
            // class, while _registroMovimentos keeps the original list for Append.
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        /// <summary>
        /// These values are set once at construction and never change afterwards.
        /// </summary>
        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "XDC";
        }

        private void AddFields()
        {
            this.AddField(_tP);
            this.AddField(_versao);
            this.AddField(_diaInicialMesReferencia);
            this.AddField(_diaFinalMesReferência);
            this.AddField(_mesEAnoDoMesReferencia);
            this.AddField(_iscricaoEstadual);
            this.AddField(_sequencia);
            this.AddField(_idRegistro);
            this.AddField(_cnpj);
            this.AddField(_razaoSocial);
            this.AddField(_ddd);
            this.AddField(_telefone);
            this.AddField(_selEntregaCompleta);
            this.AddField(_codigoEntrega);
        }

        /// <summary>
        /// Refills every variable field from the parameter object on each call, so it must run
        /// after LoadMovimento has set Entidade and the period dates.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var contribuinte = _parametroGiaRs.Movimentos;

            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
            _cnpj.Value = _parametroGiaRs.Entidade.CNPJ;
            _razaoSocial.Value = _parametroGiaRs.Entidade.RazaoSocial;
            _ddd.Value = _parametroGiaRs.Entidade.FoneDDD;
            _telefone.Value = _parametroGiaRs.Entidade.Fone;
            // Each call takes the next shared number. If no other record has drawn one yet, this
            // record gets 1, and a second Append gets 2.
            _sequencia.Value = _parametroGiaRs.GetSequencial();
            _selEntregaCompleta.Value = "S";
            _codigoEntrega.Value = string.Empty;


            // Passes AppendLine a callback that has each child record, in list order, write into
            // the same builder using the full movement list held by the parameter object.
            AppendLine(stringBuilder, builder => _registroMovimentos.ForEach(c =>
            {
                c.Append(builder, contribuinte);
            }));
        }
    }
}
