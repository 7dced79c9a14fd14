/*
 * Loads, for one entity and one period, the Ressarcimento data from two header-to-line joins and
 * maps each result row into a model list. The constructor runs two pipelines in sequence. First,
 * BuscarRessarcimentos joins the header table to its saídas lines and hands the DataTable to
 * PreencherRessarcimentos. Then BuscarRessarcimentosEntrada joins the same header table to its
 * entradas lines and hands the result to PreencherRessarcimentosEntrada. Both Preencher methods
 * append to the public list properties, so those lists must exist before the queries run.
 */
using Obberel.DI;
using System;
using System.Collections.Generic;
using System.Data;
using GaldeZa.DI;
using GaldeZa.DI.RessarcimentoSt;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.Sped.Repositories
{
    /// <summary>
    /// All work happens during construction; afterwards the two list properties carry the results
    /// and nothing requeries.
    /// </summary>
    public class RessarcimentoRepository
    {
        /// <summary>
        /// Filled from the header-to-saídas join, one element per returned row, in the order the
        /// DataTable yields them. The public setter lets a caller replace the list after
        /// construction.
        /// </summary>
        public List<Ressarcimento> Ressarcimentos { get; set; }
        /// <summary>
        /// Filled from the header-to-entradas join. Unlike the saídas query, that join also bounds
        /// each line's DataMov by the period.
        /// </summary>
        public List<RessarcimentoEntradas> RessarcimentosEntrada { get; set; }

        /// <summary>
        /// The same three arguments feed the header filters of both queries, so both lists describe
        /// the same entity, period and header status.
        /// </summary>
        public RessarcimentoRepository(int entidadeId, DateTime datainicial, DateTime datafinal)
        {
            // Must be created before BuscarRessarcimentos runs, because PreencherRessarcimentos
            // appends with AddRange instead of assigning; a null list would throw
            // NullReferenceException as soon as the first query is mapped.
            Ressarcimentos = new List<Ressarcimento>();
            BuscarRessarcimentos(entidadeId, datainicial, datafinal);


            // Same requirement for the entradas list. The second query starts only after the
            // saídas rows are fully mapped, so an exception there leaves the constructor before
            // this query runs.
            RessarcimentosEntrada = new List<RessarcimentoEntradas>();
            BuscarRessarcimentosEntrada(entidadeId, datainicial, datafinal);
        }

        /// <summary>
        /// Builds one query: the header table aliased T0, joined to the saídas line table aliased
        /// T1. It selects only T1 columns and filters only on T0 columns. A header with several
        /// saídas lines therefore yields several rows, one per line.
        /// </summary>
        private void BuscarRessarcimentos(int entidadeId, DateTime datainicial, DateTime datafinal)
        {
            // The header adapter defines T0 and also executes the finished query at GetData, so
            // the joined query runs through it.
            var tableAdapter = DBTaxOne.CreateObject<RessarcimentoIcmsSt>();
            var tableQuery = new TableQuery(tableAdapter, true, "T0");

            // tableQueryEntradas here wraps the saídas adapter as T1 and serves only as the join
            // target.
            var tableAdapterSaidas = DBTaxOne.CreateObject<RessarcimentoIcmsStSaidas>();
            var tableQueryEntradas = new TableQuery(tableAdapterSaidas, true, "T1");

            // Join condition: a QueryParam on T0.ID whose Value1Column points at
            // T1.RessarcimentoStId, so the comparison is column to column instead of against a
            // literal value.
            QueryParam param = new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.ID]);
            param.Value1Column = new QueryParam(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.RessarcimentoStId]);
            tableQuery.Joins.Add(new Join(tableQueryEntradas, new WhereCollection(param)));

            // PreencherRessarcimentos reads this select list back by column name. If a column is
            // removed here while the mapper still reads it, DataRow.Field throws
            // ArgumentException. A column added here has no effect until the mapper reads it.
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.DocEntry]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ObjType]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.SequencialItem]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.DataMov]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.Serie]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.Serial]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ChaveAcesso]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.Item]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.Quantidade]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorUnitario]);

            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.CstICMS]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.CFOP]);

            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.UnidadeED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ModeloED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.SerialED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.SerieED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.DataMovED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ParticipanteED]);

            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.BPNameED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.PaisED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.CNPJED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.CPFED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.IEED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.MunicipioED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.SUFRAMAED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.EnderecoED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.NumeroED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ComplementoED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.BairroED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.UFED]);

            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.BPCodeED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.CodIBGEED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.CepED]);

            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.QuantidadeED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorUnitarioED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.BaseIcmsStUnitarioED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ChaveAcessoED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.SequencialItemED]);

            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.BaseIcmsUnitarioED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.AliqIcmsED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.BaseUnitariaLimiteED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsUnitarioED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.QuantidadeAtribuida]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorUnitarioRessarcimento]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorRessarcir]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorRessarcirICMS]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.BaseIcmsStED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.AliqIcmsStED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsStED]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.BaseIcmsStRetido]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.AliqIcmsStRetido]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsStRetido]);

            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsUnitarioMedio]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorBaseIcmsStUnitarioMedio]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsStUnitarioMedio]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorFcpIcmsST]);

            // The Customizado columns are selected next to the computed values, and the mapper
            // copies them into their own properties, so the model receives both sets of figures.
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorRessarciamentoIcmsCustomizado]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorRessarciamentoIcmsStCustomizado]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsUnitarioEDCustomizado]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.ValorUnitarioRessarcimentoCustomizado]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.QuantidadeAtribuidaCustomizado]);


            // Header filters on entity, period start, period end and status. They test the
            // header's stored DataInicial and DataFinal columns, not line dates, so the period
            // arguments pick headers by their recorded period.
            tableQuery.Where.Add(new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.EntidadeId], entidadeId));
            tableQuery.Where.Add(new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.DataInicial], datainicial));
            tableQuery.Where.Add(new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.DataFinal], datafinal));
            // Only headers whose status matches Consts.RessarcimentoStStatusFechado contribute
            // rows. The entradas query repeats this filter, so headers in any other status appear
            // in neither list.
            tableQuery.Where.Add(new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.RessarcimentoStStatusId], Consts.RessarcimentoStStatusFechado));

            // Runs the assembled query once and returns the whole result as a DataTable, which is
            // held in memory before any mapping starts.
            var dataTable = tableAdapter.GetData(tableQuery);

            PreencherRessarcimentos(dataTable);
        }

        /// <summary>
        /// Same shape as BuscarRessarcimentos, but T1 is the entradas line table. Its smaller
        /// select list matches what PreencherRessarcimentosEntrada reads.
        /// </summary>
        private void BuscarRessarcimentosEntrada(int entidadeId, DateTime datainicial, DateTime datafinal)
        {
            var tableAdapter = DBTaxOne.CreateObject<RessarcimentoIcmsSt>();
            var tableQuery = new TableQuery(tableAdapter, true, "T0");

            // Here tableAdapterSaidas holds a RessarcimentoIcmsStEntradas adapter, and that
            // adapter supplies T1 for this query.
            var tableAdapterSaidas = DBTaxOne.CreateObject<RessarcimentoIcmsStEntradas>();
            var tableQueryEntradas = new TableQuery(tableAdapterSaidas, true, "T1");

            // The T1 side of the join is looked up in the entradas adapter's columns using the
            // field-name constant RessarcimentoIcmsStSaidas.FieldsName.RessarcimentoStId. The join
            // therefore depends on that name resolving to the header reference column in the
            // entradas table as well.
            QueryParam param = new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.ID]);
            param.Value1Column = new QueryParam(tableAdapterSaidas.Collumns[RessarcimentoIcmsStSaidas.FieldsName.RessarcimentoStId]);
            tableQuery.Joins.Add(new Join(tableQueryEntradas, new WhereCollection(param)));

            // The column order differs from the saídas select. Since the mapper reads by name,
            // only a column's presence matters, not its position.
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.ObjType]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.DocEntry]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.SequencialItem]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.CodigoRestituicao]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.Quantidade]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.Unidade]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.ValorUnitario]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.ValorIcmsUnitario]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.BaseIcmsStUnitario]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.ValorUnitarioRessarcimento]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.ValorFcpIcmsST]);
            tableQuery.Fields.Add(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.ValorIPIDestacado]);


            // Header filters identical to the saídas query, so both lists are drawn from the same
            // set of headers.
            tableQuery.Where.Add(new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.EntidadeId], entidadeId));
            tableQuery.Where.Add(new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.DataInicial], datainicial));
            tableQuery.Where.Add(new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.DataFinal], datafinal));
            // Line-level filter absent from the saídas query. Two conditions on T1.DataMov take
            // the period bounds: BetweenWithoutParam with datainicial, then BetweenWithoutParamX
            // with datafinal. This limits entradas lines by their own movement date as well as by
            // their header.
            tableQuery.Where.Add(new QueryParam(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.DataMov], eCondition.BetweenWithoutParam, datainicial));
            tableQuery.Where.Add(new QueryParam(tableAdapterSaidas.Collumns[RessarcimentoIcmsStEntradas.FieldsName.DataMov], eCondition.BetweenWithoutParamX, datafinal));
            // The status filter on T0 is the same as in the saídas query.
            tableQuery.Where.Add(new QueryParam(tableAdapter.Collumns[RessarcimentoIcmsSt.FieldsName.RessarcimentoStStatusId], Consts.RessarcimentoStStatusFechado));

            var dataTable = tableAdapter.GetData(tableQuery);

            PreencherRessarcimentosEntrada(dataTable);
        }
        /// <summary>
        /// Turns each entradas row into a RessarcimentoEntradas. Field&lt;int&gt; throws
        /// InvalidCastException when the value is DBNull or not stored as Int32, so ObjType,
        /// DocEntry and SequencialItem must hold int values. Field&lt;string&gt; returns null for
        /// DBNull, so the text columns may be empty.
        /// </summary>
        private void PreencherRessarcimentosEntrada(DataTable lista)
        {
            // Rows collect in a local list and reach RessarcimentosEntrada only through the
            // AddRange after the loop. If any row throws, none of this table's rows are appended.
            List<RessarcimentoEntradas> listaRessarcimento = new List<RessarcimentoEntradas>();
            // An empty result table leaves RessarcimentosEntrada empty, not null.
            foreach (DataRow item in lista.Rows)
            {
                            RessarcimentoEntradas novo = new RessarcimentoEntradas();
                            novo.ObjectType = item.Field<int>(RessarcimentoIcmsStEntradas.FieldsName.ObjType);
                            novo.DocEntry = item.Field<int>(RessarcimentoIcmsStEntradas.FieldsName.DocEntry);
                            novo.SequencialItem = item.Field<int>(RessarcimentoIcmsStEntradas.FieldsName.SequencialItem);
                            novo.CodRestituicao = item.Field<string>(RessarcimentoIcmsStEntradas.FieldsName.CodigoRestituicao);
                            novo.QuantidadeItem = item.FieldDecimal(RessarcimentoIcmsStEntradas.FieldsName.Quantidade);
                            novo.Unidade = item.Field<string>(RessarcimentoIcmsStEntradas.FieldsName.Unidade);
                             novo.Unitario = item.FieldDecimal(RessarcimentoIcmsStEntradas.FieldsName.ValorUnitario);
                            // The ValorIcmsUnitario column feeds the property
                            // ValorUnitarioICMSPropria.
                            novo.ValorUnitarioICMSPropria = item.FieldDecimal(RessarcimentoIcmsStEntradas.FieldsName.ValorIcmsUnitario);
                            novo.ValorUnitarioBaseIcmsSt = item.FieldDecimal(RessarcimentoIcmsStEntradas.FieldsName.BaseIcmsStUnitario);
                            // The ValorUnitarioRessarcimento column feeds the property
                            // ValorUnitarioValorIcmsSt, which has a different name.
                            novo.ValorUnitarioValorIcmsSt = item.FieldDecimal(RessarcimentoIcmsStEntradas.FieldsName.ValorUnitarioRessarcimento);
                            novo.ValorIPIDestacado = item.FieldDecimal(RessarcimentoIcmsStEntradas.FieldsName.ValorIPIDestacado);
                            novo.ValorFcpIcmsST = item.FieldDecimal(RessarcimentoIcmsStEntradas.FieldsName.ValorFcpIcmsST);


                            listaRessarcimento.Add(novo);
            }

            // A single append after the loop. Because AddRange appends, a second call would add
            // the rows again; the constructor calls this method once.
            RessarcimentosEntrada.AddRange(listaRessarcimento);
        }

        /// <summary>
        /// Maps each saídas row into a Ressarcimento. Every value is read by column name, so each
        /// name read here must be in the select list built in BuscarRessarcimentos.
        /// </summary>
        private void PreencherRessarcimentos(DataTable lista)
        {
            // Same local-list pattern: rows reach Ressarcimentos only after the whole table maps
            // without an exception.
            List<Ressarcimento> ressarcimento = new List<Ressarcimento>();
            foreach (DataRow item in lista.Rows)
            {

                var restituio = new Ressarcimento();
                // DocEntry, ObjType and SequencialItem are read with Field<int>, so a DBNull or a
                // non-Int32 value in any of them throws and aborts the whole mapping.
                restituio.DocEntry = item.Field<int>(RessarcimentoIcmsStSaidas.FieldsName.DocEntry);
                restituio.ObjectType = item.Field<int>(RessarcimentoIcmsStSaidas.FieldsName.ObjType);
                restituio.SequencialItem = item.Field<int>(RessarcimentoIcmsStSaidas.FieldsName.SequencialItem);
                // DataMov and DataMovED are read as non-nullable DateTime, and Serial, SerialED
                // and SequencialItemED as int, so the same throw-on-DBNull rule applies to each of
                // them.
                restituio.DataMov = item.Field<DateTime>(RessarcimentoIcmsStSaidas.FieldsName.DataMov);
                restituio.Serie = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.Serie);
                restituio.Serial = item.Field<int>(RessarcimentoIcmsStSaidas.FieldsName.Serial);
                restituio.ChaveAcesso = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.ChaveAcesso);
                restituio.ItemCode = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.Item);
                // The model's single Unidade property comes from the UnidadeED column; the select
                // list has no other unit column for the saídas line.
                restituio.Unidade = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.UnidadeED);
                restituio.Quantidade = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.Quantidade);
                restituio.ValorUnitario = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorUnitario);
                // CstICMS and CFOP are read as strings, so a DBNull in either becomes null rather
                // than an exception.
                restituio.CstIcms = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.CstICMS);
                restituio.CFOP = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.CFOP);
                restituio.ModeloED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.ModeloED);
                restituio.SerialED = item.Field<int>(RessarcimentoIcmsStSaidas.FieldsName.SerialED);
                restituio.SerieED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.SerieED);
                restituio.DataMovED = item.Field<DateTime>(RessarcimentoIcmsStSaidas.FieldsName.DataMovED);
                restituio.ParticipanteED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.ParticipanteED);
                restituio.BPNameED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.BPNameED);
                restituio.PaisED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.PaisED);
                restituio.CNPJED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.CNPJED);
                restituio.CPFED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.CPFED);
                restituio.IEED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.IEED);
                restituio.MunicipioED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.MunicipioED);
                restituio.SUFRAMAED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.SUFRAMAED);
                restituio.EnderecoED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.EnderecoED);
                restituio.NumeroED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.NumeroED);
                restituio.ComplementoED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.ComplementoED);
                restituio.BairroED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.BairroED);
                restituio.UFED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.UFED);
                restituio.BPCodeED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.BPCodeED);
                restituio.CodIBGEED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.CodIBGEED);
                restituio.CepED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.CepED);
                // The ED columns for quantity, values, bases and rates are copied one to one into
                // the properties of the same name, with no arithmetic here.
                restituio.QuantidadeED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.QuantidadeED);
                restituio.ValorUnitarioED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorUnitarioED);
                restituio.BaseIcmsStUnitarioED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.BaseIcmsStUnitarioED);
                restituio.ChaveAcessoED = item.Field<string>(RessarcimentoIcmsStSaidas.FieldsName.ChaveAcessoED);
                restituio.SequencialItemED = item.Field<int>(RessarcimentoIcmsStSaidas.FieldsName.SequencialItemED);
                restituio.BaseIcmsUnitarioED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.BaseIcmsUnitarioED);
                restituio.AliqIcmsED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.AliqIcmsED);
                restituio.BaseUnitariaLimiteED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.BaseUnitariaLimiteED);
                restituio.ValorIcmsUnitarioED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsUnitarioED);
                restituio.ValorUnitarioRessarcimento = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorUnitarioRessarcimento);
                // The ValorRessarcir column feeds both ValorRessarcimentoICMST here and
                // ValorRessarcir below, so those two properties always hold the same value. The
                // ValorRessarcirICMS column feeds ValorRessarcimentoICMS.
                restituio.ValorRessarcimentoICMST = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorRessarcir);
                restituio.ValorRessarcimentoICMS = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorRessarcirICMS);
                restituio.BaseIcmsStED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.BaseIcmsStED);
                restituio.AliqIcmsStED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.AliqIcmsStED);
                restituio.ValorIcmsStED = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsStED);
                restituio.BaseIcmsStRetido = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.BaseIcmsStRetido);
                restituio.AliqIcmsStRetido = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.AliqIcmsStRetido);
                restituio.ValorIcmsStRetido = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsStRetido);
                restituio.ValorIcmsUnitarioMedio = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsUnitarioMedio);
                restituio.ValorBaseIcmsStUnitarioMedio = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorBaseIcmsStUnitarioMedio);
                restituio.ValorIcmsStUnitarioMedio = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsStUnitarioMedio);
                restituio.ValorFcpIcmsST = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorFcpIcmsST);
                // QuantidadeAtribuida is the computed quantity column. Its Customizado counterpart
                // is selected in the query but not read in this mapping.
                restituio.QuantidadeAtribuida = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.QuantidadeAtribuida);
                restituio.ValorRessarcir = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorRessarcir);


                // The Customizado values are copied beside the computed ones without being
                // combined; this method makes no choice between the two.
                restituio.ValorRessarciamentoIcmsCustomizado = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorRessarciamentoIcmsCustomizado);
                restituio.ValorRessarciamentoIcmsStCustomizado = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorRessarciamentoIcmsStCustomizado);
                restituio.ValorIcmsUnitarioEDCustomizado = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorIcmsUnitarioEDCustomizado);
                restituio.ValorUnitarioRessarcimentoCustomizado = item.FieldDecimal(RessarcimentoIcmsStSaidas.FieldsName.ValorUnitarioRessarcimentoCustomizado);
                

                ressarcimento.Add(restituio);
            }

            // Ressarcimentos was created empty in the constructor and receives only this append,
            // so after construction it holds exactly this table's rows.
            Ressarcimentos.AddRange(ressarcimento);
        }
    }
}
