/*
 * Builds the Jundiaí DES interface records for one escrituração from the entity's incoming service
 * movements in its date range. CarregarRegistrosEscrituracao drives the run: it loads the entity,
 * caches its participants, drops the existing layout interfaces, builds a new one and persists the
 * escrituração. Movements are grouped per document header. Each group becomes a "T" record when
 * its country key is "1058" and an "F" record otherwise. The helpers fill each record's fields
 * from the business partner, the document, the NFS-e settings and the service-code tables of the
 * entity's company database. Most helpers read _entidade, so DefinirEntidade has to run before
 * them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obberel.DI.B1;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Helpers;
using Obberel.DI.SqlDialects;
using Obberel.DI.UserQueries;
using GaldeZa.DI.DES.DesJundiai.Arquivo;
using GaldeZa.DI.DES.DesJundiai.Dominio;
using GaldeZa.DI.DES.DesJundiai.Dominio.TomadorLayoutInterface;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Nfse;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.B1_UI.Controllers;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Helpers;
using GaldeZa.DI.Sped.Repositories;
using GaldeZa.DI.Servicos;
using GaldeZa.Tipos;
using System.Text.RegularExpressions;
using GaldeZa.DI.General;

namespace GaldeZa.DI.DES.DesJundiai.Infra
{
    /// <summary>
    /// One instance keeps _entidade and _participantes between calls, so each
    /// CarregarRegistrosEscrituracao run overwrites what the previous run loaded.
    /// </summary>
    public class DesJundiaiServico
    {
        /// <summary>
        /// Set from the constructor argument or a new ParticipanteRepository; CarregarParceiros and
        /// GetParceiros read participants through it.
        /// </summary>
        private readonly IParticipanteRepository _participanteRepository;
        /// <summary>
        /// Returns the movements of an entity for one direction and date range;
        /// ObterNotasServicoEntrada and ObterNotasServicoSaida filter them further by model.
        /// </summary>
        private readonly MovimentoRepositorio _movimentoRepositorio = new MovimentoRepositorio();
        /// <summary>
        /// Starts empty, so a CardCode lookup before CarregarParceiros runs finds nothing and falls
        /// back to a new Participante.
        /// </summary>
        private List<Participante> _participantes = new List<Participante>();
        /// <summary>
        /// Set by DefinirEntidade; ID, CompanyDb, MunicipioDescricao and MunicipioCodigoIBGE are
        /// read from it throughout, so any helper called before it is set dereferences null.
        /// </summary>
        private Entidade _entidade;
        private readonly IParticipanteRepository participanteRepository;

        /// <summary>
        /// Omitting the argument or passing null makes the service create its own
        /// ParticipanteRepository.
        /// </summary>
        public DesJundiaiServico(IParticipanteRepository participanteRepository = null)
        {
            _participanteRepository = participanteRepository ?? new ParticipanteRepository();
        }

        #region Salvar

        /// <summary>
        /// Saves the escrituração and then calls GetByKey on the same object, so the reload runs
        /// only after the save has completed.
        /// </summary>
        public void SalvarDesSantanaSpEscrituraca(DesJundiaiEscrituracao desJundiaiEscrituracao)
        {
            DBGaldeZa.Save(desJundiaiEscrituracao);
            desJundiaiEscrituracao.GetByKey();
        }

        #endregion

        #region CarregarRegistros

        /// <summary>
        /// The order matters: CarregarParceiros reads _entidade.ID, so the entity loads first. Old
        /// layout interfaces are removed before the new one is attached, so a reload replaces the
        /// earlier result instead of appending to it. Update runs last and persists the new state.
        /// </summary>
        public void CarregarRegistrosEscrituracao(DesJundiaiEscrituracao desJundiaiEscrituracao)
        {
            DefinirEntidade(desJundiaiEscrituracao);
            CarregarParceiros();
            RemoverRegistrosAnteriores(desJundiaiEscrituracao);
            DefinirLayoutInterface(desJundiaiEscrituracao);
            desJundiaiEscrituracao.Update();
        }

        private void RemoverRegistrosAnteriores(DesJundiaiEscrituracao desJundiaiEscrituracao)
        {
            // Each stored layout interface is removed before the in-memory list is cleared, so the
            // one added by DefinirTomadores is the only one left.
            desJundiaiEscrituracao.LayoutInterface.ForEach(c => c.Remove());
            desJundiaiEscrituracao.LayoutInterface.ForEach(c => c.Remove());
            desJundiaiEscrituracao.LayoutInterface.Clear();
            desJundiaiEscrituracao.LayoutInterface.Clear();
        }

        private void DefinirEntidade(DesJundiaiEscrituracao desJundiaiEscrituracao)
        {
            // Loads the entity by the escrituração's EntidadeId from the "Entidade" table; every
            // later step reads this result.
            _entidade = DBGaldeZa.GetByKey<Entidade>(desJundiaiEscrituracao.EntidadeId, "Entidade");
        }

        private void CarregarParceiros()
        {
            // Loads the whole participant list for the entity once per run; later lookups filter
            // this cache by CardCode instead of querying again.
            _participantes = _participanteRepository.GetAll(_entidade.ID);
        }

        private void DefinirLayoutInterface(DesJundiaiEscrituracao desJundiaiEscrituracao)
        {
            // A fresh layout interface is created on every load; DefinirTomadores fills it and
            // attaches it to the escrituração.
            var layoutInterface = DBGaldeZa.CreateObject<Dominio.LayoutInterface.DesJundiaiLayoutInterface>();
            DefinirTomadores(layoutInterface, desJundiaiEscrituracao);
        }

        #endregion

        #region Preencher

        private void DefinirTomadores(Dominio.LayoutInterface.DesJundiaiLayoutInterface layoutInterface,
            DesJundiaiEscrituracao desJundiaiEscrituracao)
        {
            // Each group stands for one document: lines that share every listed header value
            // collapse into a single record, and ValorMercadoria is summed across them. Item,
            // Descricao and Cfop are part of the key. For example, a document with two lines for
            // different items gives two groups and therefore two records with the same Serial.
            var movimentosServicoEntradaAgrupado = ObterNotasServicoEntrada(desJundiaiEscrituracao).GroupBy(c => new
            {
                c.NfRef, c.DocDate, c.PrestadorServico, c.Cnpj, c.DocDueDate, c.DocEntry, c.SeriesStr
                , c.Serial, c.SerialNfse, c.Cfop, c.InscrEstadual, c.Endereco, c.Municipio, c.Estado, c.Cep
                , c.Email, c.CardCode, c.CodIBGE, c.UnitMsr, c.Descricao, c.NumeroDeParcelas, c.SimplesNacional
                , c.ValorIss, c.Situacao, c.ValorIssIsentas, c.Item, c.InscrMunicipal, c.ObjType, c.OrigemIbge, c.Entidade
                , c.Pais, c.CardName
            });
            // Both calls add to the same layoutInterface, which is attached to the escrituração
            // only after both have run.
            DefinirTomadorDePrestadorResidentePaisComNota(layoutInterface,movimentosServicoEntradaAgrupado);
            DefinirTomadorPrestadorResidenteForaDoPaisComNota(layoutInterface,movimentosServicoEntradaAgrupado);
            desJundiaiEscrituracao.LayoutInterface.Add(layoutInterface);
        }

        private void DefinirTomadorPrestadorResidenteForaDoPaisComNota(Dominio.LayoutInterface.DesJundiaiLayoutInterface layoutInterface,
            IEnumerable<IGrouping<dynamic, Movimento>> movimentosServicoEntradaAgrupado)
        {
            // The NFS-e configuration is read once per call and reused for every group's
            // service-code lookup.
            var configuracaoNfse = ObterConfiguracaoNFSE(_entidade.ID);

            // Every group whose Pais key is not exactly "1058" lands here, including groups with
            // an empty or null Pais.
            foreach (var movimentoServico in movimentosServicoEntradaAgrupado.Where(c => c.Key.Pais != "1058" ))
            {
                // Queries the company database once per group, so the cost grows with the number
                // of documents rather than with the number of partners.
                var parceiro = GetParceiroDeNegocio(_entidade.CompanyDb, movimentoServico.Key.CardCode);
                var tomadorResidenteNotaForaDoPais = DBGaldeZa.CreateObject<DesJundiaiTomadorResidenteForaComNota>();
                tomadorResidenteNotaForaDoPais.Registro = "F";
                tomadorResidenteNotaForaDoPais.NumeroNotaFiscalInicial = movimentoServico.Key.Serial;
                tomadorResidenteNotaForaDoPais.SerieNotaFiscal = movimentoServico.Key.SeriesStr;
                tomadorResidenteNotaForaDoPais.DataEmissaoNotaFiscal = movimentoServico.Key.DocDate;
                tomadorResidenteNotaForaDoPais.TipoNotaFiscal = ObterTipoNotaFiscal(movimentoServico);
                // Sums the merchandise value of all lines in the group; for example, lines of 100
                // and 50 give 150.
                tomadorResidenteNotaForaDoPais.ValorNotaFiscal = movimentoServico.Sum(c => c.ValorMercadoria);
                tomadorResidenteNotaForaDoPais.ServicoEmpresa = ObterCodigoServicoAtividade(movimentoServico, configuracaoNfse);
                tomadorResidenteNotaForaDoPais.SiglaPais = ObterSiglaPais(movimentoServico);
                tomadorResidenteNotaForaDoPais.NomeEmpresa = parceiro.Nome;
                tomadorResidenteNotaForaDoPais.InformacoesGeraisEmpresa = string.Empty;
                // Gives "D" or "F" from the purchase document's origin code, falling back to the
                // entity's municipality code.
                tomadorResidenteNotaForaDoPais.LocalPrestacaoServico = ObterLocalPrestacaoEntrada(movimentoServico,_entidade.CompanyDb);
                tomadorResidenteNotaForaDoPais.DocEntry = movimentoServico.Key.DocEntry;
                tomadorResidenteNotaForaDoPais.ObjType = movimentoServico.Key.ObjType;
                layoutInterface.TomadorResidenteForaComNota.Add(tomadorResidenteNotaForaDoPais);
            }
        }

        private void DefinirTomadorDePrestadorResidentePaisComNota(Dominio.LayoutInterface.DesJundiaiLayoutInterface layoutInterface,
            IEnumerable<IGrouping<dynamic, Movimento>> movimentosServicoEntradaAgrupado)
        {
            var configuracaoNfse = ObterConfiguracaoNFSE(_entidade.ID);
            var tipoLogradouro = DBGaldeZa.GetAll<AddressType>().ToList();
            // The country check is the reverse of the one in
            // DefinirTomadorPrestadorResidenteForaDoPaisComNota, so every group goes into exactly
            // one of the two record lists.
            foreach (var movEntrada in movimentosServicoEntradaAgrupado.Where(c => c.Key.Pais == "1058"))
            {
                var parceiro = GetParceiroDeNegocio(_entidade.CompanyDb, movEntrada.Key.CardCode);

                // Falls back to an empty Participante when the partner is missing from the cache,
                // so reading Ie below cannot hit a null reference.
                var parceiroView = _participantes.FirstOrDefault(c => c.CardCode == movEntrada.Key.CardCode) ?? new Participante();
                var tomadorResidentePais = DBGaldeZa.CreateObject<DesJundiaiTomadorResidentePaisComNota>();
                tomadorResidentePais.Registro                              = "T";
                tomadorResidentePais.NumeroNotaFiscalInicial               = movEntrada.Key.Serial;
                tomadorResidentePais.SerieNotaFiscal                       = movEntrada.Key.SeriesStr;
                tomadorResidentePais.DataEmissaoNotaFiscal                 = movEntrada.Key.DocDate;
                tomadorResidentePais.TipoNotaFiscal                        = ObterTipoNotaFiscal(movEntrada);
                tomadorResidentePais.ValorNotaFiscal                       = movEntrada.Sum(c => c.ValorMercadoria);
                tomadorResidentePais.ServicoPrestado                       = ObterCodigoServicoAtividade(movEntrada, configuracaoNfse);
                // The choice compares the participant's Cnpj with string.Empty only. An empty Cnpj
                // selects Fisico; any other value, null included, selects Juridica.
                tomadorResidentePais.Prestador                             = movEntrada.First().Participante.Cnpj != string.Empty ? DesJundiaiEnum.Pessoa.Juridica.To<int>() : DesJundiaiEnum.Pessoa.Fisico.To<int>();
                // Gives "S" only when the entity's municipality description equals "Jundiai"
                // exactly; a different case or an accented spelling gives "N".
                tomadorResidentePais.PrestadorEstabelcidoNoMunicipio       = _entidade.MunicipioDescricao == "Jundiai" ? "S" : "N";
                tomadorResidentePais.RazaoSocialPrestador                  = parceiro.Nome;
                tomadorResidentePais.InscricaoMunicipalPrestador           = movEntrada.First().Participante.Im.MaxLength(10);
                // Reads the municipal registration again only when it has at least 10 characters,
                // passing start 10 and length 2 to SubstringOrEmpty; shorter values give an empty
                // string.
                tomadorResidentePais.InscriMunicipal = movEntrada.First().Participante.Im.Count() >= 10 ? movEntrada.First().Participante.Im.SubstringOrEmpty(10, 2) : string.Empty;
                // The helper may return "EXT" or "SEM" instead of a number; NoSimbols is applied
                // to the returned value in every case.
                tomadorResidentePais.CnpjOuCpfPrestador                    = ObterCnpjOuCpfServicoPrestador(movEntrada).NoSimbols();
                // Gives "N" when the group carries a state registration and "S" when that key is
                // null or empty.
                tomadorResidentePais.PrestadorIsentoInscricaoEstadual      = !string.IsNullOrEmpty(movEntrada.Key.InscrEstadual) ? "N" : "S";
                // Takes the state registration from the cached participant instead of the group
                // key; a partner missing from the cache gets the empty participant's Ie.
                tomadorResidentePais.InscricaoEstadualPrestador            = parceiroView.Ie;
                tomadorResidentePais.CepLogradouroPrestador                = parceiro.CEP;
                tomadorResidentePais.TipoLogradouroPrestador               = parceiro.TipoLogradouro;
                tomadorResidentePais.TituloLogradouroPrestador             = string.Empty;
                tomadorResidentePais.LogradouroPrestador                   = parceiro.Logradouro;
                tomadorResidentePais.ComplementoLogradouroPrestador        = parceiro.Complemento;
                tomadorResidentePais.NumeroLogradouroPrestador             = parceiro.NumeroImovel;
                tomadorResidentePais.BairroLogradourodoPrestador           = parceiro.Bairro;
                tomadorResidentePais.EstadoLogradouroPrestador             = parceiro.Estado; 
                tomadorResidentePais.CidadeLogradouro                      = parceiro.Cidade;
                tomadorResidentePais.LocalPrestacaoServico                 = ObterLocalPrestacaoEntrada(movEntrada,_entidade.CompanyDb);
                tomadorResidentePais.PrestadorOptante                      = ObterPrestadorOptante(movEntrada);
                // Uses the entity-wide Simples Nacional ISS rate from the NFS-e settings, so every
                // group of the same entity gets the same rate.
                tomadorResidentePais.AliquotaSimplesNacional               = ObterAliquotaSimples(movEntrada);
                tomadorResidentePais.DocEntry                              = movEntrada.Key.DocEntry;
                tomadorResidentePais.ObjType                               = movEntrada.Key.ObjType;
                layoutInterface.TomadorResidentePaisComNota.Add(tomadorResidentePais);

            }
        }

        #endregion

        #region ObterLista

        private List<Movimento> ObterNotasServicoEntrada(DesJundiaiEscrituracao desJundiaiEscrituracao)
        {
            // Incoming movements of the entity between DataInicial and DataFinal; the filters
            // below keep only service documents.
            var movimentoEntrada = _movimentoRepositorio.GetAll(
                desJundiaiEscrituracao.EntidadeId,
                IndicadorOperacaoEnum.Entrada,
                desJundiaiEscrituracao.DataInicial,
                desJundiaiEscrituracao.DataFinal);
            // Because && binds tighter than ||, the municipality check applies only to model "99".
            // Models "3A", "03" and "3B" are kept whatever the participant's municipality.
            var nfse = movimentoEntrada.Where(c => c.Model == "3A" || c.Model == "03" || c.Model == "3B" ||
                                                   c.Model == "99" && c.Participante.CodigoMunicipio != "3525904").ToList();
            // Also keeps model "55" documents, but only those with CFOP "2933" and state "DF".
            // They are appended after the service documents, and no movement can match both
            // filters because the models differ.
            var nf = movimentoEntrada.Where(c => c.Model == "55" && c.Cfop == "2933" && c.Estado == "DF").ToList();
            nfse.AddRange(nf);
            return nfse;
        }

        private List<Movimento> ObterNotasServicoSaida(DesJundiaiEscrituracao desJundiaiEscrituracao)
        {
            // Outgoing movements of the entity in the period with models "3A", "03", "3B", "99" or
            // "17"; no municipality filter applies.
            return _movimentoRepositorio.GetAll(
                    desJundiaiEscrituracao.EntidadeId,
                    IndicadorOperacaoEnum.Saida,
                    desJundiaiEscrituracao.DataInicial,
                    desJundiaiEscrituracao.DataFinal)
                .Where(c => c.Model == "3A" || c.Model == "03" || c.Model == "3B" || c.Model == "99" || c.Model == "17")
                .ToList();
        }

        #endregion

        #region Obter

        /// <summary>
        /// Builds the partner view from three reads on the given company database: the partner row
        /// with its two user fields, the first fiscal-ID row, and the default bill-to address. A
        /// missing source leaves the matching fields empty rather than null, except SitEspResp and
        /// SimplesNacional, which stay null when the partner row is missing.
        /// </summary>
        public ParceiroDeNegocioDesJundiai GetParceiroDeNegocio(string companyDB, string CardCode)
        {
            var businessPartner = new Obberel.DI.B1.BusinessPartners.BusinessPartner(companyDB);
            var query = new Obberel.DI.TableQuery(businessPartner);
            var uSitResp = new Obberel.DI.TableAdapterField("U_TX_SitResp","Situação Esp. de Responsabilidade");
            var uSN = new Obberel.DI.TableAdapterField("U_TX_SN","Simples Nacional");
            query.Where.Add(new Obberel.DI.QueryParam(businessPartner.Collumns[Obberel.DI.B1.BusinessPartners.BusinessPartner.FieldsName.CardCode], CardCode));
            query.Fields.Add(uSitResp);
            query.Fields.Add(uSN);
            var data = businessPartner.GetData(query);
            // When no partner row is found, row is null, and each read below uses ?. so it falls
            // back instead of throwing.
            var row = data.Rows.Count > 0 ? data.Rows[0] : null;
            // The partner's default bill-to address name picks which address
            // GetBusinessPartnerAddress returns.
            var billToDef = row?[Obberel.DI.B1.BusinessPartners.BusinessPartner.FieldsName.BillToDef]?.ToString(); ;
            var partnerFiscalId = new BusinessPartnerFiscalID(companyDB);
            query = new Obberel.DI.TableQuery(partnerFiscalId);
            query.Where.Add(new Obberel.DI.QueryParam(partnerFiscalId.Collumns[Obberel.DI.B1.BusinessPartners.BusinessPartnerFiscalID.FieldsName.CardCode], CardCode));
            // Only the first fiscal-ID row for the CardCode is used; with none, CNPJ, CPF and
            // municipal registration become empty strings.
            partnerFiscalId = partnerFiscalId.FillCollection<BusinessPartnerFiscalID>(query)
                .FirstOrDefault();

            var adress = B1Helper.GetBusinessPartnerAddress(CardCode, billToDef,Obberel.DI.B1.BusinessPartners.eAdresType.bo_BillTo, companyDB);
            var parceiro = new ParceiroDeNegocioDesJundiai
            {
                InscricaoMunicipal    = partnerFiscalId?.TaxId3 ?? string.Empty,
                CNPJ                  = partnerFiscalId?.TaxId0 ?? string.Empty,
                CPF                   = partnerFiscalId?.TaxId4 ?? string.Empty,
                Logradouro            = adress?.Street          ?? string.Empty,

            };
            parceiro.Nome            = row?[Obberel.DI.B1.BusinessPartners.BusinessPartner.FieldsName.CardName]?.ToString()?? string.Empty;
            parceiro.NumeroImovel    = adress?.StreetNo        ?? string.Empty;
            parceiro.Complemento     = adress?.StreetNo        ?? string.Empty;
            parceiro.Bairro          = adress?.Block           ?? string.Empty;
            parceiro.Cidade          = adress?.City            ?? string.Empty;
            parceiro.Pais            = adress?.Country         ?? string.Empty;
            parceiro.Estado          = adress?.State           ?? string.Empty;
            // When adress is null, the ?. short-circuits the whole chain and CEP becomes an empty
            // string.
            parceiro.CEP             = adress?.ZipCode.NoSimbols()??string.Empty; ;
            // Concatenates Phone2 and then Phone1 with no separator; C# string concatenation
            // treats null as empty, so a missing row gives "".
            parceiro.Telefone        = row?[Obberel.DI.B1.BusinessPartners.BusinessPartner.FieldsName.Phone2]?.ToString() +
                                       row?[Obberel.DI.B1.BusinessPartners.BusinessPartner.FieldsName.Phone1]?.ToString();
            parceiro.Email           = row?[Obberel.DI.B1.BusinessPartners.BusinessPartner.FieldsName.E_Mail]?.ToString()?? string.Empty;
            parceiro.SitEspResp      = row?["U_TX_SitResp"]?.ToString();
            parceiro.SimplesNacional = row?["U_TX_SN"]?.ToString();
            parceiro.StreetNo        = adress?.StreetNo ?? string.Empty;
            parceiro.TipoLogradouro  = adress?.AddrType ?? string.Empty;
            return parceiro;

        }

        /// <summary>
        /// Reads only the first movement's participant. A non-empty Cnpj with a country other than
        /// "1058" gives "EXT". A non-empty Cnpj with that country returns the Cnpj. An empty Cnpj
        /// returns the Cpf, or "SEM" when the Cpf is empty as well.
        /// </summary>
        private string ObterCnpjOuCpfServicoPrestador(IGrouping<dynamic, Movimento> Tomador)
        {
            var tomadorUsaCnpj = !string.IsNullOrEmpty(Tomador.First().Participante.Cnpj);

            if (tomadorUsaCnpj && Tomador.First().Participante.CodigoPais != "1058")
            {
                return "EXT";
            }

            var cnpjOuCpf = tomadorUsaCnpj
                ? Tomador.First().Participante.Cnpj
                : Tomador.First().Participante.Cpf;

            return string.IsNullOrEmpty(cnpjOuCpf) ? "SEM" : cnpjOuCpf;
        }

        private string ObterPrestadorOptante(IGrouping<dynamic, Movimento> movEntrada)
        {
            // Gives "S" only when the SimplesNacional key equals 1 or 3; any other value, 2 or 0
            // for example, gives "N".
            if (movEntrada.Key.SimplesNacional == 1 || movEntrada.Key.SimplesNacional == 3)
            {
                return "S";
            }

            return "N";
        }

        /// <summary>
        /// Gives "D" when the document's IbgeCodeOperation or the sales invoice's U_TX_OrigemIbge
        /// equals "3525904". Otherwise the first participant's OrigemIbge decides, and an empty
        /// participant list gives "F".
        /// </summary>
        private string ObterLocalPrestacaoSaida(IGrouping<dynamic, Movimento> movSaida, string companyDb,List<Participante> parceiro)
        {
            var doc = CarregarDoc(movSaida);
            if (doc.IbgeCodeOperation.ToString() == "3525904")
            {
                return "D";
            }
            var query = $@"
                select

                    [OINV].[U_TX_OrigemIbge]

                from [{companyDb}]..[OINV]

                where [OINV].[DocEntry] = '{movSaida.Key.DocEntry}'

                ";
            var dataTable = SBOConnection.Instance.SqlServerQuery(query.ConvertSql());
            // A null result, an empty result and a different origin value all lead to the
            // participant fallback; only a matching origin returns "D" directly.
            if (dataTable == null || dataTable.Rows.Count <= 0 || dataTable.Rows[0][0].To<string>() != "3525904")
            {
                var origemIbge = parceiro.Select(c => c.OrigemIbge).FirstOrDefault();
                
                return origemIbge == "3525904" ? "D" : "F";
            }
            else
            {
                return "D";
            }
        }

        /// <summary>
        /// Matches both DocEntry and DocType, so the same DocEntry in another document type is not
        /// picked up. Returns an empty Doc instead of null when nothing matches, so callers read
        /// default field values.
        /// </summary>
        private static Doc CarregarDoc(IGrouping<dynamic, Movimento> movEntrada)
        {
            var doc = DBGaldeZa.CreateObject<Doc>();
            var query = new Obberel.DI.TableQuery(doc);
            query.Where.Add(new Obberel.DI.QueryParam(doc.Collumns[Doc.FieldsName.DocEntry], movEntrada.Key.DocEntry));
            query.Where.Add(new Obberel.DI.QueryParam(doc.Collumns[Doc.FieldsName.DocType],
                movEntrada.Key.ObjType));
            return doc.FillCollection<Doc>(query).FirstOrDefault() ?? new Doc();
        }

        /// <summary>
        /// Gives "D" when the purchase document's U_TX_OrigemIbge equals "3525904". Otherwise the
        /// entity's municipality code decides: "D" when it equals that value and "F" when it does
        /// not. For example, an empty origin with a matching entity code still gives "D".
        /// </summary>
        private string ObterLocalPrestacaoEntrada(IGrouping<dynamic, Movimento> movimentoServico, string companyDb)
        {
            var query = $@"
                select

                    [OPCH].[U_TX_OrigemIbge]

                from [{companyDb}]..[OPCH]

                where [OPCH].[DocEntry] = '{movimentoServico.Key.DocEntry}'

                ";
            var dataTable = SBOConnection.Instance.SqlServerQuery(query.ConvertSql());
            if (dataTable == null || dataTable.Rows.Count <= 0 || dataTable.Rows[0][0].To<string>() != "3525904")
            {
                if (_entidade.MunicipioCodigoIBGE != "3525904")
                {
                    return "F";
                }

                return "D";
            }

            return "D";
        }

        private int ObterAliquotaSimples(IGrouping<dynamic, Movimento> movEntrada)
        {
            var nfseEntitySetting = DBGaldeZa.CreateObject<SettingEntityEnv>();
            var query = new Obberel.DI.TableQuery(nfseEntitySetting);
            query.Fields.Add(nfseEntitySetting.Collumns[SettingEntityEnv.FieldsName.AlqIssSimplesNacional]);
            query.Where.Add(new Obberel.DI.QueryParam(nfseEntitySetting.Collumns[SettingEntityEnv.FieldsName.EntityId], movEntrada.Key.Entidade));
            // When the entity from the group key has no settings row, an empty SettingEntityEnv is
            // used and its AlqIssSimplesNacional is converted with To<int>.
            return (nfseEntitySetting.FillCollection<SettingEntityEnv>(query).FirstOrDefault() ?? new SettingEntityEnv()).AlqIssSimplesNacional.To<int>();
        }

        /// <summary>
        /// The checks run in a fixed order. The document's TypeOperation 2, 1 or 5 wins first.
        /// Otherwise an ISS value above zero gives Tributada, Situacao "02" gives Cancelada, and
        /// exempt ISS above zero gives Retida. Anything else gives 0. For example, TypeOperation 3
        /// with Situacao "02" and ValorIss 10 gives Tributada, because the ISS check comes before
        /// the cancellation check.
        /// </summary>
        private int ObterTipoNotaFiscal(IGrouping<dynamic, Movimento> movEntrada)
        {
            var doc = CarregarDoc(movEntrada);
            switch (doc.TypeOperation)
            {
                case 2:
                    return DesJundiaiEnum.TipoDaNotaFiscal.Imune.To<int>();
                case 1:
                    return DesJundiaiEnum.TipoDaNotaFiscal.Isenta.To<int>();
                case 5:
                    return DesJundiaiEnum.TipoDaNotaFiscal.SJudicial.To<int>();
            }

            if (movEntrada.Key.ValorIss > 0) return DesJundiaiEnum.TipoDaNotaFiscal.Tributada.To<int>();

            if (movEntrada.Key.Situacao == "02") return DesJundiaiEnum.TipoDaNotaFiscal.Cancelada.To<int>();

            return movEntrada.Key.ValorIssIsentas > 0 ? DesJundiaiEnum.TipoDaNotaFiscal.Retida.To<int>() : 0;
        }

        /// <summary>
        /// Matches the group's item, the configuration's EntityId and any State other than "SP",
        /// and takes the first match. When nothing matches, it returns an empty CodigoServico.
        /// </summary>
        private Servicos.CodigoServico ObterCodigoServico(IGrouping<dynamic, Movimento> movEntrada,
            SettingEntityEnv configuracaoNFSE)
        {
            var codigoServico = DBGaldeZa.CreateObject<Servicos.CodigoServico>();

            var query = new Obberel.DI.TableQuery(codigoServico);
            query.Fields.Add(codigoServico.Collumns[Servicos.CodigoServico.FieldsName.NumeroCodigoServico]);
            
            query.Where.Add(new Obberel.DI.QueryParam(codigoServico.Collumns[Servicos.CodigoServico.FieldsName.ItemCode],
                movEntrada.Key.Item));

            query.Where.Add(new Obberel.DI.QueryParam(codigoServico.Collumns[Servicos.CodigoServico.FieldsName.EntidadeId],
                configuracaoNFSE.EntityId));
            
            query.Where.Add(new Obberel.DI.QueryParam(codigoServico.Collumns[Servicos.CodigoServico.FieldsName.State],
                Obberel.DI.eCondition.NotEquals, "SP"));

            return codigoServico.FillCollection<Servicos.CodigoServico>(query).FirstOrDefault() ?? new Servicos.CodigoServico();
        }

        private string ObterSiglaPais(IGrouping<dynamic, Movimento> movEntrada)
        {
            var generator = SqlDialectFactory.Generator;
            var table = generator.MakeFullTableName(_entidade.CompanyDb, "OCRY");
            // Keeps only the digits of the first participant's country code, so "A12B" becomes
            // "12" and a null code becomes an empty string.
            var codigoPais = new string((movEntrada.First().Participante.CodigoPais ?? string.Empty).Where(char.IsDigit).ToArray());
            var query = $"Select {generator.SetQuote("Code")} From {table} {$"where[CntCodNum] = {codigoPais}".ConvertSql()}";
            // Returns the OCRY Code whose CntCodNum equals those digits, as a single scalar.
            var returnScalar = SBOConnection.Instance.SqlExecuteScalar<string>(query);
            return returnScalar;
        }


        private string ObterCodigoServicoAtividade(IGrouping<dynamic, Movimento> movimentoServicoEntrada,
            SettingEntityEnv configuracaoNFSE)
        {
            // The activity number comes from the first service-code row found for the group's item
            // and the entity.
            var codigoAtividade = ObterCodigoServico(movimentoServicoEntrada, configuracaoNFSE).NumeroCodigoAtividade
                .ToString();
            var regex = new Regex(@"[/ ]");
            // Splits on slashes and spaces. For example, "7.02 / 1401" gives the pieces "7.02",
            // "", "" and "1401".
            var list = codigoAtividade.Split(regex);
           

            // Keeps the last piece when it is not empty, so "7.02 / 1401" becomes "1401". A value
            // ending in a space or slash has an empty last piece and is returned whole.
            return string.Join(string.Empty, list.LastOrDefault()) != string.Empty
                ? string.Join(string.Empty, list.LastOrDefault())
                : codigoAtividade;
        }

        /// <summary>
        /// Returns the first NFS-e settings row for the entity, or an empty SettingEntityEnv when
        /// there is none, so callers never receive null.
        /// </summary>
        private SettingEntityEnv ObterConfiguracaoNFSE(int entidadeId)
        {
            var nfseEntitySetting = DBGaldeZa.CreateObject<SettingEntityEnv>();
            var query = new Obberel.DI.TableQuery(nfseEntitySetting);
            query.Where.Add(new Obberel.DI.QueryParam(nfseEntitySetting.Collumns[SettingEntityEnv.FieldsName.EntityId],
                entidadeId));
            return (nfseEntitySetting.FillCollection<SettingEntityEnv>(query).FirstOrDefault() ?? new SettingEntityEnv());
        }

        public List<Participante> GetParceiros(IGrouping<dynamic, Movimento> movimentoServico)
        {

            // Queries the repository again instead of reading the _participantes cache and keeps
            // the entries whose CardCode matches the group's CardCode; this still requires
            // _entidade to be set.
            var participantes = _participanteRepository.GetAll(_entidade.ID).Where(c => c.CardCode == movimentoServico.Key.CardCode).ToList();
            return participantes;
        }

        #endregion
    }
}
