/*
 * Imports a file listing the invoices to declare and records each invoice and item under a new
 * process. It then validates the process by matching each invoice's NFe key to a business document
 * and filling its items with tax codes and rates. Finally it serializes the process into a monthly
 * declaration XML, or builds a separate gabarito XML of interstate entry items. The process status
 * moves Open on import, Validate after validation and Processed after export, and the two cancel
 * methods step it back. Each public write runs inside a "default" transaction that is completed
 * only after every step before it has succeeded.
 */
using DIA.Schemas;
using FileHelpers;
using Obberel.DI;
using Obberel.DI.B1.Documents;
using Obberel.DI.B1.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GaldeZa.DI.DIA;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls;
using GaldeZa.DI.ObjectTypes;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Repositories;
using TaxOne.Tipos;
using Tano = DIA.Schemas.Tano;
using Tmes = DIA.Schemas.Tmes;
using TBooleano = DIA.Schemas.TBooleano;
using TDeclaracaoMensal = DIA.Schemas.TDeclaracaoMensal;
using TDeclaracaoMensalInfDeclaracaoMensalNotaFiscal = DIA.Schemas.TDeclaracaoMensalInfDeclaracaoMensalNotaFiscal;
using TDeclaracaoMensalInfDeclaracaoMensalNotaFiscalProduto = DIA.Schemas.TDeclaracaoMensalInfDeclaracaoMensalNotaFiscalProduto;

namespace GaldeZa.DI.DIA
{
    /// <summary>
    /// Stateless service: each method loads what it needs through DBTaxOne or the company database,
    /// so an instance can be created freely, as Process does.
    /// </summary>
    public class ServiceDia
    {
        /// <summary>
        /// Used both for dates written into the XML and for the date part of the declaration file
        /// name.
        /// </summary>
        private const string ShortDateFormat = "yyyy-MM-dd";
        /// <summary>
        /// Compared with a document's SeqCode during validation; any other SeqCode marks the
        /// invoice as informed by the contributor.
        /// </summary>
        private const int SeqCodeExterno = -2;

        /// <summary>
        /// Builds the gabarito from the selected record and writes it to pathName as
        /// gabarito-{EntidadeId}.xml, overwriting or creating as FileService decides; GerarHist is
        /// called with the same object afterwards.
        /// </summary>
        public void CreateXml(GabaritoDia gabaritoDiaSelected, string pathName)
        {
            var gabarito = GetGabarito(gabaritoDiaSelected);
            var serial = new XmlSerializer<TEnvGabarito>();
            var serialize = serial.Serialize(gabarito);
            new FileService().WriteFile(Path.Combine(pathName, $"gabarito-{gabaritoDiaSelected.EntidadeId}.xml"),
                serialize);
            GerarHist(gabarito);
        }

        private void GerarHist(TEnvGabarito gabarito)
        {
        }

        /// <summary>
        /// Serializes the declaration and names the file Dia-{Id}-{server date as yyyy-MM-dd}.xml.
        /// The date comes from the database server, not the local clock, so two exports of the same
        /// process on the same server day target the same file.
        /// </summary>
        public void CreatXmlProcess(ProcessDia processDia, string pathName)
        {
            var process = GetProcess(processDia);
            var serial = new XmlSerializer<TDeclaracaoMensal>();
            var serialize = serial.Serialize(process);

            new FileService().WriteFile(
                Path.Combine(pathName,
                    $"Dia-{processDia.Id}-{Obberel.DI.DataBaseAdapter.GetServerDate().ToString(ShortDateFormat)}.xml"),
                serialize);
        }

        /// <summary>
        /// Fills the declaration header from the entity and the responsible person, both loaded by
        /// key, and then attaches the invoice list. The IE loses '.', '/', '\' and '-' characters.
        /// The year and month come from DataApresentacao; the month is padded, so 3 becomes "03"
        /// before ParseEnumItem maps it to Tmes. Any parse error is reported against the Data
        /// field.
        /// </summary>
        private TDeclaracaoMensal GetProcess(ProcessDia pProcessDia)
        {
            var declaracaoMensalList = new TDeclaracaoMensal();

            var entity = DBTaxOne.GetByKey<Entidade>(pProcessDia.EntidadeId);
            var responsible = DBTaxOne.GetByKey<Responsavel>(pProcessDia.Responsavel);

            declaracaoMensalList.infDeclaracaoMensal = new TDeclaracaoMensalInfDeclaracaoMensal();

            declaracaoMensalList.infDeclaracaoMensal.versao = "01";
            declaracaoMensalList.infDeclaracaoMensal.ieContribuinteDeclarante =
                entity.IE.RemoveCharacter("./\\-", "");
            declaracaoMensalList.infDeclaracaoMensal.anoApresentacao =
                pProcessDia.DataApresentacao.Year.ToString(CultureInfo.InvariantCulture).ParseEnumItem<Tano>("anoEnvio",
                    pProcessDia.TableName, ProcessDia.FieldsName.Data);
            declaracaoMensalList.infDeclaracaoMensal.mesApresentacao = pProcessDia.DataApresentacao.Month
                .ToString(CultureInfo.InvariantCulture).PadLeft(2, '0').ParseEnumItem<Tmes>("mesEnvio",
                    pProcessDia.TableName, ProcessDia.FieldsName.Data);
            declaracaoMensalList.infDeclaracaoMensal.nomeResponsavel = responsible.Nome;
            // DDD and number are joined before cleaning, so "(11)" and "1234-5678" become
            // "1112345678".
            declaracaoMensalList.infDeclaracaoMensal.foneResponsavel =
                (responsible.FoneDDD + responsible.Fone).RemoveCharacter("./\\-()", "");
            declaracaoMensalList.infDeclaracaoMensal.emailResponsavel = responsible.Email;
            declaracaoMensalList.infDeclaracaoMensal.listaNotasFiscais = GetListInvoices(pProcessDia, entity);
            // Must follow the assignment of listaNotasFiscais, because the count is taken from the
            // array just built.
            declaracaoMensalList.infDeclaracaoMensal.numNotasArquivo =
                declaracaoMensalList.infDeclaracaoMensal.listaNotasFiscais.Count().ToString();

            return declaracaoMensalList;
        }

