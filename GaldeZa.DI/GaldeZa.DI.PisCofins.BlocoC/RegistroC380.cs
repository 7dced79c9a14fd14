/*
 * Builds the C380 record for one establishment. It narrows the store's movements to that
 * establishment, to model "02" and to those with social contribution. It then writes a single line
 * with their date range, serial range and totals, and hands the same filtered list to each child
 * record. Callers reach the override through the establishment overload, which stores the
 * establishment first.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    public class RegistroC380 : Registro, IRegistroEstabelecimento
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// Child writers, run in list order after this record's line, so their lines follow it in
        /// the output.
        /// </summary>
        private readonly List<IRegistroMovimentoFilho> _registroMovimentos;
        /// <summary>
        /// Assigned only by the establishment overload; the override filters by it, so the overload
        /// has to run first.
        /// </summary>
        private Estabelecimento _estabelecimento;

        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, false, true, "02");
        private readonly NumericoData _dataEmissaoInicial = new NumericoData("DT_DOC_INI", true);
        private readonly NumericoData _dataEmissaoFinal = new NumericoData("DT_DOC_FIN", true);
        private readonly Numerico _numDocInicial = new Numerico("DT_DOC_INI", 6, false, false, 0);
        private readonly Numerico _numDocFinal = new Numerico("DT_DOC_FIN", 6, false, false, 0);
        private readonly Numerico _valorTotalDocumentos = new Numerico("VL_TOT_ITEM", 19, true, false, 2);
        private readonly Numerico _valorTotalCancelamentos = new Numerico("VL_TOT_ITEM", 19, true, false, 2);

        public RegistroC380(IContribStore storeContrib, List<IRegistroMovimentoFilho> registroMovimentos) : base("C380")
        {
            _storeContrib = storeContrib;
            _registroMovimentos = registroMovimentos;
            // Children are registered with the base class and also kept here for the loop at the
            // end of Append.
            AddRecords(_registroMovimentos.ToList<IRegistro>());
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoModelo);
            AddField(_dataEmissaoInicial);
            AddField(_dataEmissaoFinal);
            AddField(_numDocInicial);
            AddField(_numDocFinal);
            AddField(_valorTotalDocumentos);
            AddField(_valorTotalCancelamentos);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // All three filters are applied once here, and the resulting list is reused for every
            // field and every child below.
            var movimentos = _storeContrib.Movimentos
                .SomenteEstabelecimento(_estabelecimento)
                .SomenteModelos(new[] { "02" })
                .SomenteContribuicaoSocial()
                .ToList();

            // With no matching movement, nothing is written: neither this line nor any child line.
            if (movimentos.IsEmpty())
                return;

            // Ranges come from the extremes of the filtered list; serials 10, 12 and 15 give 10 as
            // initial and 15 as final, and dates work the same way.
            _dataEmissaoInicial.Value = movimentos.Min(c => c.DocLanc);
            _dataEmissaoFinal.Value = movimentos.Max(c => c.DocLanc);

            _numDocInicial.Value = movimentos.Min(c => c.Serial);
            _numDocFinal.Value = movimentos.Max(c => c.Serial);

            // The first total adds every filtered movement; the second adds only those whose
            // Situacao is "02", so it never exceeds the first when values are non-negative.
            _valorTotalDocumentos.Value = movimentos.Sum(c => c.ValorContabil);
            _valorTotalCancelamentos.Value = movimentos.Where(c => c.Situacao == "02").Sum(c => c.ValorContabil);

            AppendLine(stringBuilder);

            foreach (var registroMovimento in _registroMovimentos)
            {
                // Each child gets the already filtered list instead of querying the store again.
                registroMovimento.Append(stringBuilder, movimentos);
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append(stringBuilder);
        }
    }
}
