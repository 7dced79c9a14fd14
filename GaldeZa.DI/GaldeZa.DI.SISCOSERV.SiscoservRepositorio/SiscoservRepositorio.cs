/*
 * Gathers SISCOSERV data from business documents for one entity and period. ObterTodasAsNotas and
 * ObterTodosPedidosSiscoserv store the parameters in _parametros, reset their result list and
 * choose document object types from RegTypeLoteEnum. Each type drives one query built from
 * TableQuery joins, turned into SQL by SqlDialectFactory and run through Connection.Instance. The
 * rows of the returned DataTable are mapped one by one into RegistroSiscoserv or PedidoSiscoserv
 * objects and appended to RegistrosSicoserv or PedidoSiscoservs. The column lists from
 * GetCollumnsMovimento and GetCollumnsPedidos name the same table aliases as their queries, so
 * aliases in both places must change together.
 */
namespace GaldeZa.DI.SISCOSERV.SiscoservRepositorio
{
    using Obberel.DI;
    using Obberel.DI.B1.BusinessPartners;
    using Obberel.DI.B1.Documents;
    using Obberel.DI.SqlDialects;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using GaldeZa.DI;
    using GaldeZa.DI.Entidades;
    using GaldeZa.DI.ModelosFiscais;
    using GaldeZa.DI.Servicos;
    using TaxOne.Tipos;

    public class SiscoservRepositorio : ISiscoservRepositorio
    {
        /// <summary>
        /// Set by each public entry point and read by every private query and mapping method. Those
        /// methods must therefore only run after ObterTodasAsNotas or ObterTodosPedidosSiscoserv
        /// has stored the parameters.
        /// </summary>
        private SiscoserveParametro _parametros;
        /// <summary>
        /// Character limit passed to MaxLength when ObterEndereco builds the address.
        /// </summary>
        private const int TAMANHO_MAXIMO_DO_ENDERECO = 1000;

        /// <summary>
        /// Filled by ObterTodasAsNotas. It is replaced by a new list on each call and then grows
        /// across every document type queried within that call.
        /// </summary>
        public List<RegistroSiscoserv> RegistrosSicoserv { get; set; }
        /// <summary>
        /// Filled by ObterTodosPedidosSiscoserv and replaced by a new list on each call.
        /// </summary>
        public List<PedidoSiscoserv> PedidoSiscoservs { get; set; }
        /// <summary>
        /// Holds the object type of the query currently running. PreencherRegistroSiscoserv copies
        /// it into each record, so it must be set before the rows of that query are mapped.
        /// </summary>
        public eDocumentObjectType TipoDoObjeto;

        /// <summary>
        /// Builds RegistrosSicoserv for the chosen lot type. Venda queries sales orders. Aquisicao
        /// queries purchase orders and, when the partner's address is outside Brazil, also purchase
        /// invoices; the results of both passes end up in the same list. Any other enum value
        /// leaves the list empty.
        /// </summary>
        public void ObterTodasAsNotas(SiscoserveParametro parametros)
        {
            _parametros = parametros;
            RegistrosSicoserv = new List<RegistroSiscoserv>();

            switch (parametros.RegTypeLoteEnum)
            {
                case RegTypeLoteEnum.Venda:
                    ObterMovimentoRegistroSiscoserv(eDocumentObjectType.Order);
                    break;
                case RegTypeLoteEnum.Aquisicao:
                    ObterMovimentoRegistroSiscoserv(eDocumentObjectType.PurchaseOrder);
                    // The extra purchase-invoice pass depends on the first address found for
                    // _parametros.CardCode.
                    if (ParceiroDoExterior())
                        ObterMovimentoRegistroSiscoserv(eDocumentObjectType.PurchaseInvoice);
                    break;
            }
        }

        /// <summary>
        /// Loads the addresses of _parametros.CardCode and looks only at the first one returned. It
        /// returns false when the partner has no address or that address has Country "BR", and true
        /// otherwise.
        /// </summary>
        private bool ParceiroDoExterior()
        {
            var bpAddress = new BusinessPartnerAddress(_parametros.Entidade.CompanyDb);

            var addressQuery = new TableQuery(bpAddress, false);
            addressQuery.Where.Add(new QueryParam(bpAddress.Collumns[BusinessPartnerAddress.FieldsName.CardCode], _parametros.CardCode));

            var address = bpAddress.FillCollection<BusinessPartnerAddress>(addressQuery, null).FirstOrDefault();

            return address != null && address.Country != "BR";
        }