        /// <summary>
        /// Produces one declaration entry per stored invoice of the process, in the order
        /// GetNotasDeclararDia returns them. numItens counts every stored item, but products are
        /// emitted only for recognized invoices, so an unrecognized invoice carries a nonzero count
        /// with an empty produto array.
        /// </summary>
        private TDeclaracaoMensalInfDeclaracaoMensalNotaFiscal[] GetListInvoices(ProcessDia pProcessDia,
            Entidade entity)
        {
            var notasFiscais = new List<TDeclaracaoMensalInfDeclaracaoMensalNotaFiscal>();

            foreach (var nota in GetNotasDeclararDia(pProcessDia))
            {
                var notaFiscal = new TDeclaracaoMensalInfDeclaracaoMensalNotaFiscal();
                var itensDia = GetItensDia(nota.Id);

                notaFiscal.chaveNFe = nota.ChaveNfe;
                // DocDate stays at DateTime.MinValue for invoices validation never matched, and
                // then the emission date is left out.
                if (nota.DocDate > DateTime.MinValue)
                {
                    notaFiscal.dataEmissaoNFe = nota.DocDate.ToString(ShortDateFormat);
                }

                notaFiscal.reconheceNFe = nota.Reconhece ? TBooleano.S : TBooleano.N;
                notaFiscal.nfeInformadaPeloContribuinte =
                    nota.InformadaPeloContribuinte ? TBooleano.S : TBooleano.N;
                notaFiscal.numItens = itensDia.Count.ToString(CultureInfo.InvariantCulture);
                notaFiscal.numOrdemNota = nota.Ordem.ToString(CultureInfo.InvariantCulture);

                var produtos = new List<TDeclaracaoMensalInfDeclaracaoMensalNotaFiscalProduto>();

                // Reconhece is set by Validate, or by a user edit saved through Update; only these
                // invoices get product detail.
                if (nota.Reconhece)
                {
                    foreach (var item in itensDia)
                    {
                        var produto = new TDeclaracaoMensalInfDeclaracaoMensalNotaFiscalProduto();

                        produto.valorBaseCalculoItem =
                            Math.Round(item.ValorItem, 2).ToString(CultureInfo.InvariantCulture);

                        produto.codTipoTributacao = item.CodTributacao;

                        produto.numItemNFe = item.Ordem.ToString(CultureInfo.InvariantCulture);

                        // With an item code the internal code is the (optionally length-capped)
                        // item code and the index is Item2; otherwise the finished-product text is
                        // used as the internal code.
                        if (!string.IsNullOrEmpty(item.ItemCode))
                        {
                            produto.indiceCodGeralProdutoSpecified = true;
                            // When DelSpecialCharFromItemCode is set, only MaxLength(20) is
                            // applied here; the NoSimbols cleanup is used only for codGeralProduto
                            // below.
                            produto.codInternoProduto = entity.DelSpecialCharFromItemCode
                                ? item.ItemCode.MaxLength(20)
                                : item.ItemCode;
                            produto.indiceCodGeralProduto = TindiceCodGeral.Item2;
                        }
                        else
                        {
                            produto.indiceCodGeralProdutoSpecified = true;
                            produto.codInternoProduto = entity.DelSpecialCharFromItemCode
                                ? item.ProdutoAcabado.MaxLength(20)
                                : item.ProdutoAcabado;
                        }

                        produto.codGeralProduto = item.CodProdutoNfe;
                        produto.codGeralProduto = entity.DelSpecialCharFromItemCode
                            ? item.CodProdutoNfe.NoSimbols().MaxLength(20)
                            : item.CodProdutoNfe;

                        produto.valorMultiplicador =
                            Math.Round(item.ValorMultiplicador, 2).ToString(CultureInfo.InvariantCulture);

                        // The multiplier is a percentage: ValorItem 200 with multiplier 12 gives
                        // 24. Rounding happens only when formatting, and Math.Round on decimal
                        // rounds half to even, so 2.345 becomes "2.34".
                        var valorImpostoDeclarado = item.ValorItem * (item.ValorMultiplicador / 100);

                        produto.valorImpostoDeclarado = Math.Round(valorImpostoDeclarado, 2)
                            .ToString(CultureInfo.InvariantCulture);

                        // Only finished products tied to this item's NFe product code count. One
                        // match is used as is. Several matches are comma-joined, with the names
                        // capped by MaxLength(300) and the NCMs limited to the first 30 entries
                        // but not capped in length.
                        var produtosAcabados = item.ProdutosAcabados
                            .Where(x => x.CodProdutoNfe == item.CodProdutoNfe).ToList();

                        var prodAcabadoString =
                            produtosAcabados.Count == 1 ? produtosAcabados.First().ProdutoAcabado :
                                string.Join(",", produtosAcabados.Select(acabado => acabado.ProdutoAcabado)).MaxLength(300);

                        var ncmProdAcabadoString =
                            produtosAcabados.Count == 1
                                ? produtosAcabados.First().NcmProdutoAcabado
                                : string.Join(",",
                                    produtosAcabados.Take(30).Select(acabado => acabado.NcmProdutoAcabado));

                        // No match gives an empty joined string, and so does a single match with a
                        // null or empty value; in both cases the item's own ProdutoAcabado /
                        // NcmProdutoAcabado is used instead, and if that is empty too the field
                        // stays unset.
                        if (!string.IsNullOrEmpty(prodAcabadoString))
                        {
                            produto.prodAcabado = prodAcabadoString;
                        }
                        else if (!string.IsNullOrEmpty(item.ProdutoAcabado))
                        {
                            produto.prodAcabado = item.ProdutoAcabado;
                        }

                        if (!string.IsNullOrEmpty(ncmProdAcabadoString))
                        {
                            produto.ncmProdAcabado = ncmProdAcabadoString;
                        }
                        else if (!string.IsNullOrEmpty(item.NcmProdutoAcabado))
                        {
                            produto.ncmProdAcabado = item.NcmProdutoAcabado;
                        }
                        
                        // CodOrigem holds the cst value read at import; the origin country is sent
                        // only for codes "1" and "2" and only when a country is filled.
                        if (!string.IsNullOrWhiteSpace(item.CodPais)
                            && new[] {"1", "2"}.Contains(item.CodOrigem))
                        {
                            produto.codPaisOrigem = item.CodPais;
                        }

                        produtos.Add(produto);
                    }
                }

                // Unrecognized invoices get an empty array here, not null.
                notaFiscal.produto = produtos.ToArray();
                notasFiscais.Add(notaFiscal);
            }

            return notasFiscais.ToArray();
        }

