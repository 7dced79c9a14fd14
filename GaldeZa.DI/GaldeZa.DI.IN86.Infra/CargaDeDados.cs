/*
 * Gives the IN86 processing a view of fiscal movements and partners kept in the TaxOne database,
 * plus methods that refresh those tables for one establishment through repositories. The
 * constructor resolves its services, builds the repositories and loads Estabelecimento and
 * Entidade right away, so Computador and the Carregar methods can use them as soon as the object
 * exists. Movimentos and Parceiros build LinqToDB queries on a connection cached per managed
 * thread, register entity mappings on each read and choose table naming by database kind. The
 * Carregar methods write through repositories, while the two properties only read, filtering rows
 * by the connected SAP user.
 */
using LinqToDB;
using LinqToDB.Mapping;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.IN86.Dominio;
using GaldeZa.DI.IN86.LinqToDB;
using GaldeZa.DI.Lcdpr.LinqToDB;
using GaldeZa.DI.PisCofins;
using GaldeZa.DI.Sped;
using GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais;
using GaldeZa.Dominio.Sbo.Configuracoes;
using TaxOne.Infra.BancoDeDados;
using GaldeZa.DI.Sped.Models;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;
using GaldeZa.DI.Sped.Repositories;
using Movimento = GaldeZa.Dominio.FonteDeDadosFiscais.MovimentosFiscais.Movimento;

namespace GaldeZa.DI.IN86.Infra {
    public class CargaDeDados : ICargaDeDados {
        readonly IDataConnectionFactory _dataConnection;
        readonly IUsuarioDoSapConectado _usuarioDoSapConectado;
        readonly IEstabelecimentoRepository _estabelecimentosRepository;
        readonly IMovimentoRepository _movimentoRepository;
        readonly IParticipanteRepository _participanteRepository;
        readonly IN86Apuracao _apuracao;
        readonly IItemRepository _itemRepository;
        /// <summary>
        /// Holds one DataConnection per managed thread id, so queries built on different threads do
        /// not share a connection; entries are only added, never removed here.
        /// </summary>
        readonly ConcurrentDictionary<int, DataConnection> _connections = new ConcurrentDictionary<int, DataConnection>();

        public CargaDeDados(IN86Apuracao apuracao) {
            _dataConnection = this.Resolve<IDataConnectionFactory>();
            _usuarioDoSapConectado = this.Resolve<IUsuarioDoSapConectado>();
            _estabelecimentosRepository = new EstabelecimentoRepositorio();
            _movimentoRepository = new MovimentoRepositorio();
            _participanteRepository = new ParticipanteRepository();
            _apuracao = apuracao;
            _itemRepository = new ItemRepository();
            // Runs last because loading reads _apuracao.EntidadeId, which must already be
            // assigned.
            CarregarDados();
        }

        public Entidade Entidade { get; set; }
        public Estabelecimento Estabelecimento { get; set; }
        /// <summary>
        /// Computed on every read from the loaded Estabelecimento; Movimentos compares each row's
        /// Computador column against it.
        /// </summary>
        public string Computador => Estabelecimento.Codigo.PrefixoComUsuarioEMaquina();

        public IQueryable<Movimento> Movimentos {
            get {
                var db = ObterDataConnectionFromThread();

                // Mappings are registered on every read, before the table is taken, so Check,
                // IndicadorOperacao and IndicadorEmitente stay out of the generated query.
                DefinirEstruturaMovimentos(db.MappingSchema.GetFluentMappingBuilder());

                // Both DocDate bounds are inclusive, so a movement dated exactly on DataFinal is
                // returned; rows must also match this machine prefix and the connected user.
                return ObterTabela<Movimento>(db, DBTaxOne.DBName(), "MovFiscal")
                .Where(x => x.Computador == Computador &&
                            x.Usuario == _usuarioDoSapConectado.UserId &&
                            x.DocDate >= _apuracao.DataInicial &&
                            x.DocDate <= _apuracao.DataFinal);
            }
        }

        public IQueryable<Participante> Parceiros {
            get {
                var db = ObterDataConnectionFromThread();

                DefinirEstruturaParceiros(db.MappingSchema.GetFluentMappingBuilder());

                // Partners are filtered by user only, with no computer or date restriction, unlike
                // Movimentos.
                return ObterTabela<Participante>(db, DBTaxOne.DBName(), "Parceiros")
                .Where(x => x.Usuario == _usuarioDoSapConectado.UserId);
            }
        }

        private void DefinirEstruturaMovimentos(FluentMappingBuilder fluentMappingBuilder) {
            fluentMappingBuilder.Entity<Movimento>()
                .Ignore(c => c.Check, -1)
                .Ignore(c => c.IndicadorOperacao, - 1)
                .Ignore(c => c.IndicadorEmitente, - 1);
        }

        private void DefinirEstruturaParceiros(FluentMappingBuilder fluentMappingBuilder) {
            fluentMappingBuilder.Entity<Participante>();
        }

        protected ITable<T> ObterTabela<T>(DataConnection db, string nomeDoBanco, string tableName)
                       where T : class {
            // Outside HANA the name qualifies the database and a nolock table hint is added; on
            // HANA the same name is used as the schema and no hint is applied.
            if (!db.DbConnectionString.IsHana) {
                return db.GetTable<T>()
                    .DatabaseName(nomeDoBanco)
                    .TableName(tableName)
                    .With("nolock");
            }

            return db.GetTable<T>()
                .SchemaName(nomeDoBanco)
                .TableName(tableName);
        }

        private DataConnection ObterDataConnectionFromThread() {
            var id = Thread.CurrentThread.ManagedThreadId;

            // Only the current thread adds under its own id, so no other thread can insert this
            // key between the lookup and TryAdd.
            if (_connections.TryGetValue(id, out var connection)) {
                return connection;
            } else {
                var conn = _dataConnection.Crie("");

                _connections.TryAdd(id, conn);

                return conn;
            }
        }

        /// <summary>
        /// Both loads key on _apuracao.EntidadeId; the Carregar methods and Computador depend on
        /// the results.
        /// </summary>
        private void CarregarDados() {
            CarregarEstabelecimentos();
            CarregarEntidade();
        }

        private void CarregarEstabelecimentos() {
            Estabelecimento = _estabelecimentosRepository.GetByKey(_apuracao.EntidadeId);
        }

        private void CarregarEntidade() {
            Entidade = DBTaxOne.GetByKey<Entidade>(_apuracao.EntidadeId, "Entidade");
        }

        /// <summary>
        /// Refreshes movements for just this establishment code over the apuracao period, passing
        /// the loaded Entidade.
        /// </summary>
        public void CarregarMovimentos() {
            _movimentoRepository.AtualizaMovimento(
                new[] { Estabelecimento.Codigo },
                _apuracao.DataInicial,
                _apuracao.DataFinal,
                Entidade);
        }

        /// <summary>
        /// Same single-code array as CarregarMovimentos, without a date range.
        /// </summary>
        public void CarregarParceiros() {
            _participanteRepository.AtualizarParticipantes(
                new[] { Estabelecimento.Codigo }, Entidade);
        }

        public void CarregarItems() {
            _itemRepository.AtualizarItens(new[] { Estabelecimento.Codigo }, Entidade);
        }
    }
}