        /// <summary>
        /// Builds and runs one query for the given document type and appends one RegistroSiscoserv
        /// per result row. Because document lines are joined in, a document with three lines gives
        /// three rows and therefore three records, each with one item.
        /// </summary>
        private void ObterMovimentoRegistroSiscoserv(eDocumentObjectType objectType)
        {
            // Must happen before ObterRegistroSiscoservAquisicao, which stamps this value on every
            // record it creates.
            TipoDoObjeto = objectType;
            var oDocuments = new Document(_parametros.Entidade.CompanyDb, objectType);
            var oDocumentLine = new Line(_parametros.Entidade.CompanyDb, objectType);
            var oDocumentTaxExtension = new DocumentTaxExtension(_parametros.Entidade.CompanyDb, objectType);

            var objBacenCountry = DBTaxOne.CreateObject<BacenCountry>();
            var objCodigoServicoMunicipal = DBTaxOne.CreateObject<CodigoServico>();
            var objEntidade = DBTaxOne.CreateObject<Entidade>();
            var objSiscoserv = DBTaxOne.CreateObject<RegistroSiscoserv>();

            var oDocumentsQuery = new TableQuery(oDocuments, false, "R0");
            // The field list is built with Order tables but under the same aliases (R0, R1, C1,
            // BC, CS, E, D1), so it fits whichever object type this query uses.
            oDocumentsQuery.Fields = GetCollumnsMovimento(_parametros.Entidade.CompanyDb);

            var joinsOne = oDocumentsQuery.Joins;
            var joinDocumentLineQuery = new TableQuery(oDocumentLine, false, "R1");
            var joinDocumentLineOn = new WhereCollection();
            // Header and line are matched on both DocEntry and ObjType, so only lines belonging to
            // the same document type are joined.
            joinDocumentLineOn.Add(new QueryParam(oDocuments.Collumns[Document.FieldsName.DocEntry])
                { Value1Column = new QueryParam(oDocumentLine.Collumns[Line.FieldsName.DocEntry]) });
            joinDocumentLineOn.Add(new QueryParam(oDocuments.Collumns[Document.FieldsName.ObjType])
                { Value1Column = new QueryParam(oDocumentLine.Collumns[Line.FieldsName.ObjType]) });
            joinsOne.Add(new Join(joinDocumentLineQuery, joinDocumentLineOn));

            // Joins is the same collection on every step, so joinsOne through joinsSix all add to
            // one list in order. Later ON clauses refer to aliases added earlier, so the order
            // matters.
            var joinsTwo = oDocumentsQuery.Joins;
            var joinDocumentTaxExtensionQuery = new TableQuery(oDocumentTaxExtension, false, "C1");
            var joinDocumentTaxExtensionOn = new WhereCollection();
            joinDocumentTaxExtensionOn.Add(new QueryParam(oDocumentLine.Collumns[DocumentTaxExtension.FieldsName.DocEntry])
                { Value1Column = new QueryParam(oDocumentTaxExtension.Collumns[Line.FieldsName.DocEntry]) });
            joinsTwo.Add(new Join(joinDocumentTaxExtensionQuery, joinDocumentTaxExtensionOn));

            var joinsThree = oDocumentsQuery.Joins;
            var joinBacenCountryQuery = new TableQuery(objBacenCountry, false, "BC");
            var joinBacenCountryOn = new WhereCollection();
            // The BACEN country row is found through the tax extension's CountryB code. An inner
            // join drops documents whose country has no match.
            joinBacenCountryOn.Add(new QueryParam(objBacenCountry.Collumns[BacenCountry.FieldsName.Id])
                { Value1Column = new QueryParam(oDocumentTaxExtension.Collumns[DocumentTaxExtension.FieldsName.CountryB]) });
            joinsThree.Add(new Join(joinBacenCountryQuery, joinBacenCountryOn));

            var joinsFour = oDocumentsQuery.Joins;
            var joinCodigoServicoMunicipalQuery = new TableQuery(objCodigoServicoMunicipal, false, "CS");
            var joinCodigoServicoMunicipalOn = new WhereCollection();
            // Left join on the line's item code to the municipal service code table. The inner
            // join to E and the WHERE on E.ID that follow still remove lines whose item has no
            // service code for this entity.
            joinCodigoServicoMunicipalOn.Add(new QueryParam(objCodigoServicoMunicipal.Collumns[CodigoServico.FieldsName.ItemCode])
                { Value1Column = new QueryParam(oDocumentLine.Collumns[CodigoServico.FieldsName.ItemCode]) });
            joinsFour.Add(new Join(joinCodigoServicoMunicipalQuery, joinCodigoServicoMunicipalOn) { RelationShip = eJoinRelationShip.LeftJoin });

            var joinsFive = oDocumentsQuery.Joins;
            var joinEntidadeQuery = new TableQuery(objEntidade, false, "E");
            var joinEntidadeOn = new WhereCollection();
            joinEntidadeOn.Add(new QueryParam(objCodigoServicoMunicipal.Collumns[CodigoServico.FieldsName.EntidadeId])
                { Value1Column = new QueryParam(objEntidade.Collumns[Entidade.FieldsName.ID]) });
            joinsFive.Add(new Join(joinEntidadeQuery, joinEntidadeOn));

            var joinsSix = oDocumentsQuery.Joins;
            var joinSiscoservQuery = new TableQuery(objSiscoserv, false, "D1");
            var joinSiscoservOn = new WhereCollection();
            // The left join to existing SISCOSERV records, together with the LoteId IS NULL filter
            // below, keeps documents with no record and documents whose record has no lot yet.
            joinSiscoservOn.Add(new QueryParam(oDocuments.Collumns[Document.FieldsName.DocEntry])
                { Value1Column = new QueryParam(objSiscoserv.Collumns[RegistroSiscoserv.FieldsName.DocEntry]) });
            joinSiscoservOn.Add(new QueryParam(oDocuments.Collumns[Document.FieldsName.ObjType])
                { Value1Column = new QueryParam(objSiscoserv.Collumns[RegistroSiscoserv.FieldsName.DocObjectType]) });

            joinsSix.Add(new Join(joinSiscoservQuery, joinSiscoservOn) { RelationShip = eJoinRelationShip.LeftJoin });


            // Limits the query to documents dated within the two parameter dates.
            oDocumentsQuery.Where.Add(new QueryParam(oDocuments.Collumns[Document.FieldsName.DocDate], _parametros.DataInicial, _parametros.DataFinal));

            oDocumentsQuery.Where.Add(new QueryParam(objEntidade.Collumns[Entidade.FieldsName.ID], _parametros.Entidade.ID));
            oDocumentsQuery.Where.Add(new QueryParam(objSiscoserv.Collumns[RegistroSiscoserv.FieldsName.LoteId], eCondition.IsNull));

            // A partner filter is only added when a CardCode is given; an empty CardCode selects
            // all partners.
            if (_parametros.CardCode != String.Empty)
            {
                oDocumentsQuery.Where.Add(new QueryParam(oDocuments.Collumns[Document.FieldsName.CardCode], _parametros.CardCode));
            }

            // Sales orders are tested on the ship-to country (CountryS), and purchase documents on
            // the bill-to country (CountryB). In both cases Brazilian documents are excluded.
            if (objectType == eDocumentObjectType.Order)
                oDocumentsQuery.Where.Add(new QueryParam(oDocumentTaxExtension.Collumns[DocumentTaxExtension.FieldsName.CountryS], eCondition.DoesNotEqual, "BR"));
            else
                oDocumentsQuery.Where.Add(new QueryParam(oDocumentTaxExtension.Collumns[DocumentTaxExtension.FieldsName.CountryB], eCondition.DoesNotEqual, "BR"));

            // The generator returns the SQL text in Item1 and its parameters in Item2, and the two
            // are passed together to the query.
            var statement = SqlDialectFactory.Generator.GetSelectStatment(oDocumentsQuery);
            var myData = Connection.Instance.SqlServerQuery(statement.Item1, statement.Item2);

            ObterRegistroSiscoservAquisicao(myData);
        }