        /// <summary>
        /// Mirrors GetProcess for the gabarito: same IE cleanup and enum parsing, but the year and
        /// month come from DataInicial. The product count is taken from the array after it is
        /// built.
        /// </summary>
        private TEnvGabarito GetGabarito(GabaritoDia pGabaritoDiaSelected)
        {
            var envGabarito = new TEnvGabarito();
            var entity = DBTaxOne.GetByKey<Entidade>(pGabaritoDiaSelected.EntidadeId);

            envGabarito.infGabarito = new TEnvGabaritoInfGabarito();
            envGabarito.infGabarito.versao = "01";
            envGabarito.infGabarito.ieContribuinteDeclarante = entity.IE.RemoveCharacter("./\\-", "");

            envGabarito.infGabarito.anoEnvio = pGabaritoDiaSelected.DataInicial.Year
                .ToString(CultureInfo.InvariantCulture).ParseEnumItem<Tano>("anoEnvio",
                    pGabaritoDiaSelected.TableName, GabaritoDia.FieldsName.DataInicial);

            envGabarito.infGabarito.mesEnvio = pGabaritoDiaSelected.DataInicial.Month.ToString(CultureInfo.InvariantCulture)
                .PadLeft(2, '0').ParseEnumItem<Tmes>("mesEnvio",
                    pGabaritoDiaSelected.TableName, GabaritoDia.FieldsName.DataInicial);

            envGabarito.infGabarito.listaProdutos = GetListaProdutos(entity, pGabaritoDiaSelected);

            envGabarito.infGabarito.numProdutosDeclarados =
                envGabarito.infGabarito.listaProdutos.Count().ToString(CultureInfo.InvariantCulture);

            return envGabarito;
        }

