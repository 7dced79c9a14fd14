/*
 * Writes a single C380 summary line for the current establishment, then hands the same movement
 * list to each child record. Movements are taken from the whole store, narrowed to the parent's
 * first establishment, model "02" and SomenteContribuicaoSocial, and then materialised once. Date
 * and serial ranges and the value totals are all computed from that list.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC380 : Registro
    {
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// Fixed to "02" at construction and never reassigned, matching the model filter applied in
        /// Append.
        /// </summary>
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2, value: "02");
        private readonly NumericoData _dataEmissaoInicial = new NumericoData("DT_DOC_INI");
        private readonly NumericoData _dataEmissaoFinal = new NumericoData("DT_DOC_FIN");
        private readonly Numerico _numDocInicial = new Numerico("DT_DOC_INI", 6, scale: 0);
        private readonly Numerico _numDocFinal = new Numerico("DT_DOC_FIN", 6, scale: 0);
        private readonly Numerico _valorTotalDocumentos = new Numerico("VL_TOT_ITEM", 19, true, scale: 2);
        private readonly Numerico _valorTotalCancelamentos = new Numerico("VL_TOT_ITEM", 19, true, scale: 2);

        public RegistroC380(IContribStore storeContrib) : base("C380")
        {
            _storeContrib = storeContrib;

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
            // Only the establishment is taken from the parent key. The movements themselves come
            // from the store, not from the key.
            var estabelecimentoAtual = chaveRegistroSuperior.PrimeiroEstabelecimento();

            var movimentosDoPeriodo = _storeContrib.Movimentos
                .SomenteEstabelecimento(estabelecimentoAtual)
                .SomenteModelos("02")
                .SomenteContribuicaoSocial()
                .ToList();

            // With no movements, neither this line nor any child line is written. This also keeps
            // Min and Max away from an empty sequence.
            if (!movimentosDoPeriodo.Any())
            {
                return;
            }

            _dataEmissaoInicial.Value = movimentosDoPeriodo.Min(c => c.DocLanc);
            _dataEmissaoFinal.Value = movimentosDoPeriodo.Max(c => c.DocLanc);
            // For serials 10, 11 and 15, the initial number is 10 and the final number is 15, even
            // though serials 12 to 14 are absent.
            _numDocInicial.Value = movimentosDoPeriodo.Min(c => c.Serial);
            _numDocFinal.Value = movimentosDoPeriodo.Max(c => c.Serial);
            // This total covers every movement, including the cancelled ones that are summed again
            // on the next line.
            _valorTotalDocumentos.Value = movimentosDoPeriodo.Sum(c => c.ValorContabil);
            _valorTotalCancelamentos.Value = movimentosDoPeriodo.Where(c => c.Situacao == "02").Sum(c => c.ValorContabil);

            AppendLine(stringBuilder);

            // Children receive the materialised list as their parent key. RegistroC381 reads it
            // back through ChaveSuperiorComoMovimentoContribs.
            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder, movimentosDoPeriodo);
            }
        }
    }
}