        /// <summary>
        /// Maps each row of the query result in row order and appends it to RegistrosSicoserv. An
        /// empty table adds nothing.
        /// </summary>
        private void ObterRegistroSiscoservAquisicao(DataTable myData)
        {
            foreach (DataRow dataRow in myData.Rows)
            {
                var registro = PreencherRegistroSiscoserv(dataRow);
                RegistrosSicoserv.Add(registro);
            }
        }

        /// <summary>
        /// Turns one joined row into a RegistroSiscoserv. Columns are read by the aliases set in
        /// GetCollumnsMovimento, so a renamed alias there breaks the Field calls here.
        /// Field&lt;int&gt; and Field&lt;DateTime&gt; throw on a database NULL, so those columns
        /// must be filled.
        /// </summary>
        private RegistroSiscoserv PreencherRegistroSiscoserv(DataRow linha)
        {
            // Must give the same answer as the check in GetCollumnsMovimento. ModoPrestacao is
            // only read when the column was added to the select list; otherwise the read would
            // fail on a missing column.
            var columnExists = Connection.Instance.ExistsColumn(_parametros.Entidade.CompanyDb, "OINV", "U_TX_ModoPrest");
            var objSiscoservRegistro = DBTaxOne.CreateObject<RegistroSiscoserv>();
            objSiscoservRegistro.eDocumentObjectTypeEnum = TipoDoObjeto;
            objSiscoservRegistro.EntidadeId = linha.Field<int>(RegistroSiscoserv.FieldsName.EntidadeId);
            objSiscoservRegistro.DocDate = linha.Field<DateTime>(RegistroSiscoserv.FieldsName.DocDate);
            objSiscoservRegistro.CardCode = linha.Field<String>(RegistroSiscoserv.FieldsName.CardCode);
            // Number and DocEntry both take the document's internal DocEntry, while Serial below
            // takes DocNum through its "Serial" alias.
            objSiscoservRegistro.Number = linha.Field<int>(RegistroSiscoserv.FieldsName.DocEntry);
            objSiscoservRegistro.Type = RegTypeEnum.NFS;
            objSiscoservRegistro.DocEntry = linha.Field<int>(RegistroSiscoserv.FieldsName.DocEntry);
            // When a parameter date is DateTime.MinValue, the document's own date is used for that
            // end of the period.
            objSiscoservRegistro.DateBegin = ObterData(objSiscoservRegistro.DocDate, _parametros.DataInicial);
            objSiscoservRegistro.DateEnd = ObterData(objSiscoservRegistro.DocDate, _parametros.DataFinal);
            objSiscoservRegistro.CardName = linha.Field<String>(RegistroSiscoserv.FieldsName.CardName).RemoverAcentos();
            objSiscoservRegistro.Serial = linha.Field<int>(RegistroSiscoserv.FieldsName.Serial).ToString(CultureInfo.InvariantCulture);
            objSiscoservRegistro.DocTotal = linha.Field<decimal>(RegistroSiscoserv.FieldsName.DocTotal);

            // Converts the total by the exchange rate when one is set. For example, a DocTotal of
            // 1000 with a DocRate of 5 becomes 200; a rate of 0 or less keeps the total unchanged.
            if (objSiscoservRegistro.DocRate > 0.0M)
                objSiscoservRegistro.DocTotal = objSiscoservRegistro.DocTotal / objSiscoservRegistro.DocRate;

            objSiscoservRegistro.Moeda = linha.Field<String>(RegistroSiscoserv.FieldsName.Moeda);
            // Read as object because Field<int> throws on NULL, while Field<object> returns null
            // and Convert.ToInt32(null) is 0. A code of 0 or NULL becomes "0000"; any other value
            // is written as its invariant number string.
            objSiscoservRegistro.CodigoNbs =
                Convert.ToInt32(linha.Field<object>(RegistroSiscoserv.FieldsName.CodigoNbs)) != 0
                    ? linha.Field<int>(RegistroSiscoserv.FieldsName.CodigoNbs).ToString(CultureInfo.InvariantCulture)
                    : "0000";
            objSiscoservRegistro.Address = ObterEndereco(linha);
            // The same rate used for DocTotal is passed on, so the item value is converted the
            // same way.
            objSiscoservRegistro.Items = GetItens(linha, objSiscoservRegistro.DocRate);

            // The SISCOMEX code arrives as text under the CountryCode alias and is converted to
            // int; NULL gives 0.
            objSiscoservRegistro.CountryCode =
                linha.Field<String>(RegistroSiscoserv.FieldsName.CountryCode) != null
                    ? linha.Field<String>(RegistroSiscoserv.FieldsName.CountryCode).To<int>()
                    : 0;

            // NULL comments become an empty string, and all other comments have their accents
            // removed.
            objSiscoservRegistro.Comments = linha.Field<String>(RegistroSiscoserv.FieldsName.Comments) != null
                ? linha.Field<String>(RegistroSiscoserv.FieldsName.Comments).RemoverAcentos()
                : "";

            objSiscoservRegistro.Nif = linha.Field<String>(RegistroSiscoserv.FieldsName.Nif);

            if (columnExists)
            {
                objSiscoservRegistro.ModoPrestacao = linha.Field<String>(RegistroSiscoserv.FieldsName.ModoPrestacao).To<int>() == 0 ? 0 : linha.Field<String>(RegistroSiscoserv.FieldsName.ModoPrestacao).To<int>();
            }

            return objSiscoservRegistro;
        }