        /// <summary>
        /// Starts from every item in the entity's company database and keeps only codes that
        /// appeared in interstate entry movements for the period. The remaining items are numbered
        /// 1, 2, 3… in list order, and that number becomes numOrdemProduto.
        /// </summary>
        private static TEnvGabaritoInfGabaritoProduto[] GetListaProdutos(Entidade pEntidade,
            GabaritoDia pGabaritoDiaSelected)
        {
            var produtos = new List<TEnvGabaritoInfGabaritoProduto>();
            var itens = Obberel.DI.B1.Helpers.B1Helper.GetAll<Obberel.DI.B1.Itens.Item>(pEntidade.CompanyDb);
            var itensInterestaduais = GetItensInterestaduais(pGabaritoDiaSelected);

            itens.RemoveAll(item => !itensInterestaduais.Contains(item.ItemCode));

            var index = 1;
            foreach (var item in itens)
            {
                var produto = new TEnvGabaritoInfGabaritoProduto();
                // The tax-code lookup filters only by ItemCode, not by entity, and takes the first
                // row found.
                var codigoTributacao = DBTaxOne.GetAll<ItemCodigoTributacaoDia>(new KeyValuePair<string, object>(
                        ItemCodigoTributacaoDia.FieldsName.ItemCode, item.ItemCode)).FirstOrDefault();

                produto.numOrdemProduto = index.ToString(CultureInfo.InvariantCulture);
                produto.codInternoProduto =
                    pEntidade.DelSpecialCharFromItemCode ? item.ItemCode.MaxLength(20) : item.ItemCode;
                produto.descInternaProduto = item.ItemName;
                produto.indiceCodGeralProdutoSpecified = true;
                // Left null unless a non-blank mapped code exists, so items without a mapping are
                // serialized with no tax type.
                produto.codTipoTributacao = null;

                if (codigoTributacao != null && !string.IsNullOrWhiteSpace(codigoTributacao.CodigoTributacaoCodigo))
                {
                    produto.codTipoTributacao = codigoTributacao.CodigoTributacaoCodigo;
                }

                index++;
                produtos.Add(produto);
            }

            return produtos.ToArray();
        }

        /// <summary>
        /// Returns the distinct item codes of entry movements of the entity between DataInicial and
        /// DataFinal whose Estado is not "AM". The result is materialized as a list so the caller's
        /// repeated Contains checks do not re-run the repository query.
        /// </summary>
        private static IEnumerable<string> GetItensInterestaduais(GabaritoDia pGabaritoDiaSelected)
        {
            var movimentoRepositorio = new MovimentoRepositorio();

            return movimentoRepositorio
                .GetAll(pGabaritoDiaSelected.EntidadeId, IndicadorOperacaoEnum.Entrada,
                    pGabaritoDiaSelected.DataInicial, pGabaritoDiaSelected.DataFinal)
                .Where(v => v.Estado != "AM").Select(v => v.Item).Distinct().ToList();
        }

        /// <summary>
        /// Registers a new process for a file: rejects a file name already used, stores the file
        /// bytes, and then writes one row per invoice and item through GetNotasDeclarar. The
        /// process row is added first because the invoice rows need its generated Id.
        /// </summary>
        public void Add(int entidadeId, string fileName)
        {
            using (var trans = TransManager.GetTrans("default", true))
            {
                ValidateFileName(Path.GetFileName(fileName));
                var entity = DBTaxOne.GetByKey<Entidade>(entidadeId);
                var processarDia = DBTaxOne.CreateObject<ProcessDia>();
                // When the entity has no accountant, this returns an empty Responsavel, and its
                // default ID is stored as the responsible.
                var responsavel = ObterContador(entity);

                processarDia.Status = DiaProcessStatusType.Open;
                processarDia.File = new MemoryStream(File.ReadAllBytes(fileName));
                processarDia.Descricao = Path.GetFileName(fileName);
                processarDia.EntidadeId = entidadeId;
                // Data and DataApresentacao both start as the local time of the import; Validate
                // can later replace DataApresentacao.
                processarDia.Data = DateTime.Now;
                processarDia.DataApresentacao = DateTime.Now;
                processarDia.InscricaoEstadual = entity.IE;
                processarDia.Usuario = Connection.Instance.ConnectionParameter.UserName;
                processarDia.Responsavel = responsavel.ID;
                processarDia.Add();

                GetNotasDeclarar(fileName, processarDia.Id);

                if (string.IsNullOrEmpty(fileName))
                {
                    throw new Exception("Não foi possível gerar um nome de arquivo para o DIA!");
                }

                trans.Complete();
            }
        }

        /// <summary>
        /// Retorn o Contador da Entidade
        /// </summary>
        /// <param name="entidade">Entidade que está sendo processada</param>
        public Responsavel ObterContador(Entidade entidade)
        {
            // FillLines loads the Responsaveis links before iterating. The first linked person for
            // whom IsContador holds wins, so link order decides between several accountants.
            entidade.FillLines();
            foreach (var re in entidade.Responsaveis)
            {
                var responsavel = DBTaxOne.GetByKey<Responsavel>(re.Responsavel);
                if (responsavel.IsContador())
                    return responsavel;
            }

            return new Responsavel();
        }

        /// <summary>
        /// The check is on Descricao, which Add fills with the bare file name, so the same name
        /// imported from a different folder is also rejected. The message includes the Id of the
        /// existing process.
        /// </summary>
        private void ValidateFileName(string pFileName)
        {
            var db = DBTaxOne.CreateObject<ProcessDia>();
            var query = new TableQuery(db, false);
            query.Where.Add(new QueryParam(db.Collumns[ProcessDia.FieldsName.Descricao], pFileName));
            var processDia = db.FillCollection<ProcessDia>(query).FirstOrDefault();

            if (processDia != null)
            {
                throw new Exception($"Arquivo {pFileName} já cadastrado para o DIA {processDia.Id}");
            }
        }

