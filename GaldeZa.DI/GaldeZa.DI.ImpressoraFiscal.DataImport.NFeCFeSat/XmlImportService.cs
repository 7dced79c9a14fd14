/*
 * Reads a fiscal document XML, finds the issuing entity by CNPJ and company database, and records
 * the document as an ECF movement (MovEcf) with its items and payments, or applies a cancellation
 * to movements already stored. ImportFile is the batch entry point and reports every outcome by
 * moving the file through FileService, while the public ImportFromFile throws instead. Both paths
 * find or create the Ecf by entity, equipment serial and model, look the MovEcf up by its key
 * fields to detect duplicates, then save movement, items and payments in that order inside a
 * TransManager transaction and an IControleDeTransacao control. Item building spreads
 * document-level discount and surcharge across items and recomputes ICMS. Cancellation XMLs either
 * go to TryUpdateStatusDoc, which zeroes the matching items, or, on the ImportFile path, are only
 * queued in _xmlCaList.
 */
using Obberel.DI;
using Obberel.DI.B1;
using Obberel.DI.B1.Itens;
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Extentions;
using GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Extentions;
using GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat.Xmls;
using GaldeZa.Dominio.Contexto;
using GaldeZa.Dominio.ECFs;
using TaxOne.Ecf.UI;
using TaxOne.Tipos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.NFeCFeSat
{
    public class XmlImportService
    {
        private static readonly ILog Log = LogFactory.GetLog<XmlImportService>();
        /// <summary>
        /// These three services are static, so every instance of the class shares the same
        /// FileService, XmlProcService and ItemService objects.
        /// </summary>
        private static readonly FileService _fileService = new FileService();
        private static readonly XmlProcService _xmlService = new XmlProcService();
        private static readonly ItemService _itemService = new ItemService();
        private readonly IServicoDeEcf _servicoDeEcf;
        private readonly ITodasAsEcf _todasAsEcf;
        private readonly IControleDeTransacao _controleDeTransacao;

        /// <summary>
        /// Collects the cancellation XMLs that ImportFile accepts through SetXmlUpdateStatus. It
        /// stays null until the first add creates it. This class only appends to it and never reads
        /// or clears it.
        /// </summary>
        public List<IXml> _xmlCaList { get; set; }

        /// <summary>
        /// Each dependency left null is resolved through the Resolve extension, so callers may pass
        /// their own instances or none at all.
        /// </summary>
        public XmlImportService(IServicoDeEcf servicoDeEcf = null, ITodasAsEcf todasAsEcf = null, IControleDeTransacao controleDeTransacao = null)
        {
            _servicoDeEcf = servicoDeEcf ?? this.Resolve<IServicoDeEcf>();
            _todasAsEcf = todasAsEcf ?? this.Resolve<ITodasAsEcf>();
            _controleDeTransacao = controleDeTransacao ?? this.Resolve<IControleDeTransacao>();
        }

        /// <summary>
        /// Single-document entry point that reports failures by throwing. An invalid XML returns
        /// without doing anything. Any exception from reading, parsing or importing is rethrown as
        /// a new Exception that carries only the original message.
        /// </summary>
        public void ImportFromFile(string fileName, string companyDb)
        {
            try
            {
                var xmlStr = _fileService.Read(fileName);

                if (!_xmlService.CheckIfXmlIsValid(xmlStr, fileName))
                    return;

                var documentXml = _xmlService.GetXml(xmlStr);
                ImportFromFile(documentXml, companyDb);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Batch entry point that does not throw to the caller. Outcomes are expressed by moving
        /// the file through FileService, and any exception is logged at debug level and sends the
        /// file to the error location. An invalid XML returns without this method moving the file.
        /// </summary>
        public void ImportFile(string fileName, string companyDb)
        {
            try
            {
                var xmlStr = _fileService.Read(fileName);

                if (!_xmlService.CheckIfXmlIsValid(xmlStr, fileName))
                    return;

                var documentXml = _xmlService.GetXml(xmlStr);
                ImportFile(documentXml, fileName, companyDb);
            }
            catch (Exception e)
            {
                Log.DebugFormat(e.Message);
                _fileService.MoveToError(fileName);
            }
        }

        /// <summary>
        /// Cancellation XMLs are detected before the entity lookup, but they still need the entity,
        /// and a missing entity throws in both cases. Cancellations go to TryUpdateStatusDoc and
        /// never reach the normal import.
        /// </summary>
        private void ImportFromFile(IXml documentXml, string companyDb)
        {
            bool cupomCancelado = EhEventoDeCancelamento(documentXml);
            var entity = GetEntityFromCnpj(documentXml.EmitterCnpj, companyDb);

            if (entity == null)
                throw new Exception($"Não encontrada entidade com o CNPJ {documentXml.EmitterCnpj}");

            if (cupomCancelado)
            {
                TryUpdateStatusDoc(documentXml, entity);
                return;
            }

            ImportFromFile(entity, documentXml);
        }

        /// <summary>
        /// Saves a new movement with its items and payments. Both the TransManager transaction and
        /// the transaction control must be completed. A duplicate throws and leaves both using
        /// blocks without either Complete being called.
        /// </summary>
        private void ImportFromFile(Entidade entity, IXml documentXml)
        {
            using (var trans = TransManager.GetTrans())
            using (var ct = _controleDeTransacao.Crie())
            {
                var ecf = GetOrSaveMovement(documentXml, entity, _servicoDeEcf, _todasAsEcf);
                var movEcfLista = GetOrSaveMovEcf(ecf, documentXml, out bool importado);

                if (movEcfLista.Count > 1)
                {
                    movEcfLista.Remove(movEcfLista.First());
                    var movEcf = new MovEcf
                    {
                        ECF = ecf.ID,
                        ChaveAcesso = documentXml.ChNFe,
                        DataEmissao = documentXml.DhEmi.Date,
                        ContadorReducaoZ = documentXml.ContadorReducaoZ,
                        Modelo = documentXml.Model.To<string>(),
                        Serial = documentXml.SeriesStr,
                        NumDoc = documentXml.Nf,
                        Ambiente = documentXml.TpAmb,
                        CupomCancelado = false,
                        InfComplementar = documentXml.InfCpl,
                        EcfOrigemImportacaoEnum = ObterOrigemDeImportacao(documentXml.Model),
                        NSerie = documentXml.NSerieEquipamento,
                        Desconto = documentXml.vDescSubtot,
                        Acresimcos = documentXml.vAcresSubtot
                    };
                    movEcfLista.Add(movEcf);
                }

                // The duplicate check relies on GetOrSaveMovEcf having returned the stored MovEcf,
                // so nothing is saved for a document whose key fields already exist.
                if (importado)
                    throw new Exception($"Movimento com a Chave de Acesso {documentXml.ChNFe} já foi inserido na entidade [{entity.ID}] - [{entity.RazaoSocial}]");


                // Order matters here. The MovEcf list is saved first, and items and payments are
                // then built from its first element, so they take that element's ID as it stands
                // after the save.
                DBTaxOne.SaveLines(movEcfLista);
                DBTaxOne.SaveLines(GetOrSaveMovEcfItem(ecf, documentXml, movEcfLista.FirstOrDefault()));
                DBTaxOne.SaveLines(GetOrSavePagamento(documentXml, movEcfLista.First()));

                ct.Complete();
                trans.Complete();
            }
        }

        /// <summary>
        /// A document counts as a cancellation for these four XML types. ImportFile repeats the
        /// same test inline.
        /// </summary>
        private bool EhEventoDeCancelamento(IXml documentXml)
        {
            return documentXml.XmlType == XmlTypeEnum.EventCancel ||
                    documentXml.XmlType == XmlTypeEnum.CFeSatCancel ||
                    documentXml.XmlType == XmlTypeEnum.CFeEcfCancel ||
                    documentXml.XmlType == XmlTypeEnum.EventCancelInut;
        }

        /// <summary>
        /// Compared with the XML Stat field. It selects the "02" situation in ObterSituacao and in
        /// the item Situacao choice.
        /// </summary>
        const string CANCELAMENTO_HOMOLOGADO = "101";
        /// <summary>
        /// Same flow as the private ImportFromFile pair, but each outcome moves the file: entity
        /// not found, cancellation (queued, not applied), duplicate, or imported.
        /// </summary>
        private void ImportFile(IXml documentXml, string fileName, string companyDb)
        {
            var cupomCancelado = documentXml.XmlType == XmlTypeEnum.EventCancel ||
                                 documentXml.XmlType == XmlTypeEnum.CFeSatCancel ||
                                 documentXml.XmlType == XmlTypeEnum.CFeEcfCancel ||
                                 documentXml.XmlType == XmlTypeEnum.EventCancelInut;

            var entity = GetEntityFromCnpj(documentXml.EmitterCnpj, companyDb);

            if (entity == null)
            {
                _fileService.MoveToDidntFindEntity(fileName);
                return;
            }

            if (cupomCancelado)
            {
                // On this path cancellations are not applied to the database. They are only queued
                // in _xmlCaList, and the file counts as imported.
                SetXmlUpdateStatus(documentXml);
                _fileService.MoveToImportado(fileName);
                return;
            }

            using (var trans = TransManager.GetTrans())
            using (var ct = _controleDeTransacao.Crie())
            {
                var ecf = GetOrSaveMovement(documentXml, entity, _servicoDeEcf, _todasAsEcf);
                var movEcfLista = GetOrSaveMovEcf(ecf, documentXml, out bool importado);

                if (movEcfLista.Count > 1)
                {
                    movEcfLista.Remove(movEcfLista.First());
                    var movEcf = new MovEcf
                    {
                        ECF = ecf.ID,
                        ChaveAcesso = documentXml.ChNFe,
                        DataEmissao = documentXml.DhEmi.Date,
                        Modelo = documentXml.Model.To<string>(),
                        Serial = documentXml.SeriesStr,
                        NumDoc = documentXml.Nf,
                        Ambiente = documentXml.TpAmb,
                        CupomCancelado = false,
                        InfComplementar = documentXml.InfCpl,
                        EcfOrigemImportacaoEnum = ObterOrigemDeImportacao(documentXml.Model),
                        NSerie = documentXml.NSerieEquipamento,
                        Desconto = documentXml.vDescSubtot,
                        Acresimcos = documentXml.vAcresSubtot
                    };
                    movEcfLista.Add(movEcf);
                }

                // On a duplicate the method returns inside the using blocks without calling
                // Complete, and the file goes to the duplicate location instead of imported.
                if (importado)
                {
                    _fileService.MoveToDuplicate(fileName);
                    return;
                }
                DBTaxOne.SaveLines(movEcfLista);
                DBTaxOne.SaveLines(GetOrSaveMovEcfItem(ecf, documentXml, movEcfLista.FirstOrDefault()));
                DBTaxOne.SaveLines(GetOrSavePagamento(documentXml, movEcfLista.First()));

                ct.Complete();
                trans.Complete();
            }
            // Reached only after both Complete calls, so the file is marked imported only when the
            // save ran without throwing.
            _fileService.MoveToImportado(fileName);
        }

        /// <summary>
        /// Queues only cancellations whose trimmed Stat is "135" or CANCELAMENTO_HOMOLOGADO. Any
        /// other status is dropped silently, yet ImportFile still moves the file to imported.
        /// </summary>
        private void SetXmlUpdateStatus(IXml documentXml)
        {
            if (!documentXml.Stat.Trim().Equals("135") &&
                !documentXml.Stat.Trim().Equals(CANCELAMENTO_HOMOLOGADO))
                return;

            if (_xmlCaList == null)
                _xmlCaList = new List<IXml>();

            _xmlCaList.Add(documentXml);
        }

        /// <summary>
        /// Returns null for any Stat other than "135", "102" and CANCELAMENTO_HOMOLOGADO, compared
        /// without trimming. Otherwise it returns every MovEcfItem whose ChaveAcesso equals the
        /// XML's ChCanc, the cancelled key.
        /// </summary>
        private List<MovEcfItem> ObterDocumentos(IXml documentXml)
        {
            if (!documentXml.Stat.Equals("135") && !documentXml.Stat.Equals("102") && !documentXml.Stat.Equals(CANCELAMENTO_HOMOLOGADO))
                return null;

            return DBTaxOne.GetAll<MovEcfItem>(
                                new KeyValuePair<string, object>
                                    (MovEcfItem.FieldsName.ChaveAcesso, documentXml.ChCanc));
        }

        /// <summary>
        /// Used when no stored item matches the cancelled key. Event cancellations are imported
        /// through the normal ImportFromFile path only when Stat equals CANCELAMENTO_HOMOLOGADO,
        /// and are otherwise ignored. Other cancellation types get a new MovEcf flagged
        /// CupomCancelado, keyed by ChCanc with ChNFe as ChaveCancelamento, plus one placeholder
        /// item.
        /// </summary>
        private void InseriDocumentoCancelado(IXml documentXml, Entidade entity)
        {
            if (documentXml.XmlType == XmlTypeEnum.EventCancel || documentXml.XmlType == XmlTypeEnum.EventCancelInut)
            {
                if (documentXml.Stat == CANCELAMENTO_HOMOLOGADO)
                    ImportFromFile(entity, documentXml);
                return;
            }
            // Unlike the import paths, this opens only a TransManager transaction and no
            // IControleDeTransacao control.
            using (var trans = TransManager.GetTrans())
            {
                var ecf = GetOrSaveMovement(documentXml, entity, _servicoDeEcf, _todasAsEcf);

                var movEcf = new MovEcf()
                {
                    ECF = ecf.ID,
                    ChaveAcesso = documentXml.ChCanc,
                    DataEmissao = documentXml.DhEmi.Date,
                    Modelo = documentXml.Model.To<string>(),
                    Serial = documentXml.SeriesStr,
                    NumDoc = documentXml.Nf,
                    Ambiente = documentXml.TpAmb,
                    CupomCancelado = true,
                    InfComplementar = documentXml.InfCpl,
                    EcfOrigemImportacaoEnum = ObterOrigemDeImportacao(documentXml.Model),
                    NSerie = documentXml.NSerieEquipamento,
                    ChaveCancelamento = documentXml.ChNFe,
                    Desconto = documentXml.vDescSubtot,
                    Acresimcos = documentXml.vAcresSubtot
                };

                // The MovEcf is saved before its item is built, so ObterItemCancelamento takes
                // movEcf.ID as it stands after Save.
                DBTaxOne.Save(movEcf);
                DBTaxOne.Save(ObterItemCancelamento(ecf, documentXml, movEcf));

                trans.Complete();
            }
        }

        /// <summary>
        /// Builds a single item with no product, quantity or tax values. It carries the cancelled
        /// key ChCanc, the status from ObterSituacao, DocEntry 0, and the Ecf's model and ledger
        /// account.
        /// </summary>
        private MovEcfItem ObterItemCancelamento(Dominio.ECFs.Ecf ecf, IXml documentXml, MovEcf movEcf)
        {
            var situacao = ObterSituacao(documentXml.Stat);
            var itemCancelado = DBTaxOne.CreateObject<MovEcfItem>();
            itemCancelado.MovEcfId = movEcf.ID;
            itemCancelado.CupomFiscal = documentXml.Nf.To<int>();
            itemCancelado.DataEmissao = documentXml.DhEmi.Date;
            itemCancelado.Modelo = ecf.ModeloDocumentos;
            itemCancelado.Situacao = situacao;
            itemCancelado.ObjTypeId = (int)BoObjectTypes.oInvoices;
            itemCancelado.DocEntry = 0;
            itemCancelado.ContaContabil = ecf.ContaContabil;
            itemCancelado.ChaveAcesso = documentXml.ChCanc;
            itemCancelado.Serie = documentXml.SeriesStr;
            itemCancelado.Isento = itemCancelado.CstIcms == "040";
            itemCancelado.Substituicao = itemCancelado.CstIcms == "060";

            return itemCancelado;
        }

        /// <summary>
        /// Public overload that resolves the entity by CNPJ and company database first, then passes
        /// the lookup result on as it is.
        /// </summary>
        public void TryUpdateStatusDoc(IXml documentXml, string companyDb)
        {
            var entity = GetEntityFromCnpj(documentXml.EmitterCnpj, companyDb);
            TryUpdateStatusDoc(documentXml, entity);
        }

        /// <summary>
        /// When items with the cancelled key exist, it marks their MovEcf as cancelled and records
        /// ChNFe as ChaveCancelamento. On each item it sets Situacao from ObterSituacao and zeroes
        /// quantity, price, discount, rebate and every tax base, rate and value. All of this is
        /// saved in one transaction. With no matching items, or a status that ObterDocumentos
        /// rejects, it falls back to InseriDocumentoCancelado.
        /// </summary>
        public void TryUpdateStatusDoc(IXml documentXml, Entidade entity)
        {
            var documentos = ObterDocumentos(documentXml);

            if (documentos == null || !documentos.Any())
            {
                InseriDocumentoCancelado(documentXml, entity);
                return;
            }

            // The Ecf and MovEcf are found again by equipment serial, model and ChCanc.
            // ObterMoveEcf uses SingleOrDefault, so two MovEcf rows with the same Ecf and key
            // throw.
            var ecf = ObterEcf(entity, documentXml);
            var movEcf = ObterMoveEcf(ecf, documentXml);
            var situacao = ObterSituacao(documentXml.Stat);

            using (var trans = TransManager.GetTrans())
            {
                movEcf.CupomCancelado = true;
                movEcf.ChaveCancelamento = documentXml.ChNFe;
                movEcf.SetModifyState();
                DBTaxOne.Save(movEcf);

                foreach (var doc in documentos)
                {
                    doc.Situacao = situacao;
                    doc.Quantidade = 0;
                    doc.PrecoItem = 0;
                    doc.ValorDesconto = 0;
                    doc.BaseIcms = 0;
                    doc.AliqIcms = 0;
                    doc.ValorIcms = 0;
                    doc.BasePis = 0;
                    doc.AliqPis = 0;
                    doc.ValorPis = 0;
                    doc.BaseCofins = 0;
                    doc.AliqCofins = 0;
                    doc.ValorCofins = 0;
                    doc.ValorBcEfet = 0;
                    doc.AliquotaIcmsEfet = 0;
                    doc.ValorIcmsEfet = 0;
                    doc.AliquotaIcmsFcp = 0;
                    doc.ValorIcmsFcp = 0;
                    doc.ValorAbatimento = 0;
                    doc.SetModifyState();
                }

                DBTaxOne.SaveLines(documentos);

                trans.Complete();
            }
        }

        /// <summary>
        /// Uses the same lookup and duplicate rule as GetOrSaveMovement but never creates an Ecf.
        /// With no match it returns null.
        /// </summary>
        private Dominio.ECFs.Ecf ObterEcf(Entidade entity, IXml movement)
        {
            var ecf = _servicoDeEcf.ObterPorXml(entity.ID, movement.NSerieEquipamento, movement.Model);
            if (ecf.Count > 1)
                throw new Exception($"Foi encontrado 2 ECF's na entidade [{entity.ID}] com o mesmo Modelo [{movement.Model}] e com o mesmo numero de série [{movement.NSerieEquipamento}]");

            return ecf.FirstOrDefault();
        }

        private MovEcf ObterMoveEcf(Dominio.ECFs.Ecf ecf, IXml documentXml)
        {
            return DBTaxOne.GetAll<MovEcf>(new KeyValuePair<string, object>(MovEcf.FieldsName.ECF, ecf.ID), new KeyValuePair<string, object>(MovEcf.FieldsName.ChaveAcesso, documentXml.ChCanc)).SingleOrDefault();
        }

        /// <summary>
        /// Example: "135" or CANCELAMENTO_HOMOLOGADO give "02"; "102" or any other value gives
        /// "05".
        /// </summary>
        private string ObterSituacao(string stat)
        {
            if (stat == "135" || stat == CANCELAMENTO_HOMOLOGADO) return "02";
            return "05";
        }

        /// <summary>
        /// Nothing is saved here. It builds one MovEcfPagamento per Pag entry, each linked by
        /// movEcf.ID, and the caller saves the list.
        /// </summary>
        private List<MovEcfPagamento> GetOrSavePagamento(IXml documentXml, MovEcf movEcf)
        {
            return documentXml.Pag.Select(pagamento => new MovEcfPagamento()
            {
                MovEcfId = movEcf.ID,
                TipoPagamento = pagamento.TipoPag ,
                ValorPagamento = pagamento.ValorPag,
                BandeiraCartao = pagamento.BandCartao
            })
                .ToList();
        }

        /// <summary>
        /// Finds the Ecf for the entity, equipment serial and model. More than one match throws,
        /// and exactly one match is returned. With no match it creates an Ecf from the entity's ID
        /// and UF and the XML's model and serial, passes it by ref to Salvar, and returns the
        /// instance as Salvar leaves it.
        /// </summary>
        private static Dominio.ECFs.Ecf GetOrSaveMovement(IXml movement, Entidade entity, IServicoDeEcf servicoDeEcf, ITodasAsEcf todasAsEcf)
        {
            var ecf = servicoDeEcf.ObterPorXml(entity.ID, movement.NSerieEquipamento, movement.Model);
            if (ecf.Count > 1)
                throw new Exception($"Foi encontrado 2 ECF's na entidade [{entity.ID}] com o mesmo Modelo [{movement.Model}] e com o mesmo numero de série [{movement.NSerieEquipamento}]");

            var oEcf = ecf.FirstOrDefault();
            if (ecf.Count > 0)
                return oEcf;

            oEcf = new Dominio.ECFs.Ecf()
            {
                Entidade = entity.ID,
                ModeloDocumentos = movement.Model.To<string>(),
                NSerie = movement.NSerieEquipamento,
                UF = entity.UF
            };

            todasAsEcf.Salvar(ref oEcf);

            return oEcf;
        }

        /// <summary>
        /// Looks for a stored MovEcf that matches Ecf ID, access key, the Ecf's model, series,
        /// number and environment. If found, it returns that row in a one-element list with
        /// importado true. If not found, it returns a new, unsaved MovEcf in a one-element list
        /// with importado false. SingleOrDefault throws if more than one row matches, so the list
        /// never holds more than one element.
        /// </summary>
        private List<MovEcf> GetOrSaveMovEcf(Dominio.ECFs.Ecf ecf, IXml documentXml, out bool importado)
        {
            var returnMovEcf = new List<MovEcf>();
            importado = false;

            var movEcf = DBTaxOne.GetAll<MovEcf>(new KeyValuePair<string, object>(MovEcf.FieldsName.ECF, ecf.ID),
                                                    new KeyValuePair<string, object>(MovEcf.FieldsName.ChaveAcesso, documentXml.ChNFe),
                                                    new KeyValuePair<string, object>(MovEcf.FieldsName.Modelo, ecf.ModeloDocumentos),
                                                    new KeyValuePair<string, object>(MovEcf.FieldsName.Serial, documentXml.SeriesStr),
                                                    new KeyValuePair<string, object>(MovEcf.FieldsName.NumDoc, documentXml.Nf),
                                                    new KeyValuePair<string, object>(MovEcf.FieldsName.Ambiente, documentXml.TpAmb)).SingleOrDefault();

            if (movEcf != null)
            {
                returnMovEcf.Add(movEcf);
                importado = true;
                return returnMovEcf;
            }

            movEcf = new MovEcf()
            {
                ECF = ecf.ID,
                ChaveAcesso = documentXml.ChNFe,
                DataEmissao = documentXml.DhEmi.Date,
                ContadorReducaoZ = documentXml.ContadorReducaoZ,
                Modelo = documentXml.Model.To<string>(),
                Serial = documentXml.SeriesStr,
                NumDoc = documentXml.Nf,
                Ambiente = documentXml.TpAmb,
                CupomCancelado = false,
                InfComplementar = documentXml.InfCpl,
                EcfOrigemImportacaoEnum = ObterOrigemDeImportacao(documentXml.Model),
                NSerie = documentXml.NSerieEquipamento,
                Desconto = documentXml.vDescSubtot,
                Acresimcos = documentXml.vAcresSubtot
            };

            returnMovEcf.Add(movEcf);

            return returnMovEcf;

        }

        /// <summary>
        /// Builds one unsaved MovEcfItem per Det entry, copying product, ICMS, PIS, COFINS and
        /// CBS/IBS/IS fields. It then applies the Ecf's distribution and catalog options, and
        /// finally settles rounding leftovers with the two difference passes. As a side effect it
        /// changes movEcf's ValorDescSubtot and valorAcresSubtot.
        /// </summary>
        private static List<MovEcfItem> GetOrSaveMovEcfItem(Dominio.ECFs.Ecf ecf, IXml documentXml, MovEcf movEcf)
        {
            // Product codes are gathered up front so the partner catalog is queried once for the
            // whole document. The result is empty when the Ecf does not use catalog items.
            var catalogoItens = CarregarItensDoCatalogo(ecf, documentXml.Det.Select(x => x.cProd).ToArray());

            var ecfItens = new List<MovEcfItem>();

            // The buyer identifier prefers DestCnpj, then DestCpf, and otherwise stays an empty
            // string.
            var cpfCnpj = string.Empty;
            if (!string.IsNullOrEmpty(documentXml.DestCnpj))
                cpfCnpj = documentXml.DestCnpj;
            else if (!string.IsNullOrEmpty(documentXml.DestCpf))
                cpfCnpj = documentXml.DestCpf;


            foreach (var det in documentXml.Det)
            {
                // Situacao starts as "02" when Stat equals CANCELAMENTO_HOMOLOGADO and "00"
                // otherwise. ValorAbatimento is the only tax field read with null checks, and it
                // defaults to 0.
                var ecfItem = new MovEcfItem()
                {
                    MovEcfId = movEcf.ID,
                    ItemCode = det.cProd,
                    CupomFiscal = documentXml.Nf.To<int>(),
                    Quantidade = det.qCom,
                    DataEmissao = documentXml.DhEmi.Date,
                    PrecoItem = det.vProd,
                    Modelo = ecf.ModeloDocumentos,
                    Situacao = documentXml.Stat == CANCELAMENTO_HOMOLOGADO ? "02" : "00",
                    CpfCnpj = cpfCnpj,
                    Nome = string.IsNullOrEmpty(documentXml.DestName) ? string.Empty : documentXml.DestName,
                    ValorDesconto = det.vDesc,
                    ValorIcmsSt = det.Imposto.TaxForIcmsSt.TaxSum,
                    ValorAcrescimos = det.vOutro,
                    ObjTypeId = (int)BoObjectTypes.oInvoices,
                    DocEntry = 0,
                    CodigoTotalizador = string.Empty,
                    ContaContabil = ecf.ContaContabil,
                    Unidade = det.uCom,
                    Cfop = det.CFOP,
                    CstCofins = det.Imposto.CstForCofins,
                    AliqCofins = det.Imposto.TaxForCofins.TaxRate,
                    BaseCofins = det.Imposto.TaxForCofins.BaseSum,
                    ValorCofins = det.Imposto.TaxForCofins.TaxSum,
                    CstPis = det.Imposto.CstForPis,
                    AliqPis = det.Imposto.TaxForPis.TaxRate,
                    BasePis = det.Imposto.TaxForPis.BaseSum,
                    ValorPis = det.Imposto.TaxForPis.TaxSum,
                    CstIcms = det.Imposto.CstForIcms,
                    AliqIcms = det.Imposto.TaxForIcms.TaxRate,
                    BaseIcms = det.Imposto.TaxForIcms.BaseSum,
                    ValorIcms = det.Imposto.TaxForIcms.TaxSum,
                    AliquotaIcmsFcp = det.Imposto.TaxForIcmsFcp.TaxRate,
                    ValorIcmsFcp = det.Imposto.TaxForIcmsFcp.TaxSum,
                    ChaveAcesso = documentXml.ChNFe,
                    ValorAbatimento = det?.Imposto?.TaxForIcmsDeson?.TaxSum ?? 0,
                    Incoterms = documentXml.ModFrete.To<string>(),
                    ValorBcEfet = det.Imposto.TaxForIcmsEfet.BaseSum,
                    RedBcEfet = det.Imposto.TaxForIcmsEfet.U_Reducao1,
                    AliquotaIcmsEfet = det.Imposto.TaxForIcmsEfet.TaxRate,
                    ValorIcmsEfet = det.Imposto.TaxForIcmsEfet.TaxSum,
                    BaseCBS = det.Imposto.TaxForCbs.BaseSum,
                    AliqCBS = det.Imposto.TaxForCbs.TaxRate,
                    ValorCBS = det.Imposto.TaxForCbs.TaxSum,
                    pRedAliqCBS = det.Imposto.TaxForCbs.U_Reducao1,
                    pAliqEfetCBS = det.Imposto.ImpostosDaReformaTributaria.PercentualAliquotaEfetivaCBS.ToDecimalSafe(),
                    BaseIbsUF = det.Imposto.TaxForIbsUf.BaseSum,
                    AliqIbsUF = det.Imposto.TaxForIbsUf.TaxRate,
                    ValorIbsUF = det.Imposto.TaxForIbsUf.TaxSum,
                    pRedAliqIBSUF = det.Imposto.TaxForIbsUf.U_Reducao1,
                    pAliqEfetIBSUF = det.Imposto.ImpostosDaReformaTributaria.PercentualAliquotaEfetivaIBSUF.ToDecimalSafe(),
                    BaseIbsMun = det.Imposto.TaxForIbsMun.BaseSum,
                    AliqIbsMun = det.Imposto.TaxForIbsMun.TaxRate,
                    ValorIbsMun = det.Imposto.TaxForIbsMun.TaxSum,
                    pRedAliqIBSMun = det.Imposto.TaxForIbsMun.U_Reducao1,
                    pAliqEfetIBSMun = det.Imposto.ImpostosDaReformaTributaria.PercentualAliquotaEfetivaIBSMun.ToDecimalSafe(),
                    BaseIS = det.Imposto.TaxForIs.BaseSum,
                    AliqIS = det.Imposto.TaxForIs.TaxRate,
                    ValorIS = det.Imposto.TaxForIs.TaxSum,
                    CST = det.Imposto.CST,
                    Cclasstrib = det.Imposto.Cclasstrib,
                    CSTReg = det.Imposto.ImpostosDaReformaTributaria.CSTReg,
                    CclasstribReg = det.Imposto.ImpostosDaReformaTributaria.CclassTribRegular,
                    pAliqEfetRegCBS = det.Imposto.ImpostosDaReformaTributaria.PercentualAliquotaEfetivaREGCBS.ToDecimalSafe(),
                    pAliqEfetRegIBSUF = det.Imposto.ImpostosDaReformaTributaria.PercentualAliquotaEfetivaREGIBSUF.ToDecimalSafe(),
                    pAliqEfetRegIBSMun = det.Imposto.ImpostosDaReformaTributaria.PercentualAliquotaEfetivaREGIBSMun.ToDecimalSafe(),
                    vTribRegIBSUF = det.Imposto.ImpostosDaReformaTributaria.TribRegularIBSUF.ToDecimalSafe(),
                    vTribRegIBSMun = det.Imposto.ImpostosDaReformaTributaria.TribRegularIBSMun.ToDecimalSafe(),
                    vTribRegCBS = det.Imposto.ImpostosDaReformaTributaria.TribRegularCBS.ToDecimalSafe(),
                    pDifIBSUF = det.Imposto.ImpostosDaReformaTributaria.ValorAliquotaFcpDifIBSUF,
                    vDifIBSUF = det.Imposto.ImpostosDaReformaTributaria.ValorFcpDifIBSUF,
                    pDifIBSMun = det.Imposto.ImpostosDaReformaTributaria.ValorAliquotaFcpDifIBSMun,
                    vDifIBSMun = det.Imposto.ImpostosDaReformaTributaria.ValorFcpDifIBSMun,
                    pDifCBS = det.Imposto.ImpostosDaReformaTributaria.ValorAliquotaFcpDifCBS,
                    vDifCBS = det.Imposto.ImpostosDaReformaTributaria.ValorFcpDifCBS,
                    Serie = documentXml.SeriesStr
                };

                // For CFeEcf documents the per-item cancelled flag replaces the choice made from
                // the document status.
                if (documentXml.XmlType == XmlTypeEnum.CFeEcf)
                    ecfItem.Situacao = det.cancelado ? "02" : "00";

                // Isento and Substituicao follow only the ICMS CST, matching "040" and "060"
                // respectively.
                ecfItem.Isento = ecfItem.CstIcms == "040";

                ecfItem.Substituicao = ecfItem.CstIcms == "060";


                // The surcharge share is added only when the Ecf enables distribution, the
                // document surcharge is positive and the item is not cancelled. It raises both the
                // surcharge and the ICMS base, then recomputes ICMS as base times rate over 100.
                // Example: base 30 at rate 18 with a share of 3 gives base 33 and ICMS 5.94.
                if (ecf.DistribuirAcrescimo.GetValueOrDefault() && documentXml.vAcresSubtot > 0 && !det.cancelado)
                {
                    var rateio = CalcularRateioAcrescimo(documentXml, det);
                    ecfItem.ValorAcrescimos += rateio;
                    movEcf.valorAcresSubtot += rateio;
                    ecfItem.BaseIcms += rateio;
                    ecfItem.ValorIcms = (ecfItem.BaseIcms * System.Convert.ToDecimal(ecfItem.AliqIcms)) / 100;
                }

                // The discount share uses the same conditions, but it lowers the ICMS base only
                // when that base is positive, so untaxed items keep a base of zero.
                if (ecf.DistribuirDesconto.GetValueOrDefault() && documentXml.vDescSubtot > 0 && !det.cancelado)
                {
                    var rateio = CalcularRateioDoDesconto(documentXml, det);
                    ecfItem.ValorDesconto += rateio;
                    movEcf.ValorDescSubtot += rateio;
                    if (ecfItem.BaseIcms > 0)
                    {
                        ecfItem.BaseIcms = ecfItem.BaseIcms - rateio;
                        ecfItem.ValorIcms = (ecfItem.BaseIcms * System.Convert.ToDecimal(ecfItem.AliqIcms)) / 100;
                    }

                }

                // When the Ecf maps items through the partner catalog, a matched code replaces
                // ItemCode and the file's code is kept in ItemCodeArquivo. Unmatched items keep
                // the file's code.
                if (ecf.ItemPorCatalogoDoParceiro.GetValueOrDefault())
                {
                    var itemCatalogo = catalogoItens.FirstOrDefault(c => c.ItemCode == ecfItem.ItemCode);

                    if (!itemCatalogo.IsZeroOrNull())
                    {
                        ecfItem.ItemCodeArquivo = ecfItem.ItemCode;
                        ecfItem.ItemCode = itemCatalogo.Item.ItemCode;
                    }
                }

                ecfItens.Add(ecfItem);
            }

            // Leftovers are settled only after all items exist. Both passes run even when
            // distribution is off; in that case the item loop did not grow the running totals, and
            // the first eligible item receives whatever gap remains between the XML total and the
            // running total.
            CalcularDiferencaRateio(movEcf, ecfItens, documentXml);
            CalcularDiferencaRateioAcrescimo(movEcf, ecfItens, documentXml);
            return ecfItens;

        }

        /// <summary>
        /// Brings movEcf.ValorDescSubtot to the XML discount by pushing the remaining difference
        /// onto items not in Situacao "02". The difference is recomputed for each item and the loop
        /// stops once it is zero, so the first eligible item usually takes it all. A negative
        /// difference skips items whose price is below its absolute value. Example starting from
        /// zero: 10.00 over items of 33.33, 33.33 and 33.34 gives shares of 3.33 each, totalling
        /// 9.99. The first item then gets 0.01 more discount, and its ICMS base drops by 0.01.
        /// </summary>
        private static void CalcularDiferencaRateio(MovEcf movEcf, List<MovEcfItem> ecfItens, IXml doc)
        {
            if (doc.vDescSubtot == decimal.Zero)
                return;

            foreach (var item in ecfItens.Where(c => c.Situacao != "02"))
            {
                var diferenca = doc.vDescSubtot - movEcf.ValorDescSubtot;

                if (diferenca == 0)
                    return;

                if (diferenca < 0 && item.PrecoItem < System.Math.Abs(diferenca))
                    continue;

                var novoDesconto = item.ValorDesconto + diferenca;
                item.ValorDesconto = novoDesconto;
                if (item.BaseIcms > 0)
                {
                    item.BaseIcms = item.BaseIcms - diferenca;
                    item.ValorIcms = (item.BaseIcms * System.Convert.ToDecimal(item.AliqIcms)) / 100;
                }
                movEcf.ValorDescSubtot += diferenca;
            }
        }

        /// <summary>
        /// Mirrors CalcularDiferencaRateio for surcharges, except that the ICMS base is raised and
        /// ICMS recomputed even when the base is zero.
        /// </summary>
        private static void CalcularDiferencaRateioAcrescimo(MovEcf movEcf, List<MovEcfItem> ecfItens, IXml doc)
        {
            if (doc.vAcresSubtot == decimal.Zero)
                return;

            foreach (var item in ecfItens.Where(c => c.Situacao != "02"))
            {
                var diferenca = doc.vAcresSubtot - movEcf.valorAcresSubtot;

                if (diferenca == 0)
                    return;

                if (diferenca < 0 && item.PrecoItem < System.Math.Abs(diferenca))
                    continue;

                var novoAcrescimo = item.ValorAcrescimos + diferenca;
                item.ValorAcrescimos = novoAcrescimo;
                item.BaseIcms += diferenca;
                item.ValorIcms = (item.BaseIcms * System.Convert.ToDecimal(item.AliqIcms)) / 100;
                movEcf.valorAcresSubtot += diferenca;
            }
        }

        /// <summary>
        /// Returns the share of the document surcharge proportional to this item's vProd among
        /// non-cancelled items. It is rounded to 2 decimals with Math.Round's default midpoint
        /// rule, to even. Example: a surcharge of 5.00 over products of 20 and 80 gives 1.00 and
        /// 4.00.
        /// </summary>
        private static decimal CalcularRateioAcrescimo(IXml doc, IXmlDet det)
        {
            var somaProdutos = doc.Det.Where(c => !c.cancelado).Sum(c => c.vProd);
            var representacao = (doc.vAcresSubtot / somaProdutos);
            return System.Math.Round(det.vProd * representacao, 2);
        }

        /// <summary>
        /// Applies the same proportion to the document discount. Example: a discount of 10.00 over
        /// items of 30, 30 and 40 gives 3.00, 3.00 and 4.00.
        /// </summary>
        private static decimal CalcularRateioDoDesconto(IXml doc, IXmlDet det)
        {
            var somaProdutos = doc.Det.Where(c => !c.cancelado).Sum(c => c.vProd);
            var representacao = (doc.vDescSubtot / somaProdutos);
            return System.Math.Round(det.vProd * representacao, 2);
        }

        /// <summary>
        /// Loads every Entidade and compares each stored CNPJ, with NoSimbols applied, against
        /// pCnpj unchanged, together with the company database. The first match wins, or the result
        /// is null.
        /// </summary>
        private static Entidade GetEntityFromCnpj(string pCnpj, string companyDb)
        {
            return DBTaxOne.GetAll<Entidade>().FirstOrDefault(e => e.CNPJ.NoSimbols() == pCnpj && e.CompanyDb == companyDb);
        }

        /// <summary>
        /// Maps the XML model to an import origin. Any model other than CFe, CFeECF and Nfce is
        /// treated as CFeSat.
        /// </summary>
        private EcfOrigemImportacaoEnum ObterOrigemDeImportacao(int model)
        {
            switch (model)
            {
                case (int)ModeloDocumento.CFe:
                    return EcfOrigemImportacaoEnum.CFeSat;
                case (int)ModeloDocumento.CFeECF:
                    return EcfOrigemImportacaoEnum.CFeEcf;
                case (int)ModeloDocumento.Nfce:
                    return EcfOrigemImportacaoEnum.Nfce;
                default:
                    return EcfOrigemImportacaoEnum.CFeSat;
            }
        }

        /// <summary>
        /// Returns an empty list when the Ecf does not use the partner catalog. Otherwise the
        /// owning entity must have a CardCode, or it throws. Each returned key becomes a
        /// CatalogoItem holding its first Item, or a placeholder Item with an empty CardCode when
        /// the key has none.
        /// </summary>
        private static List<CatalogoItem> CarregarItensDoCatalogo(Dominio.ECFs.Ecf ecf, string[] itemCode)
        {
            if (!ecf.ItemPorCatalogoDoParceiro.GetValueOrDefault())
                return new List<CatalogoItem>();

            var entity = DBTaxOne.GetByKey<Entidade>(ecf.Entidade);

            if (string.IsNullOrEmpty(entity.CardCode))
                throw new Exception("Parceiro de negócios não foi informado no cadastro de entidades");

            return _itemService.ObterItemDoCatalogo(entity.CompanyDb, entity.CardCode, true, itemCode).Select(item => new CatalogoItem()
            {
                ItemCode = item.Key,
                Item = item.Value.FirstOrDefault() ?? new Item()
                {
                    CardCode = string.Empty
                }
            }).ToList();
        }
    }
}
