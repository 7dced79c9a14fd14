/*
 * Builds NFTS lote files from incoming service movements and reads their return files.
 * GetNotaServico lists a period's service notes that are not yet stored, and FillLoteByRvs saves
 * the chosen notes under a LoteNfts. One of the three ProcessarLote methods then turns a lote's
 * records into header, detail and trailer objects, which a FileHelpers MultiRecordEngine writes as
 * a fixed-width file, and marks the lote as awaiting return. ProcessReturn later checks a return
 * file and marks the lote authorized. The version 28 path keeps running totals in instance fields,
 * so the details must be built before the trailer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using FileHelpers;
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.BusinessPartners;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.ModelosFiscais;
using GaldeZa.DI.NFTS.Envio;
using GaldeZa.DI.NFTS.EnvioVersao24;
using GaldeZa.DI.NFTS.EnvioVersao28;
using GaldeZa.DI.NFTS.ObjectTypes;
using GaldeZa.DI.NFTS.RetornoVersao24;
using GaldeZa.DI.NFTS.Service;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;
using Item = Obberel.DI.B1.Itens.Item;
using ServiceCodeTable = Obberel.DI.B1.Itens.ServiceCodeTable;

namespace GaldeZa.DI.NFTS
{
    /// <summary>
    /// The class keeps little state between calls. It stores the period chosen by GetNotaServico
    /// and the version 28 running totals. Every other value is loaded per call from DBTaxOne, the
    /// movement repository, B1Helper or direct SQL against the company database.
    /// </summary>
    public class ServiceNfts
    {
        /// <summary>
        /// Eight-character municipal registration written when no match is found. It goes in the
        /// header when the entity is outside CODIGO_MUNICIPIO_SP, and in the provider registration
        /// when the partner is not matched to the municipality.
        /// </summary>
        private const string INSCRICAO_PADRAO_PARA_FORA_DO_MUNICIPIO_SP = "00000000";
        /// <summary>
        /// Compared with Entidade.Municipio to choose the header registration. As the string
        /// "5344", it is also compared with the partner address County in the version 28 detail
        /// records.
        /// </summary>
        private const int CODIGO_MUNICIPIO_SP = 5344;
        /// <summary>
        /// Running totals for the version 28 details. Each ObterRegistro4Versao1/2 call adds to
        /// them, and the trailer builders read them and reset them. One lote must therefore be
        /// finished before another starts on the same instance.
        /// </summary>
        private decimal _valorTotalServicos;
        private decimal _valorTotalDeducao;

        /// <summary>
        /// A single repository shared by every method. Each GetAll call re-reads the incoming
        /// movements of an entity for a date range.
        /// </summary>
        private readonly MovimentoRepositorio _movimentoRepositorio = new MovimentoRepositorio();
        /// <summary>
        /// Name of the user field on purchase invoices that may hold an explicit service code. It
        /// is used both to test that the column exists and as the selected field.
        /// </summary>
        private readonly string _codigoServicoNfts = "U_TX_CodSeNfts";
        /// <summary>
        /// Period chosen by the last GetNotaServico call. Only that method reads it.
        /// </summary>
        private DateTime _dateStart;
        private DateTime _dateEnd;

        public ServiceNfts(object indicadorMunicipioEnum)
        {
            IndicadorMunicipioEnum = indicadorMunicipioEnum;
        }

        public ServiceNfts()
        {
        }

        public object IndicadorMunicipioEnum { get; private set; }

        /// <summary>
        /// Returns one unsaved RegistroNfts per incoming document of model 03, 3A, 3B or 99 in the
        /// period, leaving out documents already stored for the entity. The due-date range wins
        /// when both due dates are set. If either due date is DateTime.MinValue, docDateStart and
        /// docDanteEnd are used instead. Throws when the entity has no CompanyDb.
        /// </summary>
        public List<RegistroNfts> GetNotaServico(int entidadeId, DateTime docDateStart, DateTime docDanteEnd, string cardCode, DateTime docVencimentoStart, DateTime docVencimentoEnd)
        {
            if (docVencimentoStart != DateTime.MinValue && docVencimentoEnd != DateTime.MinValue)
            {
                _dateStart = docVencimentoStart;
                _dateEnd = docVencimentoEnd;
            }
            else
            {
                _dateStart = docDateStart;
                _dateEnd = docDanteEnd;
            }

            // Accepted document models. Any movement whose Model is not in this list is dropped
            // below.
            var order = new List<string>() { "03", "3A", "3B", "99" };
            var entidade = DBTaxOne.GetByKey<Entidade>(entidadeId);

            var modelosFiscaisRef = DBTaxOne.GetAll<ModeloFiscalReferencia>().Where(r => order.Contains(r.ModeloFiscal)).ToList();
            var refModelos = new List<string>();

            foreach (var modeloRef in modelosFiscaisRef)
            {
                refModelos.Add(modeloRef.Referencia);
            }
            

            // Checked before any movement is read, so an entity without a company database stops
            // here.
            if (string.IsNullOrEmpty(entidade.CompanyDb))
            {
                throw new Exception("A Entidade não pode ficar em branco.");
            }

            var movimentos = _movimentoRepositorio.GetAll(entidadeId, IndicadorOperacaoEnum.Entrada, _dateStart, _dateEnd);
            // The inner Any does not use m. While the list is non-empty, the test reduces to the
            // movement's own CodigoIbgeMunicipio equalling "3550308", and such movements are
            // dropped.
            movimentos.RemoveAll(v => movimentos.Any(m => v.CodigoIbgeMunicipio == "3550308"));
            movimentos.RemoveAll(r => !order.Contains(r.Model));
            
            // remover os registros do sped que já estão gravados em lotes.
            var listDocsEntry = GetAllRegistroNfts(entidadeId);
            // Only stored records whose DocDate falls inside the chosen period count here. The
            // query is deferred, so it is re-evaluated for each movement that RemoveAll tests.
            var nftsserv = listDocsEntry.Where(v => v.DocDate >= _dateStart && v.DocDate <= _dateEnd);
            // A movement is removed when a stored record has the same entity and DocEntry. This
            // keeps a document already placed in a lote from being offered again within the
            // period.
            movimentos.RemoveAll(m => nftsserv.Any(v => m.Entidade == v.EntidadeId && m.DocEntry == v.DocEntry));

            // agrupar notas fiscais de validacao
            var movfiscais = movimentos.GroupBy(s => new
            {
                s.Entidade,
                s.DocEntry,
                s.DocDoc,
                s.CardCode,
                s.CardName,
                s.Serial
            }).Select(g => new
            {
                g.Key.Entidade,
                g.Key.DocEntry,
                g.Key.DocDoc,
                g.Key.CardCode,
                g.Key.CardName,
                g.Key.Serial,
                ValorMercadoria = g.Sum(x => Math.Round(Convert.ToDecimal(x.ValorMercadoria), 2))
            });

            // Each line value is rounded to two places before summing, and Math.Round on decimal
            // rounds midpoints to even. Two lines of 10.005 become 10.00 each, giving a DocTotal
            // of 20.00 rather than 20.01. LoteId here carries the DocEntry; FillLoteByRvs stores
            // the real lote id instead.
            List<RegistroNfts> concat = movfiscais.Select(movfiscal => new RegistroNfts()
            {
                Sel = false,
                EntidadeId = movfiscal.Entidade,
                LoteId = movfiscal.DocEntry,
                DateBegin = _dateStart,
                DateEnd = _dateEnd,
                DocDate = movfiscal.DocDoc,
                CardCode = movfiscal.CardCode,
                CardName = movfiscal.CardName,
                DocEntry = movfiscal.DocEntry,
                Serial = movfiscal.Serial,
                DocTotal = movfiscal.ValorMercadoria,
            }).ToList();

            return concat;
        }

        /// <summary>
        /// Returns every stored RegistroNfts of the entity, whatever its lote or status.
        /// GetNotaServico uses it to exclude documents already saved.
        /// </summary>
        public List<RegistroNfts> GetAllRegistroNfts(int entidadeId)
        {
            return DBTaxOne.GetAll<RegistroNfts>(
                new KeyValuePair<string, dynamic>(RegistroNfts.FieldsName.EntidadeId, entidadeId));
        }

        /// <summary>
        /// A blank selection creates a new LoteNfts; otherwise the existing lote is loaded by its
        /// id parsed as an int. In both cases EntidadeId is set and the lote is saved, so the
        /// returned lote has an Id that records can point to.
        /// </summary>
        private static LoteNfts ObterOuSalvarLote(int entidadeId, string loteSelecionado)
        {
            var lote = string.IsNullOrWhiteSpace(loteSelecionado) ? DBTaxOne.CreateObject<LoteNfts>() : DBTaxOne.GetByKey<LoteNfts>(loteSelecionado.To<int>());
            lote.EntidadeId = entidadeId;

            DBTaxOne.Save(lote);
            return lote;
        }

        /// <summary>
        /// Saves a fresh RegistroNfts under the lote for each entry of list, copying the partner,
        /// period, document and total fields. The entry's own Id and LoteId are not copied. No
        /// stored record is checked here, so passing the same list twice stores the documents
        /// twice.
        /// </summary>
        public void FillLoteByRvs(int entidadeId, List<RegistroNfts> list, string loteSelecionado)
        {
            var lote = ObterOuSalvarLote(entidadeId, loteSelecionado);
            
            foreach (var registroNfts in list)
            {
                var registro = DBTaxOne.CreateObject<RegistroNfts>();
                registro.LoteId = lote.Id;
                registro.CardCode = registroNfts.CardCode;
                registro.CardName = registroNfts.CardName;
                registro.EntidadeId = registroNfts.EntidadeId;
                registro.DateBegin = registroNfts.DateBegin;
                registro.DateEnd = registroNfts.DateEnd;
                registro.DocDate = registroNfts.DocDate;
                registro.DocEntry = registroNfts.DocEntry;
                registro.Serial = registroNfts.Serial;
                registro.DocTotal = registroNfts.DocTotal;

                registro.Add();
            }
        }

        

        /// <summary>
        /// Writes the version 1 file: a RegistroE1 header with the registration and the first
        /// record's period, one RegistroE2 per record, and a RegistroE4 trailer with the count and
        /// totals. An empty list adds nothing, but the lote is still marked awaiting return and an
        /// empty file is written. The status is saved before WriteFile runs.
        /// </summary>
        public void ProcessarLote(LoteNfts lote, string path, List<RegistroNfts> registroNfts, NftsSelectVersao selectVersao)
        {
            var registroPrincipal = registroNfts.FirstOrDefault();
            var file = lote.Name;
            // A null lote name makes the target path equal to path itself.
            var pathFile = Path.Combine(path, file ?? "");

            var engine = new List<object>();
            var entidade = DBTaxOne.GetByKey<Entidade>(lote.EntidadeId, "Entidade");

            decimal valorServicoTotal = 0, valorDeducaoTotal = 0;

            var reg1 = new RegistroE1();
            // The header carries the entity's registration digits only when Municipio equals
            // CODIGO_MUNICIPIO_SP. Any other entity gets the default registration.
            var sp = entidade.Municipio is CODIGO_MUNICIPIO_SP;
            reg1.InscricaoMunicipal = sp ? SomenteNumeros(entidade.IM.To<string>()) : INSCRICAO_PADRAO_PARA_FORA_DO_MUNICIPIO_SP;

            if (registroPrincipal is not null)
            {
                reg1.DataInicioPeriodo = registroPrincipal.DateBegin;
                reg1.DataFimPeriodo = registroPrincipal.DateEnd;

                engine.Add(reg1);

                // Movements are read for the first record's period only, so every record is
                // expected to share that period. A record whose document has no movement in that
                // period raises the exception below and ends the run.
                var moviemntos = _movimentoRepositorio.GetAll(lote.EntidadeId, IndicadorOperacaoEnum.Entrada, registroPrincipal.DateBegin, registroPrincipal.DateEnd);
                var registros = registroNfts.ToList();

                foreach (RegistroNfts reg in registros)
                {
                    // Partner, address and fiscal ids come from the connection's company database,
                    // while the service code below uses the entity's CompanyDb. Customers use
                    // their bill-to address and every other card type uses ship-to. In both cases
                    // the address is looked up by the BillToDef name.
                    var businessPartner = B1Helper.GetBusinessPartner(reg.CardCode, Connection.Instance.ConnectionParameter.CompanyDb);
                    var eAdressType = new eAdresType();
                    eAdressType = businessPartner.CardType is eCardType.Customer ? eAdresType.advsBilllTo : eAdresType.advsShipTo;
                    var adress = B1Helper.GetBusinessPartnerAddress(reg.CardCode, businessPartner.BillToDef, eAdressType, Connection.Instance.ConnectionParameter.CompanyDb);
                    var fiscalParceiroNegocio = B1Helper.GetBusinessPartnerFiscalId(reg.CardCode, Connection.Instance.ConnectionParameter.CompanyDb);

                    // mov is the first movement line of the document and supplies the rates, names
                    // and identifiers. reg2 holds all the document's lines and is used only for
                    // the deduction sums.
                    var mov = moviemntos.FirstOrDefault(c => c.DocEntry == reg.DocEntry);
                    var reg2 = moviemntos.Where(c => c.DocEntry == reg.DocEntry);

                    // Raised when the document has no movement line in the period. It aborts the
                    // whole file before the status update, so the lote keeps its previous status.
                    if (mov is null || reg2 is null)
                    {
                        throw new Exception("Movimento não encontrado.");
                    }

                    if (mov.Cnpj == null)
                    {
                        throw new Exception("CNPJ ou CPF não informado.");
                    }

                    // Type 2 is chosen when the CNPJ has 14 characters after NoSimbols, otherwise
                    // type 1. The number written is that CNPJ or, failing that, the CPF digits.
                    var tipoCnpj = ObterTipoCnpjCpf(mov.Cnpj);
                    var cnpjCpf = ObterCnpjCpfParaArquivo(mov.Cnpj, mov.Cpf);

                    // The provider registration stays at the default unless the partner has a
                    // TaxId3 and the movement's CodigoIbgeMunicipio equals "3550308". In that case
                    // the digits of TaxId3 are used.
                    var im = INSCRICAO_PADRAO_PARA_FORA_DO_MUNICIPIO_SP;
                    var codMunicipio = "3550308";
                    if (fiscalParceiroNegocio.TaxId3 is not null &&  mov.CodigoIbgeMunicipio == codMunicipio)
                    {
                        im = SomenteNumeros(fiscalParceiroNegocio.TaxId3);
                    }

                    var reg3 = new RegistroE2();
                    var valorNota = reg.DocTotal;
                    // The deduction is derived from the base. When any line has retained ISS, the
                    // retained bases are summed; otherwise the ordinary ISS bases are. For a note
                    // of 1000 with bases summing to 800, the deduction is 200. A base of 1200, of
                    // exactly 1000, or of 0 gives 0.
                    var valorDeducao = reg2.Sum(c => c.ValorIssRetido) > 0 ? reg2.Sum(c => c.BaseIssRetido) : reg2.Sum(c => c.ValorBaseIss);
                    var base64Processing = valorDeducao > 0 ? valorNota > valorDeducao ? valorNota - valorDeducao : 0 : 0;
                    // The rate and retention flag follow the first line only. Retained ISS above
                    // zero gives its retained rate and flag 1; otherwise the ordinary rate and
                    // flag 2 are used.
                    var aliquotaProcessing = mov.ValorIssRetido > 0 ? mov.AliqIssRetido : mov.AliqIssValor;
                    var retidoProcessing = mov.ValorIssRetido > 0 ? 1 : 2;

                    reg3.Serie = string.IsNullOrEmpty(mov.SeriesStr) ? string.Empty : mov.SeriesStr;
                    reg3.Documento = mov.SerialNfse.To<int>();
                    reg3.DataServico = mov.DocDoc;
                    // Amounts are formatted with the "#.#,0" pattern and stripped to digits, so no
                    // culture separator reaches the file. They are then left-padded with zeros to
                    // 15.
                    reg3.ValorServico = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorNota)), 15);
                    reg3.ValorDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", base64Processing)), 15);
                    reg3.CodigoServico = ObterCodigoServicos(entidade.CompanyDb, mov.Item, mov.DocEntry);
                    reg3.Aliquota = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", aliquotaProcessing)), 4);
                    reg3.ISSRetido = retidoProcessing.ToString();
                    reg3.TipoCnpjCpfPrestador = tipoCnpj;
                    reg3.CnpjCpfPrestador = cnpjCpf;
                    reg3.InscricaoMunicipal = im;
                    reg3.NomePrestador = mov.CardName;
                    reg3.TipoEndereco = businessPartner.AddID;
                    reg3.EnderecoPrestador = businessPartner.Address;
                    reg3.NumeroEnderecoPrestador = adress.StreetNo;
                    reg3.ComplementoPrestador = adress.Building;
                    reg3.BairroPrestador = adress.Block;
                    reg3.CidadePrestador = adress.City;
                    reg3.UFPrestador = adress.State;
                    reg3.CEPPrestador = SomenteNumeros(adress.ZipCode);
                    reg3.EmailPrestador = businessPartner.E_Mail;
                    // Line breaks become "|" so the text stays on one record line. The CR LF pair
                    // is replaced first, so it yields a single "|" rather than two.
                    reg3.DiscriminacaoServicos = (string.IsNullOrWhiteSpace(mov.DiscriminacaoServicosNfts) ? mov.Descricao : mov.DiscriminacaoServicosNfts).Replace("\r\n", "|").Replace("\r", "|").Replace("\n", "|");

                    // Totals keep the unrounded decimal values and are formatted only once, in the
                    // trailer.
                    valorServicoTotal = valorNota + valorServicoTotal;
                    valorDeducaoTotal = base64Processing + valorDeducaoTotal;

                    engine.Add(reg3);
                }

                var reg4 = new RegistroE4();
                // The count is the number of records passed in. This matches the E2 lines added,
                // since every record either adds one line or throws.
                reg4.NumeroLinhaDetalhe4 = registros.Count;
                reg4.ValorTotalServicos = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorServicoTotal)), 15);
                reg4.ValorTotalDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorDeducaoTotal)), 15);

                engine.Add(reg4);
            }

            lote.StatusEnum = StatusLoteDocEnum.AwaintingReturn;
            lote.Update();

            // The engine's type set comes from the selected version and layout. It must contain
            // the type of every object placed in engine.
            GetEngineEnvio(selectVersao).WriteFile(pathFile, engine);
        }

        /// <summary>
        /// Returns the service code. The invoice's own user field is tried first when docEntry is
        /// non-zero. If that gives "00000", the code comes from the item's service code table
        /// entry, reduced to digits and padded to five, so a ServiceCD of "01.07" gives "00107".
        /// When the item is not found, the current value is returned unchanged.
        /// </summary>
        private string ObterCodigoServicos(string companyDb, string item, int docEntry)
        {
            var codServicoNumerico = "00000";
            if (docEntry is not 0)
            {
                codServicoNumerico = CodigoServicoCampoEspecifico(companyDb, docEntry);
            }

            // Loads every item of the company database and searches it in memory, once per note.
            var propriedadeDoItem = B1Helper.GetAll<Item>(companyDb).FirstOrDefault(m => m.ItemCode == item);
            if (propriedadeDoItem is not null && codServicoNumerico is "00000")
            {
                var codigoDoServico = B1Helper.GetByKey<ServiceCodeTable>(companyDb, propriedadeDoItem.ISvcCode, "Código do Serviço");
                codServicoNumerico = ZeroEsquerda(SomenteNumeros(codigoDoServico.ServiceCD), 5);
            }

            return codServicoNumerico;
        }


        /// <summary>
        /// Same lookup order as ObterCodigoServicos, but used for the version 28 details. Instead
        /// of falling back to "00000", it throws when the item is missing or has no service code
        /// table key above zero.
        /// </summary>
        private string ObterCodigoServicosReg28(PropriedadesDaNota propriedadesDaNota)
        {
            var codServicoNumerico = "00000";
            if (propriedadesDaNota.Movimento.DocEntry is not 0)
            {
                codServicoNumerico = CodigoServicoCampoEspecifico(propriedadesDaNota.Tomador.CompanyDb, propriedadesDaNota.Movimento.DocEntry);
            }

            // A user-field value other than "00000" is returned as stored, without digit stripping
            // or padding.
            if (codServicoNumerico is not "00000")
            {
                return codServicoNumerico;
            }

            var propriedadeDoItem = B1Helper.GetAll<Item>(propriedadesDaNota.Tomador.CompanyDb).FirstOrDefault(m => m.ItemCode == propriedadesDaNota.Movimento.Item);
            if (propriedadeDoItem is null)
            {
                throw new Exception("Item não encontrado.");
            }

            if (propriedadeDoItem.ISvcCode > 0)
            {
                var codigoDoServico = B1Helper.GetByKey<ServiceCodeTable>(propriedadesDaNota.Tomador.CompanyDb, propriedadeDoItem.ISvcCode, "Código do Serviço");
                return codServicoNumerico = ZeroEsquerda(SomenteNumeros(codigoDoServico.ServiceCD), 5);
            }

            throw new Exception("Código do serviço não encontrado.");
        }

        private string obterCodigoDoSubItem(PropriedadesDaNota propriedadesDaNota)
        {
            var propriedadeDoItem = B1Helper.GetAll<Item>(propriedadesDaNota.Tomador.CompanyDb).FirstOrDefault(m => m.ItemCode == propriedadesDaNota.Movimento.Item);
            if (propriedadeDoItem is null)
            {
                throw new Exception("Item não encontrado.");
            }

            if (propriedadeDoItem.ISvcCode > 0)
            {
                var codigoDoServico = B1Helper.GetByKey<ServiceCodeTable>(propriedadesDaNota.Tomador.CompanyDb, propriedadeDoItem.ISvcCode, "Código do Serviço");
                return ZeroEsquerda(SomenteNumeros(codigoDoServico.ServiceCD), 4);
            }

            throw new Exception("item do serviço não encontrado.");
        }

        /// <summary>
        /// Thin wrapper over Connection.ExistsColumn that reorders its arguments to database,
        /// table, column.
        /// </summary>
        private bool CheckExistsFieldsCampo(string campo, string tableName, string companyDb)
        {
            return Connection.Instance.ExistsColumn(companyDb, tableName, campo);
        }

        /// <summary>
        /// Reads the service-code user field of one purchase invoice. The field and the DocEntry
        /// filter are added only when the column exists, and the callback reads only then, so a
        /// database without the column yields "00000". If several rows come back, the last one read
        /// wins. A null or empty value also becomes "00000".
        /// </summary>
        private string CodigoServicoCampoEspecifico(string companyDb, int docEntry)
        {
            var doc = new Document(companyDb, eDocumentObjectType.PurchaseInvoice);
            var ta = new TableQuery(doc, true, "T0");
            var tbCodServiceNfts = new TableAdapterField(_codigoServicoNfts, _codigoServicoNfts, System.Data.DbType.String);
            var codServNum = "00000";

            bool fieldItemExists = CheckExistsFieldsCampo(_codigoServicoNfts, doc.TableName, companyDb);

            if (fieldItemExists)
            {
                ta.Fields.Add(tbCodServiceNfts);
                ta.Where.Add(new QueryParam(doc.Collumns[Document.FieldsName.DocEntry], docEntry));
            }

            doc.FillCollection(ta, (reader, docregs) =>
            {
                if (fieldItemExists)
                {
                    codServNum = reader.Field<string>(_codigoServicoNfts);
                }
            });

            return string.IsNullOrEmpty(codServNum) ? "00000" : codServNum;
        }

        /// <summary>
        /// Returns 2 when the value has 14 characters after NoSimbols, and 1 for anything else,
        /// including null and empty.
        /// </summary>
        private int ObterTipoCnpjCpf(string cnpj)
        {
            var cnpjNumerico = cnpj?.NoSimbols() ?? string.Empty;

            if (cnpjNumerico.Length == 14)
            {
                return 2;
            }

            return 1;
        }

        /// <summary>
        /// Prefers the CNPJ when it has 14 characters after NoSimbols. Otherwise it returns the
        /// digits of cpf, or an empty string when cpf is null.
        /// </summary>
        private string ObterCnpjCpfParaArquivo(string cnpj, string cpf)
        {
            var cnpjNumerico = cnpj?.NoSimbols() ?? string.Empty;

            if (cnpjNumerico.Length != 14)
            {
                return SomenteNumeros(cpf ?? string.Empty);
            }
            return cnpjNumerico;
        }

        /// <summary>
        /// Splits on every non-digit and joins the pieces, leaving only digits: "12.345-6" becomes
        /// "123456". A null argument makes Regex.Split throw.
        /// </summary>
        public string SomenteNumeros(string campo)
        {
            return string.Join("", Regex.Split(campo, @"[^\d]"));
        }

        /// <summary>
        /// Prefixes zeros until the text reaches quantidade characters. For "123" and 5, tamnumeric
        /// is 3, the loop runs for idx 1 and 2, and the result is "00123". Text already at or
        /// beyond quantidade characters is returned unchanged, never truncated. A null campo throws
        /// on Length.
        /// </summary>
        public string ZeroEsquerda(string campo, int quantidade)
        {
            var acumulador = "";
            int jdx = 1;
            int tamnumeric = quantidade - campo.Length + 1;
            for (int idx = jdx; idx < tamnumeric; idx++)
            {
                acumulador = "0" + acumulador;
            }
            return acumulador + campo;
        }

        /// <summary>
        /// Validates a return file against the lote's entity and the record's period, then marks
        /// the lote authorized using the number and issue date read from the file. Only the first
        /// two lines are parsed. Any failed check throws before the lote is changed.
        /// </summary>
        public void ProcessReturn(LoteNfts lote, RegistroNfts registro, string fullFileName)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(lote.EntidadeId, "Entidade");

            var codigoE1 = "";
            var codigoE4 = "";
            var tipoRegistro = "";
            var versao = "";
            var dataInicial = "";
            var dataFinal = "";
            var numeroNota = "";
            var dataEmissao = "";

            // A missing file throws before any parsing. A line shorter than the positions read
            // below makes Substring throw.
            if (!File.Exists(fullFileName))
            {
                throw new Exception("Arquivo não foi encontrado");
            }

            using (var sr = new StreamReader(fullFileName))
            {
                var linha = 0;
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (linha is 0)
                    {
                        // Fixed positions on the first line: the type at 0 and the three-character
                        // version at 1. At 4 come eight characters compared with the entity
                        // registration. The start and end dates sit at 12 and 20, both as
                        // yyyyMMdd.
                        codigoE1 = line.Substring(0, 1);
                        versao = line.Substring(1, 3);
                        numeroNota = line.Substring(4, 8);
                        dataInicial = line.Substring(12, 8);
                        dataFinal = line.Substring(20, 8);
                    }
                    if (linha is 1)
                    {
                        // The second line has two accepted shapes, chosen by whether characters 9
                        // to 22 match validarData's pattern. On a match, the number sits at 1 to
                        // 8. Otherwise the number is at 9 to 16 and an eight-character issue date
                        // at 17.
                        dataEmissao = line.Substring(9, 14);

                        if (validarData(dataEmissao))
                        {
                            codigoE4 = line.Substring(0, 1);
                            tipoRegistro = line.Substring(1, 8);
                        }
                        else
                        {
                            codigoE4 = line.Substring(0, 1);
                            tipoRegistro = line.Substring(9, 8);
                            dataEmissao = line.Substring(17, 8);
                        }
                    }

                    linha++;
                }

                sr.Close();
            }

            // Each check compares digits only, so spaces around the codes are ignored. The type
            // codes must be 1 and 4 and the version 001.
            if (SomenteNumeros(codigoE1) is not "1")
            {
                throw new Exception("Arquivo de Retorno NFTS Inválido!");
            }

            if (SomenteNumeros(versao) is not "001")
            {
                throw new Exception("Arquivo de Retorno NFTS Inválido!");
            }

            if (SomenteNumeros(codigoE4) is not "4")
            {
                throw new Exception("Arquivo de Retorno NFTS Inválido!");
            }

            // The registration from the file must equal the entity's IM reduced to digits,
            // character for character, including leading zeros.
            if (SomenteNumeros(entidade.IM.To<string>()) != numeroNota)
            {
                throw new Exception("A Inscrição Municipal está Inválida ou diferente do cadastrto da Entidade!");
            }

            // The file's period must equal the selected record's DateBegin and DateEnd formatted
            // as yyyyMMdd.
            if (string.Format("{0:yyyyMMdd}", registro.DateBegin) != dataInicial
                || string.Format("{0:yyyyMMdd}", registro.DateEnd) != dataFinal)
            {
                throw new Exception("Periodo do Arquivo de Retorno diferente do período selecionado!");
            }
            // The issue date is built from its first eight characters, read as year, month and
            // day. The DateTime constructor throws for an out-of-range month or day.
            var emissao = new DateTime(dataEmissao.Substring(0, 4).To<int>(), dataEmissao.Substring(4, 2).To<int>(), dataEmissao.Substring(6, 2).To<int>());

            lote.StatusEnum = StatusLoteDocEnum.Authorized;
            lote.ProcessDate = DateTime.Now;
            // The NFTS number is the value read into tipoRegistro, converted to int.
            lote.NumeroNFTS = tipoRegistro.To<int>();
            lote.DataEmissaoNFTS = emissao;
            lote.Update();
        }

        /// <summary>
        /// True when the text contains the dd/dd/dddd dd:dd shape anywhere. Only the digits and
        /// separators are checked, not whether the date is valid.
        /// </summary>
        public static bool validarData(string data)
        {
            var expressao = new Regex(@"(\d{2}\/\d{2}\/\d{4} \d{2}:\d{2})");
            return expressao.Match(data).Success;
        }

        /// <summary>
        /// Writes the version 24 file: an EnvioV24Cabecalho header, one detail per record of the
        /// layout's type, and an EnvioV24T9Rodape trailer with the count and the service, deduction
        /// and ISS totals. A layout other than 1, 2 or 3 adds no details, but the header and
        /// trailer are still written. An empty list still marks the lote awaiting return.
        /// </summary>
        public void ProcessarLoteVersao24Layout001(LoteNfts lote, string path, List<RegistroNfts> registroNfts, NftsSelectVersao selectVersao)
        {
            var registroPrincipal = registroNfts.FirstOrDefault();
            var file = lote.Name;
            var pathFile = Path.Combine(path, file ?? "");

            var engine = new List<object>();
            var entidade = DBTaxOne.GetByKey<Entidade>(lote.EntidadeId, "Entidade");

            decimal valorServicoTotal = 0, valorDeducaoTotal = 0, valorIssTotal = 0;

            var regv24Cabecalho = new EnvioV24Cabecalho();
            var sp = entidade.Municipio is CODIGO_MUNICIPIO_SP;
            regv24Cabecalho.InscricaoMunicipal = sp ? SomenteNumeros(entidade.IM.To<string>()) : INSCRICAO_PADRAO_PARA_FORA_DO_MUNICIPIO_SP;

            if (registroPrincipal is not null)
            {
                regv24Cabecalho.DataInicioPeriodo = registroPrincipal.DateBegin;
                regv24Cabecalho.DataFimPeriodo = registroPrincipal.DateEnd;

                engine.Add(regv24Cabecalho);

                var moviemntos = _movimentoRepositorio.GetAll(lote.EntidadeId, IndicadorOperacaoEnum.Entrada, registroPrincipal.DateBegin, registroPrincipal.DateEnd);
                var registros = registroNfts.ToList();

                foreach (RegistroNfts reg in registros)
                {
                    var businessPartner = B1Helper.GetBusinessPartner(reg.CardCode, Connection.Instance.ConnectionParameter.CompanyDb);
                    var eAdressType = new eAdresType();
                    eAdressType = businessPartner.CardType is eCardType.Customer ? eAdresType.advsBilllTo : eAdresType.advsShipTo;
                    var adress = B1Helper.GetBusinessPartnerAddress(reg.CardCode, businessPartner.BillToDef, eAdressType, Connection.Instance.ConnectionParameter.CompanyDb);
                    var fiscalParceiroNegocio = B1Helper.GetBusinessPartnerFiscalId(reg.CardCode, Connection.Instance.ConnectionParameter.CompanyDb);
                    // The stored record's Id is written as the detail's NFTS number.
                    var idProcessando = reg.Id;

                    var mov = moviemntos.FirstOrDefault(c => c.DocEntry == reg.DocEntry);
                    var reg2 = moviemntos.Where(c => c.DocEntry == reg.DocEntry);

                    if (mov is null || reg2 is null)
                    {
                        throw new Exception("Movimento não encontrado.");
                    }

                    if (mov.Cnpj == null)
                    {
                        throw new Exception("CNPJ ou CPF não informado.");
                    }

                    var tipoCnpj = ObterTipoCnpjCpf(mov.Cnpj);
                    var cnpjCpf = ObterCnpjCpfParaArquivo(mov.Cnpj, mov.Cpf);

                    var im = INSCRICAO_PADRAO_PARA_FORA_DO_MUNICIPIO_SP;
                    var codMunicipio = "3550308";
                    if (fiscalParceiroNegocio.TaxId3 is not null && mov.CodigoIbgeMunicipio == codMunicipio)
                    {
                        im = SomenteNumeros(fiscalParceiroNegocio.TaxId3);
                    }

                    #region layout versao 1
                    // Layout 1 sums the base over all lines of the document. Layouts 2 and 3 take
                    // it from the first line only.
                    if (selectVersao.Layout is 1)
                    {
                        var tomadorV24T2 = new EnvioV24T2V001();

                        var valorNota = reg.DocTotal;
                        var valorDeducao = reg2.Sum(c => c.ValorIssRetido) > 0 ? reg2.Sum(c => c.BaseIssRetido) : reg2.Sum(c => c.ValorBaseIss);
                        var base64Processing = valorDeducao > 0 ? valorNota > valorDeducao ? valorNota - valorDeducao : 0 : 0;
                        var aliquotaProcessing = mov.ValorIssRetido > 0 ? mov.AliqIssRetido : mov.AliqIssValor;
                        var retidoProcessing = mov.ValorIssRetido > 0 ? 1 : 2;

                        tomadorV24T2.InscricaoMunicipalTomador = im;
                        tomadorV24T2.NumeroNFTS = idProcessando.To<string>();
                        tomadorV24T2.DataHoraEmissaoNfts = mov.DocDoc;
                        tomadorV24T2.TipoDocumento = "02";
                        tomadorV24T2.Serie = string.IsNullOrEmpty(mov.SeriesStr) ? string.Empty : mov.SeriesStr;
                        tomadorV24T2.Documento = mov.SerialNfse.To<int>();
                        tomadorV24T2.DataServico = mov.DocDoc;
                        // Set again below to DateTime.MinValue, which is the value that reaches
                        // the file.
                        tomadorV24T2.DataQuitacaoGuiaNfts = mov.DocDoc;
                        // Replaces the value assigned from im above, so this field holds the
                        // participant's Im. The provider's registration goes to
                        // InscricaoMunicipalPrestador instead.
                        tomadorV24T2.InscricaoMunicipalTomador = mov.Participante.Im;
                        tomadorV24T2.TipoCnpjCpfTomador = ObterTipoCnpjCpf(mov.Participante.Cnpj);
                        tomadorV24T2.CnpjCpfTomador = ObterCnpjCpfParaArquivo(mov.Participante.Cnpj, mov.Participante.Cpf);
                        tomadorV24T2.NomeTomador = mov.Participante.Nome;
                        tomadorV24T2.TipoEnderecoTomador = string.Empty;
                        tomadorV24T2.EnderecoTomador = mov.Participante.Endereco;
                        tomadorV24T2.NumeroEnderecoTomador = mov.Participante.Numero;
                        tomadorV24T2.ComplementoTomador = mov.Participante.Complemento;
                        tomadorV24T2.BairroTomador = mov.Participante.Bairro;
                        tomadorV24T2.CidadeTomador = mov.Participante.NomeMunicipio;
                        tomadorV24T2.UFTomador = mov.Participante.State;
                        tomadorV24T2.CEPTomador = SomenteNumeros(mov.Participante.Cep);
                        tomadorV24T2.EmailTomador = mov.Participante.Email;
                        tomadorV24T2.RegimeTributacao = TipoDeTributacao(mov.RegimeEspecialTributacao);
                        tomadorV24T2.TributacaoServico = TributacaoServico();
                        tomadorV24T2.DataCancelamento = DateTime.MinValue;
                        // Fixed values: a guide number of twelve zeros, no cancellation or payment
                        // date, no substitute note, and zero ISS paid by guide.
                        tomadorV24T2.NumeroGuia = ZeroEsquerda("0", 12);
                        tomadorV24T2.DataQuitacaoGuiaNfts = DateTime.MinValue;
                        tomadorV24T2.ValorServico = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorNota)), 15);
                        tomadorV24T2.ValorDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", base64Processing)), 15);
                        tomadorV24T2.CodigoServico = ObterCodigoServicos(entidade.CompanyDb, mov.Item, mov.DocEntry);
                        tomadorV24T2.CodigoSubItem = string.Empty;
                        tomadorV24T2.Aliquota = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", aliquotaProcessing)), 4);
                        // Padded to at least four digits; ZeroEsquerda never truncates, so a
                        // longer value keeps all its digits. The raw decimal feeds valorIssTotal
                        // for the trailer.
                        tomadorV24T2.ValorIss = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", mov.ValorIss)), 4);
                        valorIssTotal = Convert.ToDecimal(mov.ValorIss) + valorIssTotal;
                        tomadorV24T2.ISSRetido = retidoProcessing.ToString();
                        tomadorV24T2.TipoCnpjCpfPrestador = tipoCnpj;
                        tomadorV24T2.CnpjCpfPrestador = cnpjCpf;
                        // Digits of TaxId3, or empty when the partner has none, whatever the
                        // municipality. The municipality check above affects only im.
                        tomadorV24T2.InscricaoMunicipalPrestador = SomenteNumeros(fiscalParceiroNegocio.TaxId3 ?? string.Empty);
                        tomadorV24T2.NomePrestador = mov.CardName;
                        tomadorV24T2.TipoEndereco = businessPartner.AddID;
                        tomadorV24T2.EnderecoPrestador = businessPartner.Address;
                        tomadorV24T2.NumeroEnderecoPrestador = adress.StreetNo;
                        tomadorV24T2.ComplementoPrestador = adress.Building;
                        tomadorV24T2.BairroPrestador = adress.Block;
                        tomadorV24T2.CidadePrestador = adress.City;
                        tomadorV24T2.UFPrestador = adress.State;
                        tomadorV24T2.CEPPrestador = SomenteNumeros(adress.ZipCode);
                        tomadorV24T2.EmailPrestador = businessPartner.E_Mail;
                        tomadorV24T2.TipoNFTS = TipoDeNFTS();
                        tomadorV24T2.DataPagamento = DateTime.MinValue;
                        tomadorV24T2.NotaSubstituta = string.Empty;
                        tomadorV24T2.IssRecolhidoPorGuiaNfts = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", 0)), 15);
                        tomadorV24T2.DiscriminacaoServicos = (string.IsNullOrWhiteSpace(mov.DiscriminacaoServicosNfts) ? mov.Descricao : mov.DiscriminacaoServicosNfts).Replace("\r\n", "|").Replace("\r", "|").Replace("\n", "|");

                        valorServicoTotal = valorNota + valorServicoTotal;
                        valorDeducaoTotal = base64Processing + valorDeducaoTotal;

                        engine.Add(tomadorV24T2);
                    }
                    #endregion

                    #region layout versao 2
                    // Layout 2 writes the layout 1 fields plus intermediary fields: type 3 with an
                    // empty number, registration and name, and an empty RepassePlanoSaude.
                    if (selectVersao.Layout == 2)
                    {
                        var tomadorV24T2 = new RegistroV24T2V002();

                        var valorNota = reg.DocTotal;
                        // The base comes from the first line only: the retained base when that
                        // line has retained ISS, else the ordinary base. The deduction is then
                        // derived from it as in layout 1.
                        var valorDeducao = mov.ValorIssRetido > 0 ? mov.BaseIssRetido : mov.ValorBaseIss;
                        var base64Processing = valorDeducao > 0 ? valorNota > valorDeducao ? valorNota - valorDeducao : 0 : 0;
                        var aliquotaProcessing = mov.ValorIssRetido > 0 ? mov.AliqIssRetido : mov.AliqIssValor;
                        var retidoProcessing = mov.ValorIssRetido > 0 ? 1 : 2;

                        tomadorV24T2.InscricaoMunicipalTomador = im;
                        tomadorV24T2.NumeroNFTS = idProcessando.To<string>();
                        tomadorV24T2.DataHoraEmissaoNfts = mov.DocDoc;
                        tomadorV24T2.TipoDocumento = "02";
                        tomadorV24T2.Serie = string.IsNullOrEmpty(mov.SeriesStr) ? string.Empty : mov.SeriesStr;
                        tomadorV24T2.Documento = mov.SerialNfse.To<int>();
                        tomadorV24T2.DataServico = mov.DocDoc;
                        tomadorV24T2.DataQuitacaoGuiaNfts = mov.DocDoc;
                        tomadorV24T2.InscricaoMunicipalTomador = mov.Participante.Im;
                        tomadorV24T2.TipoCnpjCpfTomador = ObterTipoCnpjCpf(mov.Participante.Cnpj);
                        tomadorV24T2.CnpjCpfTomador = ObterCnpjCpfParaArquivo(mov.Participante.Cnpj, mov.Participante.Cpf);
                        tomadorV24T2.NomeTomador = mov.Participante.Nome;
                        tomadorV24T2.TipoEnderecoTomador = string.Empty;
                        tomadorV24T2.EnderecoTomador = mov.Participante.Endereco;
                        tomadorV24T2.NumeroEnderecoTomador = mov.Participante.Numero;
                        tomadorV24T2.ComplementoTomador = mov.Participante.Complemento;
                        tomadorV24T2.BairroTomador = mov.Participante.Bairro;
                        tomadorV24T2.CidadeTomador = mov.Participante.NomeMunicipio;
                        tomadorV24T2.UFTomador = mov.Participante.State;
                        tomadorV24T2.CEPTomador = SomenteNumeros(mov.Participante.Cep);
                        tomadorV24T2.EmailTomador = mov.Participante.Email;
                        tomadorV24T2.RegimeTributacao = TipoDeTributacao(mov.RegimeEspecialTributacao);
                        tomadorV24T2.TributacaoServico = TributacaoServico();
                        tomadorV24T2.DataCancelamento = DateTime.MinValue;
                        tomadorV24T2.NumeroGuia = ZeroEsquerda("0", 12);
                        tomadorV24T2.DataQuitacaoGuiaNfts = DateTime.MinValue;
                        tomadorV24T2.ValorServico = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorNota)), 15);
                        tomadorV24T2.ValorDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", base64Processing)), 15);
                        tomadorV24T2.CodigoServico = ObterCodigoServicos(entidade.CompanyDb, mov.Item, mov.DocEntry);
                        tomadorV24T2.CodigoSubItem = string.Empty;
                        tomadorV24T2.Aliquota = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", aliquotaProcessing)), 4);
                        tomadorV24T2.ValorIss = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", mov.ValorIss)), 4);
                        valorIssTotal = Convert.ToDecimal(mov.ValorIss) + valorIssTotal;
                        tomadorV24T2.ISSRetido = retidoProcessing.ToString();
                        tomadorV24T2.TipoCnpjCpfPrestador = tipoCnpj;
                        tomadorV24T2.CnpjCpfPrestador = cnpjCpf;
                        tomadorV24T2.InscricaoMunicipalPrestador = SomenteNumeros(fiscalParceiroNegocio.TaxId3 ?? string.Empty);
                        tomadorV24T2.NomePrestador = mov.CardName;
                        tomadorV24T2.TipoEndereco = businessPartner.AddID;
                        tomadorV24T2.EnderecoPrestador = businessPartner.Address;
                        tomadorV24T2.NumeroEnderecoPrestador = adress.StreetNo;
                        tomadorV24T2.ComplementoPrestador = adress.Building;
                        tomadorV24T2.BairroPrestador = adress.Block;
                        tomadorV24T2.CidadePrestador = adress.City;
                        tomadorV24T2.UFPrestador = adress.State;
                        tomadorV24T2.CEPPrestador = SomenteNumeros(adress.ZipCode);
                        tomadorV24T2.EmailPrestador = businessPartner.E_Mail;
                        tomadorV24T2.TipoNFTS = TipoDeNFTS();
                        tomadorV24T2.DataPagamento = DateTime.MinValue;
                        tomadorV24T2.NotaSubstituta = string.Empty;
                        tomadorV24T2.IssRecolhidoPorGuiaNfts = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", 0)), 15);
                        tomadorV24T2.TipoCnpjCpfIntermediario = 3;
                        tomadorV24T2.CnpjCpfIntermediario = string.Empty;
                        tomadorV24T2.InscricaoMunicipalIntermediario = string.Empty;
                        tomadorV24T2.NomeIntermediario = string.Empty;
                        tomadorV24T2.RepassePlanoSaude = string.Empty;
                        tomadorV24T2.DiscriminacaoServicos = (string.IsNullOrWhiteSpace(mov.DiscriminacaoServicosNfts) ? mov.Descricao : mov.DiscriminacaoServicosNfts).Replace("\r\n", "|").Replace("\r", "|").Replace("\n", "|");

                        valorServicoTotal = valorNota + valorServicoTotal;
                        valorDeducaoTotal = base64Processing + valorDeducaoTotal;

                        engine.Add(tomadorV24T2);
                    }
                    #endregion

                    #region layout versao 3
                    // Layout 3 writes everything layout 2 does, plus CodigoObra as
                    // NumeroInscricaoObra and an empty reserved field.
                    if (selectVersao.Layout is 3)
                    {
                        var tomadorV24T2 = new RegistroV24T2V003();

                        var valorNota = reg.DocTotal;
                        var valorDeducao = mov.ValorIssRetido > 0 ? mov.BaseIssRetido : mov.ValorBaseIss;
                        var base64Processing = valorDeducao > 0 ? valorNota > valorDeducao ? valorNota - valorDeducao : 0 : 0;
                        var aliquotaProcessing = mov.ValorIssRetido > 0 ? mov.AliqIssRetido : mov.AliqIssValor;
                        var retidoProcessing = mov.ValorIssRetido > 0 ? 1 : 2;

                        tomadorV24T2.InscricaoMunicipalTomador = im;
                        tomadorV24T2.NumeroNFTS = idProcessando.To<string>();
                        tomadorV24T2.DataHoraEmissaoNfts = mov.DocDoc;
                        tomadorV24T2.TipoDocumento = "02";
                        tomadorV24T2.Serie = string.IsNullOrEmpty(mov.SeriesStr) ? string.Empty : mov.SeriesStr;
                        tomadorV24T2.Documento = mov.SerialNfse.To<int>();
                        tomadorV24T2.DataServico = mov.DocDoc;
                        tomadorV24T2.DataQuitacaoGuiaNfts = mov.DocDoc;
                        tomadorV24T2.InscricaoMunicipalTomador = mov.Participante.Im;
                        tomadorV24T2.TipoCnpjCpfTomador = ObterTipoCnpjCpf(mov.Participante.Cnpj);
                        tomadorV24T2.CnpjCpfTomador = ObterCnpjCpfParaArquivo(mov.Participante.Cnpj, mov.Participante.Cpf);
                        tomadorV24T2.NomeTomador = mov.Participante.Nome;
                        tomadorV24T2.TipoEnderecoTomador = string.Empty;
                        tomadorV24T2.EnderecoTomador = mov.Participante.Endereco;
                        tomadorV24T2.NumeroEnderecoTomador = mov.Participante.Numero;
                        tomadorV24T2.ComplementoTomador = mov.Participante.Complemento;
                        tomadorV24T2.BairroTomador = mov.Participante.Bairro;
                        tomadorV24T2.CidadeTomador = mov.Participante.NomeMunicipio;
                        tomadorV24T2.UFTomador = mov.Participante.State;
                        tomadorV24T2.CEPTomador = SomenteNumeros(mov.Participante.Cep);
                        tomadorV24T2.EmailTomador = mov.Participante.Email;
                        tomadorV24T2.RegimeTributacao = TipoDeTributacao(mov.RegimeEspecialTributacao);
                        tomadorV24T2.TributacaoServico = TributacaoServico();
                        tomadorV24T2.DataCancelamento = DateTime.MinValue;
                        tomadorV24T2.NumeroGuia = ZeroEsquerda("0", 12);
                        tomadorV24T2.DataQuitacaoGuiaNfts = DateTime.MinValue;
                        tomadorV24T2.ValorServico = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorNota)), 15);
                        tomadorV24T2.ValorDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", base64Processing)), 15);
                        tomadorV24T2.CodigoServico = ObterCodigoServicos(entidade.CompanyDb, mov.Item, mov.DocEntry);
                        tomadorV24T2.CodigoSubItem = string.Empty;
                        tomadorV24T2.Aliquota = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", aliquotaProcessing)), 4);
                        tomadorV24T2.ValorIss = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", mov.ValorIss)), 4);
                        valorIssTotal = Convert.ToDecimal(mov.ValorIss) + valorIssTotal;
                        tomadorV24T2.ISSRetido = retidoProcessing.ToString();
                        tomadorV24T2.TipoCnpjCpfPrestador = tipoCnpj;
                        tomadorV24T2.CnpjCpfPrestador = cnpjCpf;
                        tomadorV24T2.InscricaoMunicipalPrestador = SomenteNumeros(fiscalParceiroNegocio.TaxId3 ?? string.Empty);
                        tomadorV24T2.NomePrestador = mov.CardName;
                        tomadorV24T2.TipoEndereco = businessPartner.AddID;
                        tomadorV24T2.EnderecoPrestador = businessPartner.Address;
                        tomadorV24T2.NumeroEnderecoPrestador = adress.StreetNo;
                        tomadorV24T2.ComplementoPrestador = adress.Building;
                        tomadorV24T2.BairroPrestador = adress.Block;
                        tomadorV24T2.CidadePrestador = adress.City;
                        tomadorV24T2.UFPrestador = adress.State;
                        tomadorV24T2.CEPPrestador = SomenteNumeros(adress.ZipCode);
                        tomadorV24T2.EmailPrestador = businessPartner.E_Mail;
                        tomadorV24T2.TipoNFTS = TipoDeNFTS();
                        tomadorV24T2.DataPagamento = DateTime.MinValue;
                        tomadorV24T2.NotaSubstituta = string.Empty;
                        tomadorV24T2.IssRecolhidoPorGuiaNfts = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", 0)), 15);
                        tomadorV24T2.TipoCnpjCpfIntermediario = 3;
                        tomadorV24T2.CnpjCpfIntermediario = string.Empty;
                        tomadorV24T2.InscricaoMunicipalIntermediario = string.Empty;
                        tomadorV24T2.NomeIntermediario = string.Empty;
                        tomadorV24T2.RepassePlanoSaude = string.Empty;
                        tomadorV24T2.NumeroInscricaoObra = mov.CodigoObra;
                        tomadorV24T2.CampoReservado = string.Empty;
                        tomadorV24T2.DiscriminacaoServicos = (string.IsNullOrWhiteSpace(mov.DiscriminacaoServicosNfts) ? mov.Descricao : mov.DiscriminacaoServicosNfts).Replace("\r\n", "|").Replace("\r", "|").Replace("\n", "|");

                        valorServicoTotal = valorNota + valorServicoTotal;
                        valorDeducaoTotal = base64Processing + valorDeducaoTotal;

                        engine.Add(tomadorV24T2);
                    }
                    #endregion
                }

                var regv24rodape = new EnvioV24T9Rodape();
                // The count covers every record passed in, even when the layout matched none of
                // the three branches.
                regv24rodape.NumeroLinhaDetalhe4 = registros.Count;
                regv24rodape.ValorTotalServicos = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorServicoTotal)), 15);
                regv24rodape.ValorTotalDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorDeducaoTotal)), 15);
                // The ISS total is the sum of each detail's raw ValorIss and is formatted only
                // here.
                regv24rodape.ValorTotalISS = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorIssTotal)), 15);

                engine.Add(regv24rodape);
            }

            lote.StatusEnum = StatusLoteDocEnum.AwaintingReturn;
            lote.Update();

            GetEngineEnvio(selectVersao).WriteFile(pathFile, engine);
        }

        /// <summary>
        /// Writes the version 28 file for layouts 4 and 5. An empty list returns at once, leaving
        /// the lote and disk untouched. The details add to the shared totals, which the trailer
        /// reads and clears, so details must come before the trailer. Another layout gets a V001
        /// header and no details, and the trailer throws before the status is saved.
        /// </summary>
        public void ProcessarLoteVersao28(LoteNfts lote, string path, List<RegistroNfts> registroNfts, NftsSelectVersao selectVersao)
        {
            var file = lote.Name;
            var pathFile = Path.Combine(path, file ?? "");

            var engine = new List<object>();

            if (!registroNfts.Any()) { return; }

            var registros28Cabecalhos = ObterRegistro28DosCabecalhos(lote, registroNfts, selectVersao);
            engine.Add(registros28Cabecalhos);

            var registroTomador = ObterRegistroDetalhes(lote, registroNfts, selectVersao);
            foreach (var registro in registroTomador)
            {
                engine.Add(registro);
            }

            var registroTipoLayout = ObterTipoDeLayoutDaVersao(registroNfts, selectVersao);
            engine.Add(registroTipoLayout);

            // Leaves the totals at zero for the next lote built on this instance.
            LimparTotalDeServicosETotaDeducoes();

            lote.StatusEnum = StatusLoteDocEnum.AwaintingReturn;
            lote.Update();

            GetEngineEnvio(selectVersao).WriteFile(pathFile, engine);
        }

        /// <summary>
        /// Picks the trailer for the layout. An unknown layout throws here.
        /// </summary>
        private object ObterTipoDeLayoutDaVersao(List<RegistroNfts> registroNfts, NftsSelectVersao selectVersao)
        {
            if (selectVersao.Layout is 4)
            {
                return ObterRegistroRodape(registroNfts);
            }

            if (selectVersao.Layout is 5)
            {
                return ObterRegistro28DoRodapeV002(registroNfts);
            }

            throw new Exception("Não foi encontrado Layout da Versão Especificada.");
        }

        /// <summary>
        /// Layout 5 gets the V002 header. Every other layout, including unknown ones, gets V001.
        /// </summary>
        private object ObterRegistro28DosCabecalhos(LoteNfts lote, List<RegistroNfts> registrosNfts, NftsSelectVersao selectVersao)
        {
            if (selectVersao.Layout is 5)
            {
                return ObterRegistro28DoCabecalhoV002(lote, registrosNfts, selectVersao);
            }

            return ObterRegistros28DoCabecalhoV001(lote, registrosNfts, selectVersao);
        }

        /// <summary>
        /// Throws when the list is empty. The header writes the entity's IM after NoSimbols only
        /// when Municipio is CODIGO_MUNICIPIO_SP, otherwise the default registration. The period
        /// comes from the first record.
        /// </summary>
        private object ObterRegistro28DoCabecalhoV002(LoteNfts lote, List<RegistroNfts> registrosNfts, NftsSelectVersao selectVersao)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(lote.EntidadeId, "Entidade");

            var header28 = new EnvioV28CabecalhoV002();
            var sp = entidade.Municipio is CODIGO_MUNICIPIO_SP;
            RegistroNfts registroPrincipal = registrosNfts.FirstOrDefault();
            
            if (registroPrincipal is null)
            {
                throw new Exception("Não foi encontrado notas de serviço");
            }

            header28.InscricaoMunicipal = sp ? entidade.IM.NoSimbols() : INSCRICAO_PADRAO_PARA_FORA_DO_MUNICIPIO_SP;
            header28.DataInicioPeriodo = registroPrincipal.DateBegin;
            header28.DataFimPeriodo = registroPrincipal.DateEnd;
            return header28;
        }

        /// <summary>
        /// Same rules as the V002 header, with the registration stored in
        /// InscricaoMunicipalDoTomadorOuIntermediario.
        /// </summary>
        private object ObterRegistros28DoCabecalhoV001(LoteNfts lote, List<RegistroNfts> registrosNfts, NftsSelectVersao selectVersao)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(lote.EntidadeId, "Entidade");

            var header28 = new EnvioV28CabecalhoV001();
            var sp = entidade.Municipio is CODIGO_MUNICIPIO_SP;
            RegistroNfts registroPrincipal = registrosNfts.FirstOrDefault();

            if (registroPrincipal is null)
            {
                throw new Exception("Não foi encontrado notas de serviço");
            }

            header28.InscricaoMunicipalDoTomadorOuIntermediario = sp ? entidade.IM.NoSimbols() : INSCRICAO_PADRAO_PARA_FORA_DO_MUNICIPIO_SP;
            header28.DataInicioPeriodo = registroPrincipal.DateBegin;
            header28.DataFimPeriodo = registroPrincipal.DateEnd;
            return header28;
        }

        /// <summary>
        /// Reads the movements once for the first record's period and builds one detail per record,
        /// passing each the movements of its own document. Records under any layout other than 4 or
        /// 5 add nothing. The detail builders add to the running totals, so the trailer must be
        /// built afterwards.
        /// </summary>
        private List<object> ObterRegistroDetalhes(LoteNfts lote, List<RegistroNfts> registroNfts, NftsSelectVersao selectVersao)
        {
            var registroPrincipal = registroNfts.FirstOrDefault();
            var reg = _movimentoRepositorio.GetAll(lote.EntidadeId, IndicadorOperacaoEnum.Entrada, registroPrincipal.DateBegin, registroPrincipal.DateEnd);
            var registros = registroNfts.ToList();
            var empresa = DBTaxOne.GetByKey<Entidade>(lote.EntidadeId, "Entidade");
            var engine = new List<object>();

            foreach (var notaFiscalTomada in registros)
            {
                // Receives the record, every movement of the period and the entity. The detail
                // builders read the document's movement, partner, address and fiscal data from it.
                var propriedadesDaNota = new PropriedadesDaNota(notaFiscalTomada, reg, empresa);
                var regMovimentos = reg.Where(c => c.DocEntry == notaFiscalTomada.DocEntry).ToList() ?? new List<Movimento>();

                switch (selectVersao.Layout)
                {
                    case 4:
                        var registrosVersao4 = ObterRegistro4Versao1(propriedadesDaNota, regMovimentos);
                        engine.Add(registrosVersao4);
                        break;
                    case 5:
                        var registroVersao5 = ObterRegistro4Versao2(propriedadesDaNota, regMovimentos);
                        engine.Add(registroVersao5);
                        break;
                }
            }

            return engine;
        }

        /// <summary>
        /// Builds one V001 detail. Throws when no movement was found for the document. The
        /// deduction uses sums over all the document's lines, while the rate and retention flag
        /// follow Movimento. The note value and deduction are added to the running totals read by
        /// the trailer.
        /// </summary>
        private EnvioV28T4V001 ObterRegistro4Versao1(PropriedadesDaNota propriedadesDaNota, List<Movimento> regMovimentos)
        {
            if (propriedadesDaNota.Movimento is null)
            {
                throw new Exception(string.Format("Não foi encontrado documento com o número [{0}]", propriedadesDaNota.NotaFiscalTomada.DocEntry));
            }

            var entidade = DBTaxOne.GetByKey<Entidade>(propriedadesDaNota.NotaFiscalTomada.EntidadeId);
            // The payment date is filled only for public-body movements, as yyyyMMdd, and is empty
            // otherwise. The subitem code is read from the item class field of the purchase
            // invoice lines.
            var dataDoPagamento = ObterDataDoPagamentoDeEntidadesDosOrgaosPublicos(propriedadesDaNota.Movimento.DocEntry, entidade.CompanyDb, propriedadesDaNota);
            var codigoDoSubitem = ObterCodigoDoSubitem(propriedadesDaNota.Movimento.DocEntry, entidade.CompanyDb);

            var dadosDoTomador = new EnvioV28T4V001();

            var valorNota = propriedadesDaNota.NotaFiscalTomada.DocTotal;
            var valorDeducao = regMovimentos.Sum(c => c.ValorIssRetido) > 0 ? regMovimentos.Sum(c => c.BaseIssRetido) : regMovimentos.Sum(c => c.ValorBaseIss);
            var base64Processing = valorDeducao > 0 ? valorNota > valorDeducao ? valorNota - valorDeducao : 0 : 0;
            var aliquotaProcessing = propriedadesDaNota.Movimento.ValorIssRetido > 0 ? propriedadesDaNota.Movimento.AliqIssRetido : propriedadesDaNota.Movimento.AliqIssValor;
            var retidoProcessing = propriedadesDaNota.Movimento.ValorIssRetido > 0 ? 1 : 2;

            dadosDoTomador.TipoDocumento = "02";
            // The series is left-padded with spaces to six characters. A longer series is kept
            // whole, since PadLeft never truncates. The V002 detail writes the series unpadded.
            dadosDoTomador.SerieDocumento = (propriedadesDaNota.Movimento.SeriesStr ?? string.Empty).PadLeft(6, ' ');
            dadosDoTomador.NumeroDocumento = propriedadesDaNota.Movimento.Serial;
            dadosDoTomador.DataPrestacaoServico = propriedadesDaNota.Movimento.DocDate;
            // Written as normal only when Situacao equals ConstantesNFTS.SituacaoRegular. Any
            // other value is written as cancelled.
            dadosDoTomador.SituacaoNFTS = propriedadesDaNota.Movimento.Situacao.Equals(ConstantesNFTS.SituacaoRegular) ? ConstantesNFTS.SituacaoNormal : ConstantesNFTS.SituacaoCancelada;
            dadosDoTomador.TributacaoDoServico = ConstantesNFTS.TributacaoServicoNormal;
            dadosDoTomador.ValoresDosServicos = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorNota)), 15);
            dadosDoTomador.ValorDasDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", base64Processing)), 15);
            dadosDoTomador.CodigoDoServicoTomadoOuIntermediado = ObterCodigoServicosReg28(propriedadesDaNota);
            // A null subitem becomes "0000", and "01.07" becomes "0107".
            dadosDoTomador.CodigoDoSubitemDaLista = ZeroEsquerda(SomenteNumeros(codigoDoSubitem ?? ""), 4);
            dadosDoTomador.Aliquota = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", aliquotaProcessing)), 4);
            dadosDoTomador.ISSRetido = retidoProcessing.ToString();
            dadosDoTomador.IndicadorCPFouCNPJdoPrestador = ObterIndicadorCpfCnpjDoPrestador(propriedadesDaNota.Movimento);
            dadosDoTomador.CPFouCNPJdoPrestador = ObterCPFouCNPJdoPrestador(propriedadesDaNota.Movimento);
            // The provider registration is TaxId3 after NoSimbols only when the address County is
            // the string "5344". Otherwise it is the default registration.
            dadosDoTomador.InscricaoMunicipalDoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.County.Equals(CODIGO_MUNICIPIO_SP.ToString()) ? propriedadesDaNota.InfFiscaisParceiroNegocio.TaxId3.NoSimbols() : INSCRICAO_PADRAO_PARA_FORA_DO_MUNICIPIO_SP;
            dadosDoTomador.NomeRazaoSocialDoPrestador = propriedadesDaNota.Movimento.CardName;
            dadosDoTomador.TipoDoEnderecoDoPrestador = propriedadesDaNota.ParceiroNegocio.AddID;
            dadosDoTomador.EnderecoDoPrestador = propriedadesDaNota.ParceiroNegocio.Address;
            dadosDoTomador.NumeroDoEnderecoDoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.StreetNo;
            dadosDoTomador.ComplementoDoEnderecoDoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.Building;
            dadosDoTomador.BairroDoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.Block;
            // The city comes from the movement, while the rest of the address comes from the
            // partner's address record.
            dadosDoTomador.CidadeDoPrestador = propriedadesDaNota.Movimento.Municipio;
            dadosDoTomador.UFdoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.State;
            dadosDoTomador.CEPdoPrestador = SomenteNumeros(propriedadesDaNota.EnderecoParceiroNegocio.ZipCode);
            dadosDoTomador.EmailDoPrestador = propriedadesDaNota.ParceiroNegocio.E_Mail;
            dadosDoTomador.TipoDeNFTS = TipoDeNFTS();
            dadosDoTomador.RegimeDeTributacao = TipoDeTributacao(propriedadesDaNota.Movimento.RegimeEspecialTributacao);
            dadosDoTomador.DataDePagamentoDaNota = dataDoPagamento;
            dadosDoTomador.DiscriminacaoDosServicos = (string.IsNullOrWhiteSpace(propriedadesDaNota.Movimento.DiscriminacaoServicosNfts) ? propriedadesDaNota.Movimento.Descricao : propriedadesDaNota.Movimento.DiscriminacaoServicosNfts).Replace("\r\n", "|").Replace("\r", "|").Replace("\n", "|");

            // These totals accumulate across calls. Only the trailer builders or
            // LimparTotalDeServicosETotaDeducoes reset them.
            _valorTotalServicos = valorNota + _valorTotalServicos;
            _valorTotalDeducao = base64Processing + _valorTotalDeducao;

            return dadosDoTomador;
        }

        /// <summary>
        /// Builds the V002 detail by the same rules as ObterRegistro4Versao1. It also writes
        /// CodigoCei, CodigoObra and an empty reserved field, and leaves the series unpadded.
        /// </summary>
        private EnvioV28T4V002 ObterRegistro4Versao2(PropriedadesDaNota propriedadesDaNota, List<Movimento> regMovimentos)
        {
            if (propriedadesDaNota.Movimento is null)
            {
                throw new Exception(string.Format("Não foi encontrado documento com o número [{0}]", propriedadesDaNota.NotaFiscalTomada.DocEntry));
            }

            var entidade = DBTaxOne.GetByKey<Entidade>(propriedadesDaNota.NotaFiscalTomada.EntidadeId);
            var dataDoPagamento = ObterDataDoPagamentoDeEntidadesDosOrgaosPublicos(propriedadesDaNota.Movimento.DocEntry, entidade.CompanyDb, propriedadesDaNota);
            var codigoDoSubitem = ObterCodigoDoSubitem(propriedadesDaNota.Movimento.DocEntry, entidade.CompanyDb);

            var regev4v1 = new EnvioV28T4V002();

            var valorNota = propriedadesDaNota.NotaFiscalTomada.DocTotal;
            var valorDeducao = regMovimentos.Sum(c => c.ValorIssRetido) > 0 ? regMovimentos.Sum(c => c.BaseIssRetido) : regMovimentos.Sum(c => c.ValorBaseIss);
            var base64Processing = valorDeducao > 0 ? valorNota > valorDeducao ? valorNota - valorDeducao : 0 : 0;
            var aliquotaProcessing = propriedadesDaNota.Movimento.ValorIssRetido > 0 ? propriedadesDaNota.Movimento.AliqIssRetido : propriedadesDaNota.Movimento.AliqIssValor;
            var retidoProcessing = propriedadesDaNota.Movimento.ValorIssRetido > 0 ? 1 : 2;

            regev4v1.TipoDocumento = "02";
            regev4v1.SerieDocumento = propriedadesDaNota.Movimento.SeriesStr;
            regev4v1.NumeroDocumento = propriedadesDaNota.Movimento.Serial;
            regev4v1.DataPrestacaoServico = propriedadesDaNota.Movimento.DocDate;
            regev4v1.SituacaoNFTS = propriedadesDaNota.Movimento.Situacao.Equals(ConstantesNFTS.SituacaoRegular) ? ConstantesNFTS.SituacaoNormal : ConstantesNFTS.SituacaoCancelada;
            regev4v1.TributacaoDoServico = ConstantesNFTS.TributacaoServicoNormal;
            regev4v1.ValoresDosServicos = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", valorNota)), 15);
            regev4v1.ValorDasDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", base64Processing)), 15);
            regev4v1.CodigoDoServicoTomadoOuIntermediado = ObterCodigoServicosReg28(propriedadesDaNota);
            regev4v1.CodigoDoSubitemDaLista = ZeroEsquerda(SomenteNumeros(codigoDoSubitem ?? ""), 4);
            regev4v1.Aliquota = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", aliquotaProcessing)), 4);
            regev4v1.ISSRetido = retidoProcessing.ToString();
            regev4v1.IndicadorCPFouCNPJdoPrestador = ObterIndicadorCpfCnpjDoPrestador(propriedadesDaNota.Movimento);
            regev4v1.CPFouCNPJdoPrestador = ObterCPFouCNPJdoPrestador(propriedadesDaNota.Movimento);
            regev4v1.InscricaoMunicipalDoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.County.Equals(CODIGO_MUNICIPIO_SP.ToString()) ? propriedadesDaNota.InfFiscaisParceiroNegocio.TaxId3.NoSimbols() : INSCRICAO_PADRAO_PARA_FORA_DO_MUNICIPIO_SP;
            regev4v1.NomeRazaoSocialDoPrestador = propriedadesDaNota.Movimento.CardName;
            regev4v1.TipoDoEnderecoDoPrestador = propriedadesDaNota.ParceiroNegocio.AddID;
            regev4v1.EnderecoDoPrestador = propriedadesDaNota.ParceiroNegocio.Address;
            regev4v1.NumeroDoEnderecoDoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.StreetNo;
            regev4v1.ComplementoDoEnderecoDoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.Building;
            regev4v1.BairroDoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.Block;
            regev4v1.CidadeDoPrestador = propriedadesDaNota.Movimento.Municipio;
            regev4v1.UFdoPrestador = propriedadesDaNota.EnderecoParceiroNegocio.State;
            regev4v1.CEPdoPrestador = SomenteNumeros(propriedadesDaNota.EnderecoParceiroNegocio.ZipCode);
            regev4v1.EmailDoPrestador = propriedadesDaNota.ParceiroNegocio.E_Mail;
            regev4v1.TipoDeNFTS = TipoDeNFTS();
            regev4v1.RegimeDeTributacao = TipoDeTributacao(propriedadesDaNota.Movimento.RegimeEspecialTributacao);
            regev4v1.CadastroEspecificoDoInss = propriedadesDaNota.Movimento.CodigoCei;
            regev4v1.NumeroInscricaoDaObra = propriedadesDaNota.Movimento.CodigoObra;
            regev4v1.CampoReservado = string.Empty;
            regev4v1.DataDePagamentoDaNota = dataDoPagamento;
            regev4v1.DiscriminacaoDosServicos = (string.IsNullOrWhiteSpace(propriedadesDaNota.Movimento.DiscriminacaoServicosNfts) ? propriedadesDaNota.Movimento.Descricao : propriedadesDaNota.Movimento.DiscriminacaoServicosNfts).Replace("\r\n", "|").Replace("\r", "|").Replace("\n", "|");

            _valorTotalServicos = valorNota + _valorTotalServicos;
            _valorTotalDeducao = base64Processing + _valorTotalDeducao;

            return regev4v1;
        }

        /// <summary>
        /// Returns 1, the NFTS type written in every version 24 and version 28 detail.
        /// </summary>
        private int TipoDeNFTS()
        {
            return 1;
        }

        /// <summary>
        /// Returns "T", the value written to TributacaoServico in every version 24 detail.
        /// </summary>
        private string TributacaoServico()
        {
            return "T";
        }

        /// <summary>
        /// Precedence: a CFOP starting with either ConstantesNFTS prefix gives Exterior. Failing
        /// that, a non-empty CPF gives Cpf, then a non-empty CNPJ gives Cnpj, else the result is
        /// empty. A movement with both CPF and CNPJ is flagged as Cpf.
        /// </summary>
        private string ObterIndicadorCpfCnpjDoPrestador(Movimento movimento)
        {
            if (movimento.Cfop.StartsWith(ConstantesNFTS.CfopEntrada) || movimento.Cfop.StartsWith(ConstantesNFTS.CfopSaida))
            {
                return ConstantesNFTS.Exterior;
            }
            else if (!string.IsNullOrEmpty(movimento.Cpf))
            {
                return ConstantesNFTS.Cpf;
            }
            else if (!string.IsNullOrEmpty(movimento.Cnpj))
            {
                return ConstantesNFTS.Cnpj;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Exterior providers get "0". Otherwise the method returns a CNPJ with 14 characters after
        /// NoSimbols, then an 11-digit CPF, else an empty string. A null Cpf reaching the CPF test
        /// makes Regex.Split inside SomenteNumeros throw.
        /// </summary>
        private string ObterCPFouCNPJdoPrestador(Movimento movimento)
        {
            if (ObterIndicadorCpfCnpjDoPrestador(movimento).Equals(ConstantesNFTS.Exterior))
            {
                return "0";
            }

            var cnpjNumerico = movimento.Cnpj?.NoSimbols() ?? string.Empty;

            if (cnpjNumerico.Length is 14)
            {
                return cnpjNumerico;
            }

            if (SomenteNumeros(movimento.Cpf).Length is 11)
            {
                return SomenteNumeros(movimento.Cpf);
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps the movement's special regime: "9" becomes "4" and "10" becomes "5". Null, empty or
        /// any other value becomes "0".
        /// </summary>
        public string TipoDeTributacao(string tipoRegime)
        {
            if (string.IsNullOrEmpty(tipoRegime))
            {
                return "0";
            }

            if (tipoRegime is "9")
            {
                return "4";
            }

            if (tipoRegime is "10")
            {
                return "5";
            }

            return "0";
        }

        /// <summary>
        /// Layout 4 trailer built from the running totals, with the count of records passed in. The
        /// totals are then cleared so the next lote starts at zero.
        /// </summary>
        private object ObterRegistroRodape(List<RegistroNfts> registroNfts)
        {
            var registro28Rodape = new EnvioV28T9RodapeV001();
            registro28Rodape.NumeroLinhaDetalheTipo4 = registroNfts.Count;
            registro28Rodape.ValorTotalDosServicos = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", _valorTotalServicos)), 15);
            registro28Rodape.ValorTotalDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", _valorTotalDeducao)), 15);

            LimparTotalDeServicosETotaDeducoes();
            return registro28Rodape;
        }

        private void LimparTotalDeServicosETotaDeducoes()
        {
            _valorTotalServicos = default;
            _valorTotalDeducao = default;
        }

        /// <summary>
        /// Layout 5 trailer, built and cleared by the same rules as ObterRegistroRodape.
        /// </summary>
        private object ObterRegistro28DoRodapeV002(List<RegistroNfts> registroNfts)
        {
            var registro28Rodape = new EnvioV28T9RodapeV002();
            registro28Rodape.NumeroLinhaDetalheTipo4 = registroNfts.Count;
            registro28Rodape.ValorTotalDosServicos = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", _valorTotalServicos)), 15);
            registro28Rodape.ValorTotalDeducoes = ZeroEsquerda(SomenteNumeros(string.Format("{0:#.#,0}", _valorTotalDeducao)), 15);

            LimparTotalDeServicosETotaDeducoes();
            return registro28Rodape;
        }

        /// <summary>
        /// Versao 1 uses the E1 to E4 types whatever the layout. Versao 2 uses the layout 1 or
        /// layout 2 types, and any other layout falls to the V003 detail. For other versions the
        /// layout alone decides: 4 or 5, else it throws. Each set must hold the types its builder
        /// adds.
        /// </summary>
        private static MultiRecordEngine GetEngineEnvio(NftsSelectVersao selectVersao)
        {
            if (selectVersao.Versao is 1)
            {
                return new MultiRecordEngine(
                typeof(RegistroE1),
                typeof(RegistroE2),
                typeof(RegistroE3),
                typeof(RegistroE4));
            }

            if (selectVersao.Versao is 2)
            {
                if (selectVersao.Layout == 1)
                {
                    return new MultiRecordEngine(
                    typeof(EnvioV24Cabecalho),
                    typeof(EnvioV24T2V001),
                    typeof(EnvioV24T9Rodape));
                }

                if (selectVersao.Layout is 2)
                {
                    return new MultiRecordEngine(
                    typeof(EnvioV24Cabecalho),
                    typeof(RegistroV24T2V002),
                    typeof(EnvioV24T9Rodape));
                }

                return new MultiRecordEngine(
                    typeof(EnvioV24Cabecalho),
                    typeof(RegistroV24T2V003),
                    typeof(EnvioV24T9Rodape));
            }

            if (selectVersao.Layout is 4)
            {
                return new MultiRecordEngine(
                typeof(EnvioV28CabecalhoV001),
                typeof(EnvioV28T4V001),
                typeof(EnvioV28T9RodapeV001));
            }

            if (selectVersao.Layout is 5)
            {
                return new MultiRecordEngine(
                typeof(EnvioV28CabecalhoV002),
                typeof(EnvioV28T4V002),
                typeof(EnvioV28T9RodapeV002));
            }

            throw new Exception("Não foi encontrado modelo de Layout");
        }

        /// <summary>
        /// Removes every record of the lote first, then the lote itself; a null lote is ignored.
        /// The status is not checked, so a sent or authorized lote is removed the same way.
        /// </summary>
        public void DeleteLote(LoteNfts lote)
        {
            if (lote is null)
            {
                return;
            }

            var registros = GetNfsByLote(lote.Id);
            foreach (RegistroNfts registro in registros)
            {
                registro.Remove();
            }
            lote.Remove();
        }

        /// <summary>
        /// Lotes still in Process status. The entity filter uses the field-name constant from
        /// RegistroNfts.
        /// </summary>
        public List<LoteNfts> GetLoteOpened(int entidadeId)
        {
            return DBTaxOne.GetAll<LoteNfts>(
                new KeyValuePair<string, dynamic>(RegistroNfts.FieldsName.EntidadeId, entidadeId),
                new KeyValuePair<string, dynamic>(LoteNfts.FieldsName.StatusId, StatusLoteDocEnum.Process));
        }

        /// <summary>
        /// Lotes whose file was written and which are waiting for a return file.
        /// </summary>
        public List<LoteNfts> GetLoteSent(int entidadeId)
        {
            return DBTaxOne.GetAll<LoteNfts>(
                new KeyValuePair<string, dynamic>(RegistroNfts.FieldsName.EntidadeId, entidadeId),
                new KeyValuePair<string, dynamic>(LoteNfts.FieldsName.StatusId, StatusLoteDocEnum.AwaintingReturn));
        }


        /// <summary>
        /// Filters on the raw status value 2 rather than a named enum member.
        /// </summary>
        public List<LoteNfts> GetLoteProcessed(int entidadeId)
        {
            return DBTaxOne.GetAll<LoteNfts>(
                new KeyValuePair<string, dynamic>(RegistroNfts.FieldsName.EntidadeId, entidadeId),
                new KeyValuePair<string, dynamic>(LoteNfts.FieldsName.StatusId, 2));
        }

        /// <summary>
        /// Records belonging to one lote, as used by DeleteLote.
        /// </summary>
        public List<RegistroNfts> GetNfsByLote(int loteId)
        {
            return DBTaxOne.GetAll<RegistroNfts>(
                new KeyValuePair<string, dynamic>(RegistroNfts.FieldsName.LoteId, loteId));
        }

        /// <summary>
        /// Only for movements flagged OrgaoPublico. Reads OVPM.DocDate through VPM2 where
        /// VPM2.DocNum equals OVPM.DocEntry, InvType is 18 and VPM2.DocEntry is docEntry. The date
        /// is returned as yyyyMMdd. A null or empty result, or a non-public movement, gives an
        /// empty string.
        /// </summary>
        public string ObterDataDoPagamentoDeEntidadesDosOrgaosPublicos(int docEntry, string companyDb, PropriedadesDaNota propriedadesDaNota)
        {
            if (propriedadesDaNota.Movimento.OrgaoPublico)
            {
                // The database name is escaped before being placed between brackets. docEntry is
                // an int, so only digits reach the query text from it.
                var banco = EscaparIdentificador(companyDb);
                var query = ConvertExtension.ConvertSql(string.Format(@"select o.[DocDate] 
                            from  [{0}]..[OVPM] o
                            inner join [{1}]..[VPM2] v 
                            on v.[DocNum] = o.[DocEntry] 
                            and v.[InvType]  = 18
                            where v.[DocEntry] = {2}", banco, banco, docEntry));

                var data = Connection.Instance.SqlExecuteScalar<string>(query);

                if (!string.IsNullOrEmpty(data))
                {
                    return data.To<DateTime>().ToString("yyyyMMdd");
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns U_B1SYS_ItmClssC for an item on purchase invoice docEntry, joining OPCH, PCH1
        /// and OITM. With several lines, the value is whichever row the scalar call returns. The
        /// result may be null, which callers turn into "0000".
        /// </summary>
        public string ObterCodigoDoSubitem(int docEntry, string companyDb)
        {
            var banco = EscaparIdentificador(companyDb);
            var query = ConvertExtension.ConvertSql(string.Format(@"select o2.[U_B1SYS_ItmClssC] 
                        FROM [{0}]..[OPCH] o 
                        INNER JOIN [{1}]..[PCH1] p ON o.[DocEntry] = p.[DocEntry] 
                        INNER JOIN [{2}]..[OITM] o2 ON o2.[ItemCode] = p.[ItemCode] AND o.[DocEntry] = {3}", banco, banco, banco, docEntry));

            return Connection.Instance.SqlExecuteScalar<string>(query);
        }

        /// <summary>
        /// Doubles every "]" so that a name containing one stays inside the [..] delimiters: "a]b"
        /// becomes "a]]b". Null becomes an empty string.
        /// </summary>
        private static string EscaparIdentificador(string identificador)
        {
            return (identificador ?? string.Empty).Replace("]", "]]");
        }
    }
}