        /// <summary>
        /// Reads the file as XML of TNotasDeclarar. For each invoice it stores the process Id, NFe
        /// key and order number; for each product it stores order, codes, description, the cst as
        /// CodOrigem and the value parsed by ParseDecimalXml, linked to the invoice's generated Id
        /// and order. The returned object holds the values of the last invoice processed.
        /// </summary>
        public NotasDeclararDia GetNotasDeclarar(string pFileName, int pProcessDiaId)
        {
            var str = File.ReadAllText(pFileName);
            var serializer = new XmlSerializer<TNotasDeclarar>();
            var notasDeclarar = serializer.Deserialize(str);
            var notasDeclararDia = DBTaxOne.CreateObject<NotasDeclararDia>();
            var notasDeclararItensDia = DBTaxOne.CreateObject<NotasDeclararItensDia>();

            foreach (var nota in notasDeclarar.infNotasDeclarar.listaNotasFiscais)
            {
                notasDeclararDia.ProcessDiaId = pProcessDiaId;
                notasDeclararDia.ChaveNfe = nota.chaveNFe;
                // To<int> converts the text order numbers; numOrdemNota later drives numOrdemNota
                // in the export and numItemNFe drives matching by line position.
                notasDeclararDia.Ordem = nota.numOrdemNota.To<int>();
                notasDeclararDia.Add();

                foreach (var produto in nota.produto)
                {
                    notasDeclararItensDia.Ordem = produto.numItemNFe.To<int>();
                    notasDeclararItensDia.CodProdutoNfe = produto.codProdutoNFe;
                    notasDeclararItensDia.DescricaoProduto = produto.descProduto;
                    notasDeclararItensDia.CodEan = produto.codEAN;
                    notasDeclararItensDia.CodNcm = produto.codNCM;
                    notasDeclararItensDia.CodOrigem = produto.cst;
                    notasDeclararItensDia.ValorItem = produto.valorItemNFe.ParseDecimalXml();
                    notasDeclararItensDia.NotasDeclararDiaID = notasDeclararDia.Id;
                    notasDeclararItensDia.OrdemNotasDeclarar = notasDeclararDia.Ordem;
                    notasDeclararItensDia.Add();
                }
            }

            return notasDeclararDia;
        }

        /// <summary>
        /// Matches each stored invoice to a non-canceled document carrying its NFe key and copies
        /// document and line data onto the invoice and its items. A default dataApresentacao equals
        /// DateTime.MinValue, so the stored presentation date is kept. The status becomes Validate
        /// even when some invoices find no document.
        /// </summary>
        public void Validate(int processDiaId, bool naoConsideraDocEditado = false,
            DateTime dataApresentacao = default)
        {
            using (var trans = TransManager.GetTrans("default", true))
            {
                var processarDia = DBTaxOne.GetByKey<ProcessDia>(processDiaId, "Processar D.I.A");
                if (dataApresentacao > DateTime.MinValue)
                {
                    processarDia.DataApresentacao = dataApresentacao;
                    processarDia.Update();
                }

                var entidade = DBTaxOne.GetByKey<Entidade>(processarDia.EntidadeId, "Entidade");
                var notasDeclarar = GetNotasDeclararDia(processarDia);

                // When set, only invoices that are still unrecognized and not informed by the
                // contributor are revisited, so earlier matches and manual edits are left
                // untouched.
                if (naoConsideraDocEditado)
                {
                    notasDeclarar = notasDeclarar.Where(c =>
                        !c.Reconhece && c.InformadaPeloContribuinte == false).ToList();
                }

                foreach (var notaDeclararDia in notasDeclarar)
                {
                    var doc = GetDocumentsByNfeKey(notaDeclararDia.ChaveNfe, entidade);

                    // Update is called only inside the matched branch, so for an unmatched invoice
                    // this false value is not written back.
                    notaDeclararDia.Reconhece = doc != null;

                    if (notaDeclararDia.Reconhece)
                    {
                        notaDeclararDia.CardCode = doc.CardCode;
                        notaDeclararDia.CardName = doc.CardName;
                        notaDeclararDia.DocEntry = doc.DocEntry;
                        notaDeclararDia.ObjectType = doc.ObjType.To<int>();
                        notaDeclararDia.Serial = doc.Serial;
                        notaDeclararDia.SeriesStr = doc.SeriesStr;
                        notaDeclararDia.Reconhece = true;
                        notaDeclararDia.DocDate = doc.TaxDate;
                        // Compared with SeqCodeExterno: for example, a SeqCode of 1 marks the
                        // invoice as informed by the contributor, while -2 does not.
                        notaDeclararDia.InformadaPeloContribuinte = doc.SeqCode != SeqCodeExterno;
                        notaDeclararDia.Update();

                        // Loads the document lines that GetLineBy searches.
                        doc.FillLines(false);
                        var listProcessarDiaNotaDeclarar = GetItensDia(notaDeclararDia.Id);
                        foreach (var processarDiaNotaDeclarar in listProcessarDiaNotaDeclarar)
                        {
                            var line = GetLineBy(processarDiaNotaDeclarar, doc, entidade);
                            if (line != null)
                            {
                                // DocLineId receives the item's own NFe order, not the matched
                                // line's number.
                                processarDiaNotaDeclarar.DocLineId = processarDiaNotaDeclarar.Ordem;
                                // Tax code comes from the entity's TaxCode mapping, and the
                                // description comes from that code. Both fall back to an empty
                                // string when no mapping row exists.
                                processarDiaNotaDeclarar.CodTributacao =
                                    GetCodTribByTaxCode(processarDia.EntidadeId, line.TaxCode);
                                processarDiaNotaDeclarar.DescTributacao =
                                    GetDescTribByTaxCode(processarDiaNotaDeclarar.CodTributacao);
                                // Clears any finished-product text from earlier edits, so a
                                // re-validation resets it.
                                processarDiaNotaDeclarar.ProdutoAcabado = string.Empty;
                                processarDiaNotaDeclarar.ItemCode = line.ItemCode;
                                processarDiaNotaDeclarar.ItemName = GetDescItem(processarDia.EntidadeId, line.ItemCode);
                                processarDiaNotaDeclarar.CodEan = line.CodeBars;
                                // The rate read for the matched line becomes the percentage later
                                // used to compute valorImpostoDeclarado.
                                decimal taxRate =
                                    GetTaxRateFromLine(entidade.CompanyDb, line.DocEntry, line.LineNum);
                                processarDiaNotaDeclarar.ValorMultiplicador = taxRate;


                                processarDiaNotaDeclarar.Update();
                            }
                        }
                    }
                }

                processarDia.Status = DiaProcessStatusType.Validate;
                processarDia.Update();
                trans.Complete();
            }
        }