        /// <summary>
        /// Joins the bill-to address parts: address type, street, number, block and building. Two
        /// spaces separate the first four and one space comes before the building. A NULL part adds
        /// nothing but leaves its spaces. The result is passed to MaxLength with the 1000 limit,
        /// and the ship-to parts are selected by the query but not used here.
        /// </summary>
        private String ObterEndereco(DataRow linha)
        {
            return (linha.Field<String>(DocumentTaxExtension.FieldsName.AddrTypeB) + "  " +
                    linha.Field<String>(DocumentTaxExtension.FieldsName.StreetB) + "  " +
                    linha.Field<String>(DocumentTaxExtension.FieldsName.StreetNoB) + "  " +
                    linha.Field<String>(DocumentTaxExtension.FieldsName.BlockB) + " " +
                    linha.Field<String>(DocumentTaxExtension.FieldsName.BuildingB)).MaxLength(TAMANHO_MAXIMO_DO_ENDERECO);
        }

        /// <summary>
        /// Always returns a list with exactly one item, taken from the row's ItemCode and its
        /// LineTotal under the "Valor" alias. A positive rate divides the value, for example 500 /
        /// 5 = 100; otherwise the line total is kept as is.
        /// </summary>
        private List<ItemRegistroSiscoserv> GetItens(DataRow dataRow, decimal taxaCambio)
        {
            var listaRegistroSiscoserv = new List<ItemRegistroSiscoserv>();
            ItemRegistroSiscoserv objItemRegistroSiscoserv = DBTaxOne.CreateObject<ItemRegistroSiscoserv>();

            if (taxaCambio > 0.0M)
            {
                objItemRegistroSiscoserv.ItemCode = dataRow.Field<string>(ItemRegistroSiscoserv.FieldsName.ItemCode);

                decimal valor = dataRow.Field<decimal>(ItemRegistroSiscoserv.FieldsName.Valor);
                objItemRegistroSiscoserv.Valor = valor / taxaCambio;
            }
            else
            {
                objItemRegistroSiscoserv.ItemCode = dataRow.Field<string>(ItemRegistroSiscoserv.FieldsName.ItemCode);
                objItemRegistroSiscoserv.Valor = dataRow.Field<decimal>(ItemRegistroSiscoserv.FieldsName.Valor);
            }

            listaRegistroSiscoserv.Add(objItemRegistroSiscoserv);

            return listaRegistroSiscoserv;
        }

