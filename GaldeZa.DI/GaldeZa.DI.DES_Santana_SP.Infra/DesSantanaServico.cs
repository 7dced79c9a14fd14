/*
 * Builds the DES Santana records for one bookkeeping period and persists them on the bookkeeping
 * object. It loads the period's entity, deletes any notes built on an earlier run, and reads entry
 * and exit service movements for the entity and date range. It groups those movements into one
 * note header per distinct key and adds one item record and one party record per movement in the
 * group. The `_entidade` field is shared state: `DefinirEntidade` sets it, and nearly every
 * builder and lookup reads it afterwards. The local of service is resolved from company-database
 * queries, with fallbacks to the entity or the partner records.
 */
using Obberel.DI;
using Obberel.DI.B1;
using GaldeZa.DI.Config;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio.Prestador;
using GaldeZa.DI.DES.DES_Santana_SP.Dominio.Tomador;
using GaldeZa.DI.Des_Santana_SP.Dominio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Nfse;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GaldeZa.DI.DES_Santana_SP.Infra
{
    public class DesSantanaServico
    {
        /// <summary>
        /// Created inline rather than injected; `ObterNotasServicoEntrada` and
        /// `ObterNotasServicoSaida` read movements through it.
        /// </summary>
        private readonly MovimentoRepositorio _movimentoRepositorio = new MovimentoRepositorio();
        /// <summary>
        /// Holds the repository passed to the constructor, or a new `ParticipanteRepository` when
        /// none was passed; only `GetParceiros` uses it.
        /// </summary>
        readonly IParticipanteRepository _participanteRepository;
        /// <summary>
        /// Entity of the bookkeeping being built. It stays null until `DefinirEntidade` runs, so
        /// calling the builders, `ObterCnpjOuCpfServicoTomador` or `GetParceiros` before
        /// `CarregarRegistrosEscrituracao` would raise a `NullReferenceException`.
        /// </summary>
        private Entidade _entidade;

        private IParticipanteRepository participanteRepository;

        /// <summary>
        /// The optional parameter lets callers omit the repository; a null argument falls back to a
        /// fresh `ParticipanteRepository`.
        /// </summary>
        public DesSantanaServico(IParticipanteRepository participanteRepository = null)
        {
            _participanteRepository = participanteRepository ?? new ParticipanteRepository();
        }

        public List<DesSantanaSpEscrituracao> ObterEscrituracoesDesSantana()
        {
            return DBTaxOne.GetAll<DesSantanaSpEscrituracao>();
        }

        /// <summary>
        /// Saving comes first so that the `GetByKey` reload afterwards reads the record just
        /// written.
        /// </summary>
        public void SalvarDesSantanaSpEscrituraca(DesSantanaSpEscrituracao desSantanaEscrituracao)
        {
            DBTaxOne.Save(desSantanaEscrituracao);
            desSantanaEscrituracao.GetByKey();
        }

        /// <summary>
        /// The order matters. The entity must be loaded first because every builder reads
        /// `_entidade`. Previous notes are removed before new ones are appended, so a rerun does
        /// not duplicate them. `Update` comes last to persist the rebuilt collections together.
        /// </summary>
        public void CarregarRegistrosEscrituracao(DesSantanaSpEscrituracao desSantanaEscrituracao)
        {
            DefinirEntidade(desSantanaEscrituracao);

            RemoverRegistrosAnteriores(desSantanaEscrituracao);

            CarregarRegistrosServicosTomados(desSantanaEscrituracao);

            CarregarRegistrosServicosPrestados(desSantanaEscrituracao);

            desSantanaEscrituracao.Update();
        }

        /// <summary>
        /// Each child is removed from storage first. The lists are then cleared so the deleted
        /// objects do not stay in memory next to the newly built notes.
        /// </summary>
        private void RemoverRegistrosAnteriores(DesSantanaSpEscrituracao desSantanaEscrituracao)
        {
            desSantanaEscrituracao.NotasDeServicoTomados.ForEach(c => c.Remove());
            desSantanaEscrituracao.NotasDeServicoPrestados.ForEach(c => c.Remove());

            desSantanaEscrituracao.NotasDeServicoTomados.Clear();
            desSantanaEscrituracao.NotasDeServicoPrestados.Clear();
        }

        private void DefinirEntidade(DesSantanaSpEscrituracao desVitoriaEscrituracao)
        {
            // Looks the entity up by the bookkeeping's `EntidadeId` in the "Entidade" table and
            // keeps it for the rest of the build.
            _entidade = DBTaxOne.GetByKey<Entidade>(desVitoriaEscrituracao.EntidadeId, "Entidade");
        }

        private void CarregarRegistrosServicosTomados(DesSantanaSpEscrituracao desSantanaEscrituracao)
        {
            // Movements that agree on every key field become one note. A difference in any field
            // splits them. For example, two lines of the same `DocEntry` with different
            // `Descricao` values give two headers with one item each.
            var movimentosServicoEntradaAgrupado = ObterNotasServicoEntrada(desSantanaEscrituracao).GroupBy(c => new { c.NfRef, c.DocDate, c.PrestadorServico, c.Cnpj, c.DocDueDate, c.DocEntry,
                c.SeriesStr, c.Serial, c.SerialNfse, c.Cfop, c.InscrEstadual, c.Endereco, c.Municipio, c.Estado, c.Cep, c.Email,
                c.CardCode, c.CodIBGE, c.UnitMsr, c.Descricao, c.NumeroDeParcelas, c.OrigemIbge, c.InscrMunicipal });

            DefinirCabecalhoServicoTomado(desSantanaEscrituracao, movimentosServicoEntradaAgrupado);
        }

        private void CarregarRegistrosServicosPrestados(DesSantanaSpEscrituracao desSantanaEscrituracao)
        {
            // Unlike the entry key, this key also includes `ObjType`, which `CarregarDoc` reads
            // from the group key to filter documents by type.
            var movimentosServicoSaidaAgrupado = ObterNotasServicoSaida(desSantanaEscrituracao).GroupBy(c => new { c.NfRef, c.DocDate, c.PrestadorServico, c.Cnpj, c.DocDueDate, c.DocEntry, 
                c.SeriesStr, c.Serial, c.SerialNfse, c.Cfop, c.InscrEstadual, c.Endereco, c.Municipio, c.Estado, c.Cep, c.Email,
                c.CardCode, c.CodIBGE, c.UnitMsr, c.Descricao, c.NumeroDeParcelas, c.OrigemIbge, c.InscrMunicipal, c.ObjType});

            DefinirCabecalhoServicoPrestado(desSantanaEscrituracao, movimentosServicoSaidaAgrupado);
        }

        /// <summary>
        /// Adds one party record per movement, not one per note. All fields come from `_entidade`,
        /// because on entries the entity itself is the taker. `Serial` is part of the group key, so
        /// a group of three movements yields three records with identical contents.
        /// </summary>
        private void DefinirTomadores(DesSantanaRegistroTomadorNf servicoTomado, IGrouping<object, Movimento> movimentoServicoEntrada)
        {
            foreach (var itemMovimento in movimentoServicoEntrada)
            {
                var tomadorServico = DBTaxOne.CreateObject<DesSantanaRegistroTomador>();

                tomadorServico.TipoRegistro = ConstantesDESSantanaSp.Registro_Tomador_Servico;
                tomadorServico.CnpjECpf = ObterCnpjOuCpfServicoTomador().NoSimbols();
                tomadorServico.Referencia = itemMovimento.Serial.ToString();
                tomadorServico.NomeTomador = _entidade.NomeFantasia;
                tomadorServico.InscricaoMunicipal = _entidade.IM;
                tomadorServico.InscricaoEstadualOuRg = _entidade.IE;
                tomadorServico.Endereco = _entidade.Endereco;
                tomadorServico.Municipio = _entidade.MunicipioDescricao;
                tomadorServico.Uf = _entidade.UF;
                tomadorServico.Cep = _entidade.CEP.NoSimbols();
                tomadorServico.Email = _entidade.Email;
                tomadorServico.EnderecoDeCobranca = string.Empty;

                servicoTomado.TomadoresServico.Add(tomadorServico);
            }
        }

        private void DefinirCabecalhoServicoTomado(DesSantanaSpEscrituracao desSantanaEscrituracao, IEnumerable<IGrouping<dynamic, Movimento>> movimentosServicoEntradaAgrupado)
        {
            // The configuration is fetched once per call and reused for every group.
            var configuracao = ObterConfiguracaoNFSE(desSantanaEscrituracao.EntidadeId);

            foreach (var movimentoServicoEntrada in movimentosServicoEntradaAgrupado)
            {
                var servicoTomado = DBTaxOne.CreateObject<DesSantanaRegistroTomadorNf>();

                servicoTomado.TipoRegistro = ConstantesDESSantanaSp.Registro_Nota_Fiscal;
                servicoTomado.Referencia = movimentoServicoEntrada.Key.Serial;
                servicoTomado.DataEmissao = movimentoServicoEntrada.Key.DocDate;
                servicoTomado.LocalPrestacao = ObterLocalPrestacaoEntrada(movimentoServicoEntrada, _entidade.CompanyDb);
                // Values are summed across the group's movements, while the rate uses the highest
                // value. For example, lines with `ValorContabil` 100 and 50 and `AliqIss` 2 and 5
                // give a total of 150 and a rate of 5.
                servicoTomado.ValorTotalServicos = movimentoServicoEntrada.Sum(c => c.ValorContabil);
                // Only the first movement's item decides the service code of the whole note.
                servicoTomado.CodServico = ObterCodigoServico(configuracao, movimentoServicoEntrada.First().Item);
                servicoTomado.AliquotaIssSimples = movimentoServicoEntrada.Max(c => c.AliqIss);
                servicoTomado.ValorIssRetido = movimentoServicoEntrada.Sum(c => c.ValorIssRetido);
                servicoTomado.ValorIRRFRetido = movimentoServicoEntrada.Sum(c => c.ValorIRRF);
                servicoTomado.ValorPisRetido = movimentoServicoEntrada.Sum(c => c.ValorPisRetido);
                servicoTomado.ValorConfinsRetido = movimentoServicoEntrada.Sum(c => c.ValorCofinsRetido);
                servicoTomado.ValorCsllRetido = movimentoServicoEntrada.Sum(c => c.ValorCSLLRF);
                servicoTomado.ValorInssRetido = movimentoServicoEntrada.Sum(c => c.ValorINSSRF);
                servicoTomado.CnpjTomador = ObterCnpjOuCpfServicoTomador().NoSimbols();
                servicoTomado.DataVencimentoFatura = movimentoServicoEntrada.Key.DocDueDate;
                servicoTomado.InstrucoesPagamento = string.Empty;
                servicoTomado.ValorDeducaoBase = decimal.Zero;
                // `ObterCodigoDeVencimento` returns a string code, which is stored as an int
                // through `To<int>`.
                servicoTomado.CodigoDeVencimento = ObterCodigoDeVencimento(movimentoServicoEntrada).To<int>();
                servicoTomado.Cfop = movimentoServicoEntrada.Key.Cfop;

                // `Referencia` is already set above, so the item records built here can copy it as
                // their note reference.
                DefinirLinhasServicoTomado(servicoTomado, movimentoServicoEntrada);

                DefinirTomadores(servicoTomado, movimentoServicoEntrada);

                desSantanaEscrituracao.NotasDeServicoTomados.Add(servicoTomado);
            }
        }

        private void DefinirCabecalhoServicoPrestado(DesSantanaSpEscrituracao desSantanaEscrituracao, IEnumerable<IGrouping<dynamic, Movimento>> movimentosServicoSaidaAgrupado)
        {
            var configuracao = ObterConfiguracaoNFSE(desSantanaEscrituracao.EntidadeId);

            foreach (var movimentoServicoSaida in movimentosServicoSaidaAgrupado)
            {
                var servicoPrestado = DBTaxOne.CreateObject<DesSantanaRegistroPrestadorNf>();
                // These are the entity's participants whose `CardCode` matches the group. They
                // serve only as the last fallback when resolving the local of service.
                var parceiro = GetParceiros(movimentoServicoSaida);

                servicoPrestado.TipoRegistro = ConstantesDESSantanaSp.Registro_Nota_Fiscal;
                servicoPrestado.Referencia = movimentoServicoSaida.Key.Serial;
                servicoPrestado.DataEmissao = movimentoServicoSaida.Key.DocDate;
                servicoPrestado.LocalPrestacao = ObterLocalPrestacaoSaida(movimentoServicoSaida, _entidade.CompanyDb, parceiro);
                servicoPrestado.ValorTotalServicos = movimentoServicoSaida.Sum(c => c.ValorContabil);
                servicoPrestado.CodServico = ObterCodigoServico(configuracao, movimentoServicoSaida.First().Item);
                servicoPrestado.AliquotaIssSimples = movimentoServicoSaida.Max(c => c.AliqIss);
                servicoPrestado.ValorIssRetido = movimentoServicoSaida.Sum(c => c.ValorIssRetido);
                servicoPrestado.ValorIRRFRetido = movimentoServicoSaida.Sum(c => c.ValorIRRF);
                servicoPrestado.ValorPisRetido = movimentoServicoSaida.Sum(c => c.ValorPisRetido);
                servicoPrestado.ValorConfinsRetido = movimentoServicoSaida.Sum(c => c.ValorCofinsRetido);
                servicoPrestado.ValorCsllRetido = movimentoServicoSaida.Sum(c => c.ValorCSLLRF);
                servicoPrestado.ValorInssRetido = movimentoServicoSaida.Sum(c => c.ValorINSSRF);
                // On exits the counterpart comes from the first movement's participant, not from
                // the entity.
                servicoPrestado.CnpjTomador = ObterCnpjOuCpfServicoPrestador(movimentoServicoSaida.First()).NoSimbols();
                servicoPrestado.DataVencimentoFatura = movimentoServicoSaida.Key.DocDueDate;
                servicoPrestado.InstrucoesPagamento = string.Empty;
                servicoPrestado.ValorDeducaoBase = decimal.Zero;
                servicoPrestado.CodigoDeVencimento = ObterCodigoDeVencimento(movimentoServicoSaida).To<int>();
                servicoPrestado.Cfop = movimentoServicoSaida.Key.Cfop;

                DefinirLinhasServicoPrestado(servicoPrestado, movimentoServicoSaida);

                DefinirPrestadores(servicoPrestado, movimentoServicoSaida);

                desSantanaEscrituracao.NotasDeServicoPrestados.Add(servicoPrestado);
            }
        }

        /// <summary>
        /// Creates one item record per movement. `ReferenciaNF` repeats the header's `Referencia`
        /// so that items can be matched to their note.
        /// </summary>
        private void DefinirLinhasServicoTomado(DesSantanaRegistroTomadorNf servicoTomado, IGrouping<object, Movimento> movimentosServicoEntradaAgrupado)
        {
            foreach (var movimentoServico in movimentosServicoEntradaAgrupado)
            {
                var itemServico = DBTaxOne.CreateObject<DesSantanaRegistroTomadorItemNf>();

                itemServico.TipoRegistro = ConstantesDESSantanaSp.Registro_Item_Servico_NF;
                itemServico.ReferenciaNF = servicoTomado.Referencia;
                itemServico.Quantidade = movimentoServico.Qtd;
                itemServico.Unidade = movimentoServico.UnitMsr;
                itemServico.Descricao = movimentoServico.Descricao;
                itemServico.ValorUnitarioTipo = movimentoServico.ValorUnitario;

                servicoTomado.NotasDeServicoTomadorItemNf.Add(itemServico);
            }
        }

        /// <summary>
        /// Mirrors `DefinirLinhasServicoTomado` for exit notes, filling the prestador item
        /// collection.
        /// </summary>
        private void DefinirLinhasServicoPrestado(DesSantanaRegistroPrestadorNf servicoPrestado, IGrouping<object, Movimento> movimentoServicoSaida)
        {
            foreach (var movimentoServico in movimentoServicoSaida)
            {
                var itemServico = DBTaxOne.CreateObject<DesSantanaRegistroPrestadorItemNf>();

                itemServico.TipoRegistro = ConstantesDESSantanaSp.Registro_Item_Servico_NF;
                itemServico.ReferenciaNF = servicoPrestado.Referencia;
                itemServico.Quantidade = movimentoServico.Qtd;
                itemServico.Unidade = movimentoServico.UnitMsr;
                itemServico.Descricao = movimentoServico.Descricao;
                itemServico.ValorUnitarioTipo = movimentoServico.ValorUnitario;

                servicoPrestado.NotasDeServicoPrestadoresItemNf.Add(itemServico);
            }
        }

        /// <summary>
        /// Builds one party record per movement from that movement's `Participante`. It reuses the
        /// tomador record-type constant and the tomador field names.
        /// </summary>
        private void DefinirPrestadores(DesSantanaRegistroPrestadorNf servicoPrestado, IGrouping<object, Movimento> movimentoServicoSaida)
        {
            foreach (var itemMovimento in movimentoServicoSaida)
            {
                var tomadorServico = DBTaxOne.CreateObject<DesSantanaRegistroPrestador>();

                tomadorServico.TipoRegistro = ConstantesDESSantanaSp.Registro_Tomador_Servico;
                tomadorServico.CnpjECpf = ObterCnpjOuCpfServicoPrestador(itemMovimento).NoSimbols();
                tomadorServico.Referencia = itemMovimento.Serial.ToString();
                tomadorServico.NomeTomador = itemMovimento.Participante.Nome;
                tomadorServico.InscricaoMunicipal = itemMovimento.Participante.Im;
                tomadorServico.InscricaoEstadualOuRg = itemMovimento.Participante.Ie;
                tomadorServico.Endereco = itemMovimento.Participante.Endereco;
                tomadorServico.Municipio = itemMovimento.Participante.NomeMunicipio;
                tomadorServico.Uf = itemMovimento.Participante.State;
                tomadorServico.Cep = itemMovimento.Participante.Cep.NoSimbols();
                tomadorServico.Email = itemMovimento.Participante.Email;
                tomadorServico.EnderecoDeCobranca = string.Empty;

                servicoPrestado.PrestadoresServico.Add(tomadorServico);
            }
        }

        /// <summary>
        /// Decision order: if a CNPJ is present and `CodigoPais` differs from "1058", it returns
        /// "EXT". Otherwise it returns the CNPJ when present, else the CPF, and "SEM" when both are
        /// empty. A participant with only a CPF is never turned into "EXT", whatever its country.
        /// Callers strip symbols from the result.
        /// </summary>
        private string ObterCnpjOuCpfServicoPrestador(Movimento prestador)
        {
            var ehJuridica = !string.IsNullOrEmpty(prestador.Participante.Cnpj);
            if (ehJuridica && prestador.Participante.CodigoPais != "1058")
            {
                return "EXT";
            }

            var cnpjOuCpf = ehJuridica ? prestador.Participante.Cnpj : prestador.Participante.Cpf;

            if (string.IsNullOrEmpty(cnpjOuCpf))
            {
                return "SEM";
            }

            return cnpjOuCpf;
        }

        /// <summary>
        /// Same rules as `ObterCnpjOuCpfServicoPrestador`, applied to `_entidade`, with the country
        /// compared against "BR". For example, a CNPJ present with `Pais` "BR" returns the CNPJ.
        /// </summary>
        private string ObterCnpjOuCpfServicoTomador()
        {
            var ehJuridica = !string.IsNullOrEmpty(_entidade.CNPJ);
            if (ehJuridica && _entidade.Pais != "BR")
            {
                return "EXT";
            }

            var cnpjOuCpf = ehJuridica ? _entidade.CNPJ : _entidade.CPF;

            if (string.IsNullOrEmpty(cnpjOuCpf))
            {
                return "SEM";
            }

            return cnpjOuCpf;
        }

        /// <summary>
        /// Checks the document's `U_TX_OrigemIbge` in the company database's OPCH table first:
        /// "3547304" maps to "1" and "9999999" maps to "5". Any other value, or no row at all,
        /// falls back to the entity's `MunicipioCodigoIBGE` with the same mapping. If neither
        /// matches, the result is "2".
        /// </summary>
        private string ObterLocalPrestacaoEntrada(IGrouping<dynamic, Movimento> movimentoServico, string companyDb)
        {
            var docEntry = movimentoServico.Key.DocEntry;
            var consultaIbgeFornecedor = $@"
                select

                    [OPCH].[U_TX_OrigemIbge]

                from [{companyDb}]..[OPCH]

                where [OPCH].[DocEntry] = '{docEntry}'

                ";

            // Only the first column of the first row is read. Both checks below convert that same
            // cell with `To<string>`.
            var tableadpterDoc = Connection.Instance.SqlServerQuery(consultaIbgeFornecedor.ConvertSql());

            if (tableadpterDoc != null && tableadpterDoc.Rows.Count > 0)
            {
                if (tableadpterDoc.Rows[0][0].To<string>() == "3547304")
                {
                    return "1";
                }

                if (tableadpterDoc.Rows[0][0].To<string>() == "9999999")
                {
                    return "5";
                }
            }

            if(_entidade.MunicipioCodigoIBGE == "3547304")
            {
                return "1";
            }

            if (_entidade.MunicipioCodigoIBGE == "9999999")
            {
                return "5";
            }

            return "2";
        }

        /// <summary>
        /// Three sources are tried in order, each using the same "3547304"→"1" and "9999999"→"5"
        /// mapping. First the `IbgeCodeOperation` of the document loaded by `CarregarDoc`, then
        /// OINV's `U_TX_OrigemIbge`, then the first partner's `OrigemIbge`. An empty partner list
        /// makes `FirstOrDefault` return null, so the result falls through to "2".
        /// </summary>
        private string ObterLocalPrestacaoSaida(IGrouping<dynamic, Movimento> movimentoServico, string companyDb, List<Participante> parceiro)
        {
            var docEntry = movimentoServico.Key.DocEntry;
            // `CarregarDoc` returns a blank `Doc` rather than null when no document matches, so
            // the lookup result can be dereferenced here.
            var fonteDados = CarregarDoc(movimentoServico);
            if (fonteDados.IbgeCodeOperation.ToString() == "3547304")
            {
                return "1";
            }

            if (fonteDados.IbgeCodeOperation.ToString() == "9999999")
            {
                return "5";
            }

            var consultaIbgeFornecedor = $@"
                select

                    [OINV].[U_TX_OrigemIbge]

                from [{companyDb}]..[OINV]

                where [OINV].[DocEntry] = '{docEntry}'

                ";

            // Evaluated only when the loaded document's code matched neither value above.
            var travnfdocabrc = Connection.Instance.SqlServerQuery(consultaIbgeFornecedor.ConvertSql());

            if (travnfdocabrc != null && travnfdocabrc.Rows.Count > 0)
            {
                if (travnfdocabrc.Rows[0][0].To<string>() == "3547304")
                {
                    return "1";
                }

                if (travnfdocabrc.Rows[0][0].To<string>() == "9999999")
                {
                    return "5";
                }
            }

            if(parceiro.Select(c => c.OrigemIbge).FirstOrDefault() == "3547304")
            {
                return "1";
            }

            if (parceiro.Select(c => c.OrigemIbge).FirstOrDefault() == "9999999")
            {
                return "5";
            }

            return "2";
        }

        /// <summary>
        /// Filters by `DocEntry` and by `DocType` equal to the group key's `ObjType`. It takes the
        /// first match, or a blank `Doc` when nothing is found. Only exit groups carry `ObjType` in
        /// their key.
        /// </summary>
        private static Doc CarregarDoc(IGrouping<dynamic, Movimento> movEntrada)
        {
            var doc = DBTaxOne.CreateObject<Doc>();

            var queryDoc = new TableQuery(doc, false);

            queryDoc.Where.Add(new QueryParam(doc.Collumns[Doc.FieldsName.DocEntry], movEntrada.Key.DocEntry));
            queryDoc.Where.Add(new QueryParam(doc.Collumns[Doc.FieldsName.DocType], eCondition.Equals, movEntrada.Key.ObjType));

            var fonteDados = doc.FillCollection(queryDoc)
                .FirstOrDefault() ?? new Doc();
            return fonteDados;
        }

        /// <summary>
        /// The key values are dynamic, so these comparisons are bound at run time. Rules: a due
        /// date equal to the issue date gives "001" whatever the installment count; one installment
        /// gives "253"; more than one gives the count itself, so 3 gives "3"; any other count, such
        /// as 0, gives "000".
        /// </summary>
        private string ObterCodigoDeVencimento(IGrouping<dynamic, Movimento> movimentoServico)
        {
            var vencimento = movimentoServico.Key.DocDueDate;
            var emissao = movimentoServico.Key.DocDate;
            var numeroDeParcelas = movimentoServico.Key.NumeroDeParcelas;

            if (vencimento == emissao)
            {
                return "001";
            }

            if (numeroDeParcelas == 1 && vencimento != emissao)
            {
                return "253";
            }

            if (numeroDeParcelas > 1) 
            {
                return numeroDeParcelas.ToString();
            }

            return "000";
        }

        /// <summary>
        /// Reads `U_B1SYS_FedServC` for the item from OITM in the given company database. Single
        /// quotes in the item code are doubled before being embedded. A null item code embeds an
        /// empty literal. The method returns the first row's first column, or null when no row
        /// comes back.
        /// </summary>
        public string ObterCodigoDeServicoFederal(string companyDb, string itemCode)
        {
            var consultaItensNota = $@"
                select

                    [OITM].[U_B1SYS_FedServC]

                from [{companyDb}]..[OITM]

                where [OITM].[ItemCode] = '{itemCode?.Replace("'", "''")}'

                ";

            var tableadpterDoc = Connection.Instance.SqlServerQuery(consultaItensNota.ConvertSql());

            if (tableadpterDoc != null && tableadpterDoc.Rows.Count > 0)
            {
                return tableadpterDoc.Rows[0][0].To<string>();
            }
            
            return null;
        }

        private List<Movimento> ObterNotasServicoEntrada(DesSantanaSpEscrituracao desSantanaEscrituracao)
        {
            // Reads all entry movements for the entity between the bookkeeping's start and end
            // dates, then filters them in memory.
            var movimentos = _movimentoRepositorio.GetAll(desSantanaEscrituracao.EntidadeId, IndicadorOperacaoEnum.Entrada,
                        desSantanaEscrituracao.DataInicial, desSantanaEscrituracao.DataFinal);

            // Keeps models "3A", "03", "3B" and "99".
            var movtos = movimentos.Where(c => c.Model == "3A" || c.Model == "03" || c.Model == "3B" || c.Model == "99").ToList();

            // Also keeps model "55" movements with CFOP "2933" and state "DF". They are appended
            // after the others, so their notes come last. No movement can be in both lists because
            // the models differ.
            var CteDftrans = movimentos.Where(c => c.Model == "55" && c.Cfop == "2933" && c.Estado == "DF").ToList();

            movtos.AddRange(CteDftrans);

            return movtos;
        }

        private List<Movimento> ObterNotasServicoSaida(DesSantanaSpEscrituracao desSantanaEscrituracao)
        {
            // Exit movements use the same model filter as entries plus model "17". There is no
            // model "55" case here.
            return _movimentoRepositorio.GetAll(desSantanaEscrituracao.EntidadeId, IndicadorOperacaoEnum.Saida,
                desSantanaEscrituracao.DataInicial, desSantanaEscrituracao.DataFinal).Where(c => c.Model == "3A" || c.Model == "03" || c.Model == "3B" || c.Model == "99" || c.Model == "17").ToList();
        }

        /// <summary>
        /// The code depends only on the entity's company database and the item code.
        /// </summary>
        private string ObterCodigoServico(SettingEntityEnv configuracao, string codigoItem)
        {
            return ObterCodigoDeServicoFederal(_entidade.CompanyDb, codigoItem);
        }

        /// <summary>
        /// Returns the first setting stored for the entity, or a new empty `SettingEntityEnv` when
        /// none exists, so callers never get null from the lookup.
        /// </summary>
        private SettingEntityEnv ObterConfiguracaoNFSE(int entidadeId)
        {
            var setting = DBTaxOne.CreateObject<SettingEntityEnv>();

            var queryDoc = new TableQuery(setting, false);

            queryDoc.Where.Add(new QueryParam(setting.Collumns[SettingEntityEnv.FieldsName.EntityId], eCondition.Equals, entidadeId));

            var fonteDados = setting.FillCollection(queryDoc)
                .FirstOrDefault() ?? new SettingEntityEnv();
            return fonteDados;
        }

        /// <summary>
        /// Loads every participant of the current entity and filters them in memory by the group
        /// key's `CardCode`. It requires `_entidade` to be set.
        /// </summary>
        public List<Participante> GetParceiros(IGrouping<dynamic, Movimento> movimentoServico)
        {
            return _participanteRepository.GetAll(_entidade.ID).Where(c => c.CardCode == movimentoServico.Key.CardCode).ToList();
        }
    }
}