        /// <summary>
        /// Returns the highest TaxRate among the line's tax rows whose tax type maps to the entity
        /// tax category selected by the subquery. The subquery takes the largest CategoriaImpostoId
        /// configured with TipoImpostoId 16 for entities of this company database. ConvertSql is
        /// applied before execution.
        /// </summary>
        private static decimal GetTaxRateFromLine(string pCompanyDb, int pDocEntry, int pLineNum)
           {
            decimal taxRate;
            var pSqlTaxRate = $@"select 
                                        MAX([TaxRate]) 
                                      from 
                                        [{pCompanyDb}]..PCH4 P
                                        INNER JOIN
                                        [{pCompanyDb}]..OSTT P1 ON P1.[AbsId]=P.[staType]
                                     Where P1.[NfTaxId] in (Select
                                                             Max(E1.[CategoriaImpostoId])
                                                            from [EntidadeCategoriaImposto] E1
                                                                 Inner Join
	                                                             [Entidade] E ON E1.[EntidadeId]=E.[ID]
                                                            Where E.[CompanyDb]       ='{pCompanyDb}'
                                                              and E1.[TipoImpostoId]  = 16
                                                            )
                                       and P.[DocEntry] = {pDocEntry} and P.[LineNum] = {pLineNum}";

            taxRate =
                Connection.Instance.SqlExecuteScalar<decimal>(ConvertExtension.ConvertSql(pSqlTaxRate));

            return taxRate;
        }

        /// <summary>
        /// Looks up the business-partner catalog for this card and substitute code, doubling single
        /// quotes in both values. MAX returns a single ItemCode even when several catalog rows
        /// match.
        /// </summary>
        private static string GetItemCatalogoPN(string pCompanyDb, string pCardcode, string pSubstitute)
        {
            var pSql =
                $"select MAX(\"ItemCode\") from \"{pCompanyDb}\"..OSCN where \"CardCode\" = '{pCardcode?.Replace("'", "''")}' and \"Substitute\" = '{pSubstitute?.Replace("'", "''")}'";
            return Connection.Instance.SqlExecuteScalar<string>(ConvertExtension.ConvertSql(pSql));
        }

        /// <summary>
        /// Despite the parameter name, the value passed in is a DIA tax-code Codigo, not a document
        /// TaxCode; the first row's Description is returned, or an empty string.
        /// </summary>
        private string GetDescTribByTaxCode(string taxCode)
        {
            var list = DBTaxOne.GetAll<CodigoTributacaoDia>(new KeyValuePair<string, object>(
                CodigoTributacaoDia.FieldsName.Codigo, taxCode));

            return !list.IsEmpty() ? list.First().Description : string.Empty;
        }

