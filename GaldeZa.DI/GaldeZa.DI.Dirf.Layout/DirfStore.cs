/*
 * Gathers everything the DIRF records read. The caller sets EntidadeId, DirfId, DataInicio and the
 * flag properties, then LoadMovimento fills the layout string, the establishment, the SCP
 * establishments, the period, the income and exempt movements, the matching participants and the
 * country list. Data comes from the establishment repository, from DBGaldeZa lookups keyed by
 * DirfId or EntidadeId, and from one direct SQL query against the entity's company database. The
 * load steps share state through these properties, so their order matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LinqToDB.Common;
using Obberel.DI;
using Obberel.DI.B1.Countries;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Dirf.Layout
{
    public class DirfStore : IDirfStore
    {
        private readonly IEstabelecimentoRepository _estabelecimentoRepositorio;
       

        /// <summary>
        /// Passing a repository replaces the default EstabelecimentoRepositorio used for both the
        /// main and the SCP establishment lookups.
        /// </summary>
        public DirfStore(IEstabelecimentoRepository estabelecimentoRepositorio = null)
        {
            _estabelecimentoRepositorio = estabelecimentoRepositorio ?? new EstabelecimentoRepositorio();
        }

        public string Layout { get; set; }
        public int EntidadeId { get; set; }
        public int DirfId { get; set; }
       
        /// <summary>
        /// Data de inicio de período da DIRF. Data definida na geração da DIRF
        /// </summary>
        public DateTime DataInicio { get; set; }

        /// <summary>
        ///  Data final de período da DIRF. Data definida na geração da DIRF
        /// </summary>
        public DateTime DataFinal { get; set; }
        public bool AnoReferenciaAtual { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        public DirfPeriodo DirfPeriodo { get; set; }
        public List<MovimentoDirf> Movimentos { get; set; }

        public List<DirfMovimentoIsento> MovimentosIsentos { get; set; }
        public DirfNaturezaDeclaranteEnum DirfNaturezaDeclaranteEnum { get; set; }
        public bool Retificadora { get; set; }
        public bool SocioOstensivo { get; set; }
        public bool DepositarioCreditoDecisaojudicial { get; set; }
        public bool FundoClubeInvestimento { get; set; }
        public bool ResidentesExterior { get; set; }
        public bool PagamentoPlanoSaude { get; set; }
        public bool PagamentoCopa { get; set; }
        public bool PagamentoOlimpiada { get; set; }
        public bool SituacaoEspecial { get; set; }
        public List<Country> Paises { get; set; }
        public List<Estabelecimento> EstabelecimentoScp { get; set; }
        public List<Participante> Participantes { get; set; }

        /// <summary>
        /// Keep this order: LoadParticipante must run after LoadEstabelicmentoScp and
        /// LoadMovimentoIsento, because it filters participants by the SCP establishment codes and
        /// by the CPF/CNPJ of the exempt movements.
        /// </summary>
        public void LoadMovimento()
        {
            this.LoadLayout();
            this.LoadEstabelecimentos();
            this.LoadEstabelicmentoScp();
            this.LoadDirf();
            this.LoadMovimentos();
            this.LoadMovimentoIsento();
            this.LoadParticipante();
            this.LoadPaises();
        }

        /// <summary>
        /// Picks the layout by DataInicio's year, and an exact key wins. Otherwise years before
        /// 2017 fall back to the 2016 entry, and later years take the last entry in the
        /// dictionary's enumeration order. The 2016 fallback uses the indexer, so it throws if that
        /// key is absent.
        /// </summary>
        private void LoadLayout()
        {
            var anoReferencia = this.DataInicio.Year;

            if (LayoutDirf.Layout.ContainsKey(anoReferencia))
            {
                Layout = LayoutDirf.Layout[anoReferencia];
            }
            else
            {
                Layout = anoReferencia < 2017 ? LayoutDirf.Layout[2016] : LayoutDirf.Layout.LastOrDefault().Value;
            }
        }

        /// <summary>
        /// Obtém o layout da Dirf para o ano de referência
        /// </summary>
        /// <param name="anoReferencia">Ano Referencia do movimento</param>
        public string ObterLayoutPorAnoReferencia(DateTime anoReferencia)
        {
            var ano = anoReferencia.Year;

            if (LayoutDirf.Layout.ContainsKey(ano))
            {
                return LayoutDirf.Layout[ano];
            }

            // Unlike LoadLayout, there is no pre-2017 rule here: any year without its own key gets
            // the last entry, or null if the dictionary is empty.
            return LayoutDirf.Layout.LastOrDefault().Value;
        }

        /// <summary>
        /// Estabelecimento always ends up as the repository's result for EntidadeId; the instance
        /// created below is overwritten.
        /// </summary>
        private void LoadEstabelecimentos()
        {
            if (Estabelecimento == null)
            {
                Estabelecimento = new Estabelecimento();
            }

            // Obtém o estabelecimento da entidade
            Estabelecimento = this._estabelecimentoRepositorio.GetByKey(EntidadeId); // Carrega o estabelecimento da entidade dirf
        }

        /// <summary>
        /// Collects the establishments of every SCP whose EntidadeOstensiva equals EntidadeId. Each
        /// SCP's Entidade is looked up in the repository, and those it cannot find are skipped.
        /// Results are appended, so an existing list keeps its earlier entries.
        /// </summary>
        private void LoadEstabelicmentoScp()
        {
            if (EstabelecimentoScp == null)
            {
                EstabelecimentoScp = new List<Estabelecimento>();
            }

            SociedadeEmContaDeParticipacao scp = DBGaldeZa.CreateObject<SociedadeEmContaDeParticipacao>();

            var query = new TableQuery(scp);

            query.Where.Add(new QueryParam(scp.Collumns[SociedadeEmContaDeParticipacao.FieldsName.EntidadeOstensiva], eCondition.Equals, EntidadeId));

            foreach (var sociedadeScp in scp.FillCollection<SociedadeEmContaDeParticipacao>(query).ToList() ?? new List<SociedadeEmContaDeParticipacao>())
            {
                var entidade = this._estabelecimentoRepositorio.GetByKey(sociedadeScp.Entidade);

                if (entidade != null)
                {
                    EstabelecimentoScp.Add(entidade);
                }
            }
        }

        /// <summary>
        /// Merges three DBGaldeZa sources for the period (CNPJ, CPF and foreign movements) into
        /// MovimentoDirf rows. Each row carries only its own identifier: CNPJ, CPF, or
        /// IdEstrangeiro plus Pais for foreign ones. A new list is created only when IsEmpty
        /// reports the current one empty; otherwise rows are appended to what it already holds.
        /// </summary>
        private void LoadMovimentos()
        {
            // Cria a lista para armazenar o movimento da entidade
            if (Movimentos.IsEmpty())
            {
                Movimentos = new List<MovimentoDirf>();
            }

            // Obtém os movimentos do período da Dirf
            var movimentos = DBGaldeZa.GetAll<DirfMovimento>(new KeyValuePair<string, object>(DirfMovimento.FieldsName.DirfPeriodoId, DirfId));
            var movimentosCpf = DBGaldeZa.GetAll<DirfMovimentoCpf>(new KeyValuePair<string, object>(DirfMovimentoCpf.FieldsName.DirfPeriodoId, DirfId));
            var movimentosExterior = DBGaldeZa.GetAll<DirfMovimentoExterior>(new KeyValuePair<string, object>(DirfMovimentoExterior.FieldsName.DirfPeriodoId, DirfId));

            // Buscar o código de natureza dos movimentos
            List<int> docEntries = new List<int>();
            // DocEntry values from all three sources go into one lookup, so a single query serves
            // every row. A DocEntry with no match gets an empty CodigoNatureza.
            docEntries.AddRange(movimentos.Select(x => x.DocEntry));
            docEntries.AddRange(movimentosCpf.Select(x => x.DocEntry));
            docEntries.AddRange(movimentosExterior.Select(x => x.DocEntry));

            Dictionary<int, string> codigosNatureza = ObterCodigoNatureza(docEntries.ToArray());

            Movimentos.AddRange(movimentos.Select(v => new MovimentoDirf()
            {
                CodigoReceita = v.CodigoReceita,
                CNPJ = v.Cnpj,
                CardName = v.NomeEmpresa,
                DtRetencao = v.Mes,
                BaseIr = v.Rendimento,
                TotalIr = v.ImpostoRetido,
                Pagador = v.FontePagadora,
                TipoRendimento = v.TipoRendimento,
                CodigoNatureza = codigosNatureza.ContainsKey(v.DocEntry) ? codigosNatureza[v.DocEntry] : string.Empty,
            }));

            Movimentos.AddRange(movimentosCpf.Select(v => new MovimentoDirf()
            {
                CodigoReceita = v.CodigoReceita,
                CPF = v.Cpf,
                CardName = v.NomeEmpresa,
                DtRetencao = v.Mes,
                BaseIr = v.Rendimento,
                TotalIr = v.ImpostoRetido,
                Pagador = v.FontePagadora,
                TipoRendimento = v.TipoRendimento,
                CodigoNatureza = codigosNatureza.ContainsKey(v.DocEntry) ? codigosNatureza[v.DocEntry] : string.Empty,
            }));

            Movimentos.AddRange(movimentosExterior.Select(e => new MovimentoDirf()
            {
                CodigoReceita = e.CodigoReceita,
                IdEstrangeiro = e.IdEstrangeiro,
                CardName = e.NomeEmpresa,
                DtRetencao = e.Mes,
                BaseIr = e.Rendimento,
                TotalIr = e.ImpostoRetido,
                Pagador = e.FontePagadora,
                TipoRendimento = e.TipoRendimento,
                Pais = e.Pais,
                CodigoNatureza = codigosNatureza.ContainsKey(e.DocEntry) ? codigosNatureza[e.DocEntry] : string.Empty,
            }));
        }

        /// <summary>
        /// Maps each DocEntry to its natureza code, and returns an empty map without querying when
        /// no entries are passed. The IN list is the comma-joined numbers, so entries 5, 7 and 5
        /// give IN (5,7,5). Only the first row seen for each DocEntry is kept, and a database null
        /// becomes an empty string through DBNull's ToString.
        /// </summary>
        private Dictionary<int, string> ObterCodigoNatureza(int[] docEntries)
        {
            Dictionary<int, string> codigosNatura = new Dictionary<int, string>();

            if (docEntries == null || docEntries.Length == 0)
            {
                return codigosNatura;
            }

            var tabela = "OPCH";

            // The company database name goes into an identifier, so it is escaped for each
            // dialect: ] is doubled for the bracketed SQL Server form and double quotes are
            // doubled for the quoted HANA form. A null CompanyDb becomes an empty name.
            var companyDb = ObterEntidade().CompanyDb ?? string.Empty;
            var companyDbDtx = companyDb.Replace("]", "]]");
            companyDb = companyDb.Replace("\"", "\"\"");
            string docEntry = string.Join(",", docEntries);

            // Connection.Instance.IsHana selects the quoted HANA syntax or the bracketed db..table
            // syntax. Both select the same two columns under the aliases the loop below reads.
            var sql = Connection.Instance.IsHana
                ? $"Select D4.\"DocEntry\" As \"DocEntry\", D4.\"U_TX_CodNatRend\" As \"U_TX_CodNatRend\" From \"{companyDb}\".\"{tabela}\" D4 Where D4.\"DocEntry\" IN ({docEntry}) "
                : $"Select D4.DocEntry As 'DocEntry', D4.U_TX_CodNatRend As 'U_TX_CodNatRend' From [{companyDbDtx}]..[{tabela}] D4 Where D4.DocEntry IN ({docEntry}) ";

            var result = Connection.Instance.SqlServerQuery(sql);
            foreach (DataRow rowResult in result.Rows)
            {
                var posDocEntryLab = Convert.ToInt32(rowResult["DocEntry"]);
                var posCodigoNatura = rowResult["U_TX_CodNatRend"]?.ToString() ?? string.Empty;
                
                if (!codigosNatura.ContainsKey(posDocEntryLab))
                {
                    codigosNatura.Add(posDocEntryLab, posCodigoNatura);
                }
            }
            
            return codigosNatura;
        }

        /// <summary>
        /// Follows the same list rule as LoadMovimentos: the period's exempt movements are
        /// appended, and the list is recreated only when IsEmpty says so.
        /// </summary>
        private void LoadMovimentoIsento()
        {
            // Cria a lista para armazenar o movimento da entidade
            if (MovimentosIsentos.IsEmpty())
            {
                MovimentosIsentos = new List<DirfMovimentoIsento>();
            }

            var movimentos = DBGaldeZa.GetAll<DirfMovimentoIsento>(new KeyValuePair<string, object>(DirfMovimentoIsento.FieldsName.DirfPeriodoId, DirfId));

            // Carrega o movimento da dirf e posta na lista de movimentos
            MovimentosIsentos.AddRange(movimentos);
        }

        // Obtém o período da Dirf
        private void LoadDirf()
        {
            this.DirfPeriodo = DBGaldeZa.GetByKey<DirfPeriodo>(DirfId, "Período da DIRF");
        }

        /// <summary>
        /// Loads every country from the entity's company database with an unfiltered query,
        /// replacing any earlier Paises.
        /// </summary>
        private void LoadPaises()
        {
            Country paises = new Country(this.ObterEntidade().CompanyDb);

            TableQuery query = new TableQuery(paises);

            this.Paises = paises.FillCollection<Country>(query);
        }

        private Entidade ObterEntidade()
        {
            return DBGaldeZa.GetByKey<Entidade>(this.EntidadeId, "Entidade");
        }

        private void LoadParticipante()
        {
            if (Participantes.IsEmpty())
            {
                Participantes = new List<Participante>();
            }

            var participanteRepository = new ParticipanteRepository();

            // filtrar os participantes da entidade SCP
            var targetDatabases = this.EstabelecimentoScp.Select(x => x.Codigo).ToArray();
            List<Participante> participantes = participanteRepository.GetAll(targetDatabases);

            // For each distinct (Cpf, Cnpj) pair of the exempt movements, picks the participants
            // from the SCP databases whose CPF or CNPJ matches once both sides pass through
            // OnlyNumbers; empty values never match. SelectMany runs once per pair, so a
            // participant matching two pairs is added twice.
            var participanteMovimento = MovimentosIsentos
                .GroupBy(x => new
                {
                    x.Cpf,
                    x.Cnpj
                })
                .SelectMany(mov => participantes
                    .Where(p => ((!string.IsNullOrEmpty(mov.Key.Cpf) && !string.IsNullOrEmpty(p.Cpf) && p.Cpf.OnlyNumbers() == mov.Key.Cpf.OnlyNumbers()))
                                || (!string.IsNullOrEmpty(mov.Key.Cnpj) && !string.IsNullOrEmpty(p.Cnpj) && p.Cnpj.OnlyNumbers() == mov.Key.Cnpj.OnlyNumbers())))
            .ToList();

            if (!participanteMovimento.IsNullOrEmpty())
            {
                this.Participantes.AddRange(participanteMovimento);
            }
        }
    }
}