        /// <summary>
        /// Returns data unless it is DateTime.MinValue, which stands for an unset parameter; in
        /// that case docDate is returned.
        /// </summary>
        private DateTime ObterData(DateTime docDate, DateTime data)
        {
            return data == DateTime.MinValue ? docDate : data;
        }

        /// <summary>
        /// Builds the select list for ObterMovimentoRegistroSiscoserv. Each entry is either a plain
        /// field or a triple of field, table alias and result column name, and those result names
        /// are the keys PreencherRegistroSiscoserv reads.
        /// </summary>
        private TableAdapterFieldCollection GetCollumnsMovimento(string companyDb)
        {
            // The optional ModoPrestacao column is looked up on OINV for every object type
            // queried.
            var columnExists = Connection.Instance.ExistsColumn(companyDb, "OINV", "U_TX_ModoPrest");
            var oDocuments = new TableQuery(new Document(companyDb, eDocumentObjectType.Order), true, "R0");
            var oLines = new TableQuery(new Line(companyDb, eDocumentObjectType.Order), true, "R1");
            var oDocumentTaxExtension = new TableQuery(new DocumentTaxExtension(companyDb, eDocumentObjectType.Order), true, "C1");
            var objBacenCountry = new TableQuery(DBTaxOne.CreateObject<BacenCountry>(), true, "BC");
            var objCodigoServicoMunicipal = new TableQuery(DBTaxOne.CreateObject<CodigoServico>(), true, "CS");
            var objEntidade = new TableQuery(DBTaxOne.CreateObject<Entidade>(), true, "E");
            var objSiscoserv = new TableQuery(DBTaxOne.CreateObject<RegistroSiscoserv>(), true, "D1");

            var collection = new TableAdapterFieldCollection
                                 {
                                     objEntidade.Fields[Entidade.FieldsName.ID],
                                     {oDocuments.Fields[Document.FieldsName.DocNum], "R0", "Serial"},
                                     oDocuments.Fields[Document.FieldsName.CardName],
                                     oDocuments.Fields[Document.FieldsName.DocDate],
                                     oDocuments.Fields[Document.FieldsName.CardCode],
                                     oDocuments.Fields[Document.FieldsName.DocEntry],
                                     oDocuments.Fields[Document.FieldsName.DocDueDate],
                                     oDocuments.Fields[Document.FieldsName.DocRate],
                                     {oDocuments.Fields[Document.FieldsName.DocCur], "R0", "Moeda"},
                                     oDocuments.Fields[Document.FieldsName.DocTotal],
                                     oDocuments.Fields[Document.FieldsName.Comments],
                                     {oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.CityB], "C1", "Address"},
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.AddrTypeB],
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.AddrTypeS],
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.StreetB],
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.StreetS],
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.StreetNoB],
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.StreetNoS],
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.BlockB],
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.BlockS],
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.BuildingB],
                                     oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.BuildingS],
                                     { oDocumentTaxExtension.Fields[DocumentTaxExtension.FieldsName.TaxId5],"C1", "Nif"},
                                     oLines.Fields[Line.FieldsName.ItemCode],
                                     { oLines.Fields[Line.FieldsName.LineTotal], "R1", "Valor" },
                                     objBacenCountry.Fields[BacenCountry.FieldsName.BacenCode],
                                     { objBacenCountry.Fields[BacenCountry.FieldsName.SisComexCode], "BC", "CountryCode"},
                                     objCodigoServicoMunicipal.Fields[CodigoServico.FieldsName.CodigoNBS],
                                     objCodigoServicoMunicipal.Fields[CodigoServico.FieldsName.EntidadeId],
                                     { objCodigoServicoMunicipal.Fields[CodigoServico.FieldsName.DescricaoCnae], "CS",  "TypeId"},
                                     { objCodigoServicoMunicipal.Fields[CodigoServico.FieldsName.NumeroCodigoAtividade], "CS", "TypeLote" },
                                     { objSiscoserv.Fields[RegistroSiscoserv.FieldsName.LoteId], "D1", "LoteId" }
                                 };

            // Adds R0.U_TX_ModoPrest as ModoPrestacao only when the database has it, so the query
            // still runs on databases without that user field.
            if (columnExists)
                collection.Add(new TableAdapterField("U_TX_ModoPrest", "U_TX_ModoPrest", DbType.Int32), "R0", "ModoPrestacao");

            return collection;
        }

        /// <summary>
        /// Builds PedidoSiscoservs from orders and their invoices. Venda pairs sales orders with
        /// sales invoices, and Aquisicao pairs purchase orders with purchase invoices. Any other
        /// enum value leaves the list empty.
        /// </summary>
        public void ObterTodosPedidosSiscoserv(SiscoserveParametro parametros)
        {
            _parametros = parametros;
            PedidoSiscoservs = new List<PedidoSiscoserv>();

            switch (parametros.RegTypeLoteEnum)
            {
                case RegTypeLoteEnum.Venda:
                    ObterPedidoSiscoserv(eDocumentObjectType.Order, eDocumentObjectType.Invoice);
                    break;
                case RegTypeLoteEnum.Aquisicao:
                    ObterPedidoSiscoserv(eDocumentObjectType.PurchaseOrder, eDocumentObjectType.PurchaseInvoice);
                    break;
            }
        }

        /// <summary>
        /// Despite the parameter names, the first argument is the order object type and the second
        /// the invoice type. The query follows order header, order line, the invoice line copied
        /// from that order line, and then the invoice header. It returns one row for each such
        /// invoice line, so an invoice drawn from several order lines gives several pedidos.
        /// </summary>
        private void ObterPedidoSiscoserv(eDocumentObjectType oPurchaseOrders, eDocumentObjectType oPurchaseInvoices)
        {
            var oPurchaseOrder = new Document(_parametros.Entidade.CompanyDb, oPurchaseOrders);
            var oPurchaseOrderLine = new Line(_parametros.Entidade.CompanyDb, oPurchaseOrders);

            var oPurchaseInvoice = new Document(_parametros.Entidade.CompanyDb, oPurchaseInvoices);
            var oPurchaseInvoiceLine = new Line(_parametros.Entidade.CompanyDb, oPurchaseInvoices);

            var objModeloFiscalReferencia = DBTaxOne.CreateObject<ModeloFiscalReferencia>();
            var objEntidadeCorrente = DBTaxOne.CreateObject<Entidade>();

            var oDocumentsQuery = new TableQuery(oPurchaseOrder, false, "R0");
            // The columns come from GetCollumnsPedidos, whose alias strings (R0, R1, T0, E) must
            // match the aliases given to the TableQuery objects here.
            oDocumentsQuery.Fields = GetCollumnsPedidos(_parametros.Entidade.CompanyDb);

            var joinsOne = oDocumentsQuery.Joins;
            var joinDocumentLineQuery = new TableQuery(oPurchaseOrderLine, false, "R1");
            var joinDocumentLineOn = new WhereCollection();
            joinDocumentLineOn.Add(new QueryParam(oPurchaseOrderLine.Collumns[Line.FieldsName.DocEntry])
                { Value1Column = new QueryParam(oPurchaseOrder.Collumns[Line.FieldsName.DocEntry]) });
            joinDocumentLineOn.Add(new QueryParam(oPurchaseOrderLine.Collumns[Line.FieldsName.ObjType])
                { Value1Column = new QueryParam(oPurchaseOrder.Collumns[Line.FieldsName.ObjType]) });
            joinsOne.Add(new Join(joinDocumentLineQuery, joinDocumentLineOn));

            var joinsTwo = oDocumentsQuery.Joins;
            var joinInvoiceRowQuery = new TableQuery(oPurchaseInvoiceLine, false, "T1");
            var joinInvoiceRowOn = new WhereCollection();
            // An invoice line is tied to an order line through its BaseEntry and BaseLine, which
            // must equal the order line's DocEntry and LineNum, plus a match of TargetType against
            // the order line's BaseType.
            joinInvoiceRowOn.Add(new QueryParam(oPurchaseInvoiceLine.Collumns[Line.FieldsName.BaseEntry])
                { Value1Column = new QueryParam(oPurchaseOrderLine.Collumns[Line.FieldsName.DocEntry]) });
            joinInvoiceRowOn.Add(new QueryParam(oPurchaseInvoiceLine.Collumns[Line.FieldsName.BaseLine])
                { Value1Column = new QueryParam(oPurchaseOrderLine.Collumns[Line.FieldsName.LineNum]) });
            joinInvoiceRowOn.Add(new QueryParam(oPurchaseInvoiceLine.Collumns[Line.FieldsName.TargetType])
                { Value1Column = new QueryParam(oPurchaseOrderLine.Collumns[Line.FieldsName.BaseType]) });
            joinsTwo.Add(new Join(joinInvoiceRowQuery, joinInvoiceRowOn));

            var joinsTrhee = oDocumentsQuery.Joins;
            var joinInvoiceQuery = new TableQuery(oPurchaseInvoice, false, "T0");
            var joinInvoiceOn = new WhereCollection();
            joinInvoiceOn.Add(new QueryParam(oPurchaseInvoice.Collumns[Document.FieldsName.DocEntry])
                { Value1Column = new QueryParam(oPurchaseInvoiceLine.Collumns[Line.FieldsName.DocEntry]) });
            joinInvoiceOn.Add(new QueryParam(oPurchaseInvoice.Collumns[Document.FieldsName.ObjType])
                { Value1Column = new QueryParam(oPurchaseInvoiceLine.Collumns[Line.FieldsName.ObjType]) });
            joinsTrhee.Add(new Join(joinInvoiceQuery, joinInvoiceOn));

            var joinsFour = oDocumentsQuery.Joins;
            var joinModeloFiscalReferenciaQuery = new TableQuery(objModeloFiscalReferencia, false, "T3");
            var joinModeloFiscalReferenciaOn = new WhereCollection();
            // The invoice's Model is matched to a fiscal model reference. Combined with the
            // ModeloFiscal "99" filter below, this keeps only invoices of that model.
            joinModeloFiscalReferenciaOn.Add(new QueryParam(objModeloFiscalReferencia.Collumns[GaldeZa.DI.ModelosFiscais.ModeloFiscalReferencia.FieldsName.Referencia])
                { Value1Column = new QueryParam(oPurchaseInvoice.Collumns[Document.FieldsName.Model]) });
            joinsFour.Add(new Join(joinModeloFiscalReferenciaQuery, joinModeloFiscalReferenciaOn));

            var joinsFive = oDocumentsQuery.Joins;
            var joinEntidadeCorrenteQuery = new TableQuery(objEntidadeCorrente, false, "E");
            var joinEntidadeCorrenteOn = new WhereCollection();
            // This ON clause compares E.ID only with the parameter value, not with any document
            // column, so E adds the single current entity row to every document row.
            joinEntidadeCorrenteOn.Add(new QueryParam(objEntidadeCorrente.Collumns[Entidade.FieldsName.ID], _parametros.Entidade.ID));
            joinsFive.Add(new Join(joinEntidadeCorrenteQuery, joinEntidadeCorrenteOn));

            oDocumentsQuery.Where.Add(new QueryParam(objEntidadeCorrente.Collumns[Entidade.FieldsName.ID], _parametros.Entidade.ID));
            // A BusinessPlaceId of 0 means no branch filter is applied.
            if (_parametros.Entidade.BusinessPlaceId != 0)
                oDocumentsQuery.Where.Add(new QueryParam(oPurchaseOrder.Collumns[Document.FieldsName.BPLId],
                                                                                             eCondition.Equal, _parametros.Entidade.BusinessPlaceId));

            // The project filter is only applied when PrjCode is neither zero, null nor empty.
            if (!_parametros.Entidade.PrjCode.IsZeroOrNull() && !_parametros.Entidade.PrjCode.IsEmpty())
                oDocumentsQuery.Where.Add(new QueryParam(oPurchaseOrder.Collumns[Document.FieldsName.Project], eCondition.Equal, _parametros.Entidade.PrjCode));

            // The date range and the cancelled flag apply to the invoice rather than the order, so
            // an order only appears when it has an uncancelled invoice dated within the period.
            oDocumentsQuery.Where.Add(new QueryParam(oPurchaseInvoice.Collumns[Document.FieldsName.DocDate], _parametros.DataInicial, _parametros.DataFinal));
            oDocumentsQuery.Where.Add(new QueryParam(oPurchaseInvoice.Collumns[Document.FieldsName.CANCELED], "N"));
            oDocumentsQuery.Where.Add(new QueryParam(objModeloFiscalReferencia.Collumns[GaldeZa.DI.ModelosFiscais.ModeloFiscalReferencia.FieldsName.ModeloFiscal], "99"));

            var statement = SqlDialectFactory.Generator.GetSelectStatment(oDocumentsQuery);
            var myData = Connection.Instance.SqlServerQuery(statement.Item1, statement.Item2);

            PreencherPedidoSiscoserv(myData);
        }

        /// <summary>
        /// Maps each result row to a PedidoSiscoserv and appends it. The period comes straight from
        /// the parameters here, with no MinValue fallback to the document date as for registros.
        /// </summary>
        private void PreencherPedidoSiscoserv(DataTable myData)
        {
            foreach (DataRow dataRow in myData.Rows)
            {
                var pedidoSiscoserv = DBTaxOne.CreateObject<PedidoSiscoserv>();
                pedidoSiscoserv.EntidadeId = dataRow.Field<int>(PedidoSiscoserv.FieldsName.EntidadeId);
                pedidoSiscoserv.NumeroRvsEmpresa = dataRow.Field<int>(PedidoSiscoserv.FieldsName.NumeroRvsEmpresa);
                pedidoSiscoserv.IdFaturaEmpresa = dataRow.Field<int>(PedidoSiscoserv.FieldsName.IdFaturaEmpresa);
                // The invoice serial is read under the NumeroFatura alias and stored as text.
                pedidoSiscoserv.NumeroFatura = dataRow.Field<int>(PedidoSiscoserv.FieldsName.NumeroFatura).ToString();
                pedidoSiscoserv.DataFatura = dataRow.Field<DateTime>(PedidoSiscoserv.FieldsName.DataFatura);
                pedidoSiscoserv.NumeroOperacaoEmpresa = dataRow.Field<int>(PedidoSiscoserv.FieldsName.NumeroOperacaoEmpresa);

                pedidoSiscoserv.DocRate = dataRow.Field<decimal>(PedidoSiscoserv.FieldsName.DocRate);

                // A positive rate converts the invoiced total, for example 1000 / 4 = 250; a rate
                // of 0 or less keeps the stored total.
                if (pedidoSiscoserv.DocRate > 0.0M)
                {
                    var valorFaturado = dataRow.Field<decimal>(PedidoSiscoserv.FieldsName.ValorFaturado);
                    pedidoSiscoserv.ValorFaturado = valorFaturado / pedidoSiscoserv.DocRate;
                }
                else
                {
                    pedidoSiscoserv.ValorFaturado = dataRow.Field<decimal>(PedidoSiscoserv.FieldsName.ValorFaturado);
                }

                pedidoSiscoserv.DateBegin = _parametros.DataInicial;
                pedidoSiscoserv.DateEnd = _parametros.DataFinal;
                pedidoSiscoserv.Type = RegTypeEnum.Pedido;
                PedidoSiscoservs.Add(pedidoSiscoserv);
            }
        }

        /// <summary>
        /// Builds the select list for ObterPedidoSiscoserv. In each triple, the alias string
        /// decides which table of the query the column is read from, and the last string is the
        /// result name read by PreencherPedidoSiscoserv. The Entidade query is created as T4, but
        /// its field is listed under E, which is the alias the main query uses.
        /// </summary>
        private TableAdapterFieldCollection GetCollumnsPedidos(string companyDb)
        {
            var oDocuments = new TableQuery(new Document(companyDb, eDocumentObjectType.Order), true, "R0");
            var oLines = new TableQuery(new Line(companyDb, eDocumentObjectType.Order), true, "R1");
            var oPurchaseInvoices = new TableQuery(new Document(companyDb, eDocumentObjectType.Invoice), true, "T0");
            var objEntidade = new TableQuery(DBTaxOne.CreateObject<Entidade>(), true, "T4");
            var collection = new TableAdapterFieldCollection
                                                   {
                                                     {objEntidade.Fields[GaldeZa.DI.Entidades.Entidade.FieldsName.ID], "E", "EntidadeId"},
                                                     { oDocuments.Fields[Document.FieldsName.DocNum],"R0", "NumeroRVSEmpresa"},
                                                     { oPurchaseInvoices.Fields[Document.FieldsName.DocNum],"T0", "IdFaturaEmpresa"},
                                                     { oPurchaseInvoices.Fields[Document.FieldsName.Serial],"T0", "NumeroFatura"},
                                                     { oLines.Fields[Document.FieldsName.DocDate],"T0", "DataFatura"},
                                                     { oPurchaseInvoices.Fields[Document.FieldsName.DocEntry],"R0", "NumeroOperacaoEmpresa"},
                                                     { oPurchaseInvoices.Fields[Document.FieldsName.DocTotal],"T0", "ValorFaturado"},
                                                     { oPurchaseInvoices.Fields[Document.FieldsName.DocRate],"R0", "DocRate"},
                                                   };

            return collection;
        }
    }
}