        /// <summary>
        /// Maps an entity and a document-line TaxCode to a DIA tax code using the first matching
        /// row; returns an empty string when there is none.
        /// </summary>
        private string GetCodTribByTaxCode(int entityId, string taxCode)
        {
            var list = DBTaxOne.GetAll<TaxCodeCodigoTributacaoDia>(new[]
            {
                new KeyValuePair<string, object>(TaxCodeCodigoTributacaoDia.FieldsName.EntidadeId, entityId),
                new KeyValuePair<string, object>(TaxCodeCodigoTributacaoDia.FieldsName.TaxCode, taxCode)
            });

            return !list.IsEmpty() ? list.First().CodigoTributacaoCodigo : string.Empty;
        }

        /// <summary>
        /// Unlike the lookups above, a missing or blank code throws, naming the entity and item id
        /// in the message.
        /// </summary>
        public string GetCodTribByItem(int entityId, int id)
        {
            var list = DBTaxOne.GetAll<ItemCodigoTributacaoDia>(new[]
            {
                new KeyValuePair<string, object>(ItemCodigoTributacaoDia.FieldsName.EntidadeId, entityId),
                new KeyValuePair<string, object>(ItemCodigoTributacaoDia.FieldsName.Id, id)
            });

            var tribInicial = list.IsEmpty() ? string.Empty : list.First().CodigoTributacaoCodigo;

            if (string.IsNullOrWhiteSpace(tribInicial))
            {
                throw new Exception(
                    $"Não encontrado código de tributacao para a entidade [{entityId}] com o nº de item [{id}]");
            }

            return tribInicial;
        }

        /// <summary>
        /// The entity is reloaded by key on every call, once per matched item during validation.
        /// </summary>
        private string GetDescItem(int entityId, string itemCode)
        {
            var entidade = DBTaxOne.GetByKey<Entidade>(entityId, "Entidade");
            return B1Helper.GetItem(itemCode, entidade.CompanyDb).ItemName;
        }

