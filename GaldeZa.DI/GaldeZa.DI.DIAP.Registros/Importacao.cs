/*
 * Writes the import (DI) lines of the DIAP file. For each movement kept by SomenteImportacao, it
 * builds a SQL query for that DocEntry, limited to the store's period. It runs the query through
 * Connection.Instance and writes one line per returned row. The five query columns map by position
 * onto the DI number, date, currency code, original value and converted value fields.
 */
using System;
using Obberel.DI;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;
using System.Collections.Generic;
using System.Linq;

namespace GaldeZa.DI.DIAP.Registros
{
    public class Importacao : RegistroDiap, IRegistroMovimentoDiap
    {
        private readonly IStoreDiap _storeDiap;
        private readonly AlphaGiaSp _numeroDi = new AlphaGiaSp("Número da D.I. com máscara", 12, false);
        private readonly NumericoDataGiaSp _data = new NumericoDataGiaSp("Data da D.I.");
        private readonly NumericoGiaSp _moeda = new NumericoGiaSp("Código da Moeda", 3, true, true, 0);
        private readonly NumericoGiaSp _valorMoedaOrigem = new NumericoGiaSp("Valor da moeda de origem", 15, true, true);
        private readonly NumericoGiaSp _valorConvertido = new NumericoGiaSp("Valor da conversão da moeda", 15, true, true);

        private List<Movimento> _movimentos;

        public Importacao(IStoreDiap storeDiap) : base("DIAPDI")
        {
            _storeDiap = storeDiap;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroDi);
            AddField(_data);
            AddField(_moeda);
            AddField(_valorMoedaOrigem);
            AddField(_valorConvertido);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // _movimentos is set only by the two-argument Append, so that overload has to run
            // before this loop. ToList materialises the filtered movements before any query runs.
            foreach (var movimento in _movimentos.SomenteImportacao().ToList())
            {
                var query = GetQuery(movimento);
                var table = Connection.Instance.SqlServerQuery(query);

                // A null table or zero rows skips the movement without writing anything, so a
                // movement with no matching importer record leaves no line.
                if (table == null || table.Rows.Count <= 0)
                    continue;

                for (var rowSub = 0; rowSub < table.Rows.Count; rowSub++)
                {
                    this._numeroDi.Value = table.Rows[rowSub][0].ToString();
                    this._data.Value = table.Rows[rowSub][1].To<DateTime>();

                    var moeda = table.Rows[rowSub][2].ToString();

                    // Only the exact string "USD" maps to 1. Any other currency maps to 2,
                    // including an empty value or a different casing such as "usd".
                    this._moeda.Value = moeda == "USD" ? 1 : 2;
                    this._valorMoedaOrigem.Value = table.Rows[rowSub][3].To<decimal>();
                    this._valorConvertido.Value = table.Rows[rowSub][4].To<decimal>();

                    AppendLine(stringBuilder);
                }
            }
        }

        private string GetQuery(Movimento movimento)
        {
            // In a hosted environment the importer table is read from the same database as
            // MovFiscal. Otherwise it is read from the database named DBInvOne.
            var dbInvOne = Connection.Instance.ConnectionParameter.IsHostedEnvironment ? new DBGaldeZa().DataBaseName : "DBInvOne";

            // The placeholders are: {0} the MovFiscal database, {1} the importer database, {2} and
            // {3} the period bounds, and {4} the DocEntry. BETWEEN includes both bounds.
            const string bodyQuery =
            @"
                Select 
	                T1.DocNum, T1.DateRecord, T0.DocCur, T0.ValorContabil, T1.AfrmmValue
                From [{0}]..MovFiscal T0
	                Inner Join [{1}]..Importer T1 on T0.DocEntry = T1.DocEntry And T0.ObjType = T1.ObjType
                Where T0.DocDate BETWEEN Convert(DateTime,'{2}',110) And Convert(DateTime,'{3}',110)
	                And T1.DocEntry = {4} ";

            // Only the date parts of DataInicio and DataFinal are passed, so the time of day is
            // dropped from both bounds.
            return string.Format(bodyQuery, new DBGaldeZa().DataBaseName, dbInvOne, _storeDiap.DataInicio.Date.ToString("yyyy-MM-dd"),
                _storeDiap.DataFinal.Date.ToString("yyyy-MM-dd"), movimento.DocEntry);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