        /// <summary>
        /// Returns the first document line that matches the stored item by its NFe product code
        /// used as ItemCode, as SubCatNum, or through the partner catalog. A line also matches when
        /// the item's 1-based order equals VisOrder + 1, so item 3 matches VisOrder 2. Because
        /// lines are checked in order, an earlier line matched only by position wins over a later
        /// line matched by code.
        /// </summary>
        private Line GetLineBy(NotasDeclararItensDia notasDeclatarItens, Document document, Entidade entidade)
        {
            foreach (var item in document.Lines)
            {
                // The catalog result depends only on the card code and product code, so every
                // iteration gets the same value.
                var itemCatalogoPN =
                    GetItemCatalogoPN(entidade.CompanyDb, document.CardCode, notasDeclatarItens.CodProdutoNfe);

                if (notasDeclatarItens.CodProdutoNfe == item.ItemCode ||
                    notasDeclatarItens.CodProdutoNfe == item.SubCatNum ||
                    item.ItemCode == itemCatalogoPN || notasDeclatarItens.Ordem == item.VisOrder + 1)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Marks the process Processed, asks the user for a folder and writes the declaration XML.
        /// Update runs only after the file is written, so a failure while writing leaves the status
        /// unsaved and the transaction uncompleted.
        /// </summary>
        public void Process(int processId)
        {
            using (var trans = TransManager.GetTrans("default", true))
            {
                var processarDia = DBTaxOne.GetByKey<ProcessDia>(processId, "Processar D.I.A");
                processarDia.Status = DiaProcessStatusType.Processed;
                var p = new ServiceDia();

                // If the dialog is cancelled the path is empty, and Path.Combine then yields just
                // the file name, which is relative to the current directory.
                var path = GetPath();

                p.CreatXmlProcess(processarDia, path);
                processarDia.Update();

                trans.Complete();
            }
        }

        /// <summary>
        /// Shows a modal folder dialog, so it must run on a UI thread that can host Windows Forms
        /// dialogs.
        /// </summary>
        public string GetPath()
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Selecione o caminho para salvar as notas processadas";

            return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : string.Empty;
        }

        /// <summary>
        /// Steps a processed process back to Validate.
        /// </summary>
        public void CancelarNotaProcessada(int id, ProcessDia pProcessDia)
        {
            using (var trans = TransManager.GetTrans("default", true))
            {
                pProcessDia.Status = DiaProcessStatusType.Validate;
                pProcessDia.Update();
                trans.Complete();
            }
        }

        /// <summary>
        /// Steps a validated process back to Open.
        /// </summary>
        public void CancelarNotaValidada(int id, ProcessDia pProcessDia)
        {
            using (var trans = TransManager.GetTrans("default", true))
            {
                pProcessDia.Status = DiaProcessStatusType.Open;
                pProcessDia.Update();
                trans.Complete();
            }
        }

        /// <summary>
        /// Builds one SELECT per registered object type against table "O" + TableSuffix (suffix PCH
        /// gives OPCH), keeping non-canceled rows whose U_ChaveAcesso equals the key. The SELECTs
        /// are joined with UNION ALL. On HANA, database..table becomes database.table. Only the
        /// first returned row is used, so when several documents share a key, the one chosen
        /// depends on the row order the database returns.
        /// </summary>
        private Document GetDocumentsByNfeKey(string keyNfe, Entidade entidade)
        {
            var modelo = "Select \"DocEntry\", \"ObjType\" From \"{0}\"..\"O{1}\" Where \"U_ChaveAcesso\" = '{2}' and \"CANCELED\"='N'";
            if (Connection.Instance.IsHana)
            {
                modelo = modelo.Replace("..", ".");
            }
            var sql = new StringBuilder();
            var objectIds = DBTaxOne.GetAll<ObjectId>();
            foreach (var objectId in objectIds)
            {
                // Single quotes in the key are doubled before being placed inside the quoted
                // literal.
                sql.AppendFormat(modelo, entidade.CompanyDb, objectId.TableSuffix, keyNfe?.Replace("'", "''"));

                // Appends the separator after every SELECT except the last one in the list.
                if (objectIds.Count - 1 != objectIds.IndexOf(objectId))
                {
                    sql.AppendLine(" UNION ALL ");
                }
            }

            var dt = Connection.Instance.SqlServerQuery(sql.ToString());

            if (dt.Rows.Count == 0)
            {
                return null;
            }

            var row = dt.Rows[0];

            return B1Helper.GetDocument(row["DocEntry"].To<int>(), (eDocumentObjectType)row["ObjType"].To<int>(),
                entidade.CompanyDb);
        }

        /// <summary>
        /// Loads the stored items of one invoice and runs PreencherLinhas on each before returning.
        /// GetListInvoices reads ProdutosAcabados from these items.
        /// </summary>
        public List<NotasDeclararItensDia> GetItensDia(int notasDeclararId)
        {
            var list = DBTaxOne.GetAll<NotasDeclararItensDia>(new KeyValuePair<string, object>(
                NotasDeclararItensDia.FieldsName.NotasDeclararDiaID, notasDeclararId));

            list.ForEach(x =>
            {
                x.PreencherLinhas();
            });

            return list;
        }

        /// <summary>
        /// Returns every stored invoice of the process; both export and validation iterate over
        /// this list.
        /// </summary>
        private List<NotasDeclararDia> GetNotasDeclararDia(ProcessDia processarDia)
        {
            return DBTaxOne.GetAll<NotasDeclararDia>(new KeyValuePair<string, object>(
                NotasDeclararDia.FieldsName.ProcessDiaId, processarDia.Id));
        }

        /// <summary>
        /// Saves user edits: the invoice and each item are written only when marked Modified. For
        /// contributor-informed invoices, every item must carry an item code and a tax code, and
        /// the first missing one throws before the transaction completes. The finished products are
        /// saved last.
        /// </summary>
        public void Update(NotasDeclararDia notaSelected, List<NotasDeclararItensDia> itemsSelected,
            NotasDeclararItensDia itemSelected, List<NotasDeclararItensProdAcabadosDia> itensAcabados)
        {
            using (var trans = TransManager.GetTrans("default", true))
            {
                if (notaSelected.StateRecord == Obberel.DI.eState.Modified)
                {
                    notaSelected.Update();
                }

                foreach (var item in itemsSelected)
                {
                    if (notaSelected.InformadaPeloContribuinte)
                    {
                        if (string.IsNullOrEmpty(item.ItemCode))
                        {
                            throw new Exception("Código do item deve ser informado!");
                        }

                        if (string.IsNullOrEmpty(item.CodTributacao))
                        {
                            throw new Exception("Código do tributo deve ser informado!");
                        }
                    }

                    if (item.StateRecord == Obberel.DI.eState.Modified)
                    {
                        item.Update();
                    }
                }

                AtualizarProdutosAcabados(itemSelected, itensAcabados);

                trans.Complete();
            }
        }

        /// <summary>
        /// Writes the finished-product rows only when the list is non-empty. It then marks them
        /// Unchanged so they no longer report pending changes.
        /// </summary>
        public void AtualizarProdutosAcabados(NotasDeclararItensDia itemSelected, List<NotasDeclararItensProdAcabadosDia> itens)
        {
            if (itens.Count() > 0)
            {
                DBTaxOne.SaveLines(itens);
                itens.ForEach(x => { x.StateRecord = Obberel.DI.eState.Unchanged; });
            }
        }

        /// <summary>
        /// With no upper bound this returns exact matches for itemIni; otherwise it uses the
        /// framework's Between condition over ItemCode, from itemIni to itemFim.
        /// </summary>
        public List<ItemCodigoTributacaoDia> ObterCodigoTributacaoDias(string itemIni, string itemFim)
        {
            if (string.IsNullOrEmpty(itemFim))
            {
                return DBTaxOne.GetAll<ItemCodigoTributacaoDia>(
                    new KeyValuePair<string, object>(ItemCodigoTributacaoDia.FieldsName.ItemCode, itemIni));
            }

            var db = DBTaxOne.CreateObject<ItemCodigoTributacaoDia>();
            var query = new TableQuery(db, false);
            query.Where.Add(new QueryParam(db.Collumns[ItemCodigoTributacaoDia.FieldsName.ItemCode], Obberel.DI.eCondition.Between,
                itemIni, itemFim));

            return db.FillCollection<ItemCodigoTributacaoDia>(query);
        }
    }
}
