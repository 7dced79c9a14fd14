/*
 * Writes F525 lines, each summing the cash-received revenue of one establishment under the
 * grouping named by the store's composition indicator. The establishment overload of Append stores
 * the establishment and then calls the overridden Append. That method filters
 * MovimentoReceitaCaixa to the establishment and groups the rows by customer, by Serial or by
 * ItemCode. For each group, SetMovimento overwrites the shared field objects and AppendLine writes
 * them. Any other indicator value writes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoF
{
    public class RegistroF525 : Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// Set by the establishment overload of Append and read by the overridden one, so that
        /// overload has to run first; the value stays until the next call.
        /// </summary>
        private Estabelecimento _estabelecimento;
        private readonly IContribStore _storeContrib;
        private readonly Numerico _vlrTotalReceitaRecebida = new Numerico("VL_REC", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _indicadorComposicaoReceita = new NumericoCodigoIdentificacao("IND_REC", 2, true);
        private readonly AlphaCodigoIndentificacao _cnpjCpf = new AlphaCodigoIndentificacao("CNPJ_CPF", false);
        private readonly Alpha _numeroDocumento = new Alpha("NUM_DOC", 60, false, false, null);
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60, false, false, null);
        private readonly Numerico _valorReceitaDetalhada = new Numerico("VL_REC_DET", 19, true, false, 2);
        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2, true);
        private readonly Alpha _informacaoComplementar = new Alpha("INFO_COMPL", 255, false, false, null);
        private readonly Alpha _codigoConta = new Alpha("COD_CTA", 60, false, false, null);

        public RegistroF525(IContribStore storeContrib) : base("F525")
        {
            // The store supplies both the movements and the composition indicator read on every
            // Append.
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_vlrTotalReceitaRecebida);
            AddField(_indicadorComposicaoReceita);
            AddField(_cnpjCpf);
            AddField(_numeroDocumento);
            AddField(_codigoItem);
            AddField(_valorReceitaDetalhada);
            AddField(_cstPis);
            AddField(_cstCofins);
            AddField(_informacaoComplementar);
            AddField(_codigoConta);
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            this.Append(stringBuilder);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Only rows whose EntidadeId equals the establishment's Codigo take part; the list is
            // built once, and the grouping method enumerates it.
            var movimentoAgrupado = _storeContrib.MovimentoReceitaCaixa.Where(c => c.EntidadeId == _estabelecimento.Codigo).ToList();

            switch (_storeContrib.IndicadorComposicaoReceita)
            {
                case IndicadorComposicaoReceitaEnum.Clientes:
                    AppendCliente(stringBuilder, movimentoAgrupado);
                    break;

                case IndicadorComposicaoReceitaEnum.DocumentoFiscal:
                    AppendDocumentoFiscal(stringBuilder, movimentoAgrupado);
                    break;

                case IndicadorComposicaoReceitaEnum.ItemVendido:
                    AppendItemVendido(stringBuilder, movimentoAgrupado);
                    break;

                // Any other indicator value leaves the output untouched.
                default:
                    return;
            }
        }

        private void AppendItemVendido(IStringBuilder stringBuilder, IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            // One line per distinct ItemCode; the anonymous-type key compares by value.
            var movimento = movimentoAgrupado.GroupBy(c => new { c.ItemCode });
            foreach (var grupoBy in movimento)
            {
                var movimentoAgrupados = grupoBy.ToList();
                SetMovimento(movimentoAgrupados);
                AppendLine(stringBuilder);
            }
        }

        private void AppendDocumentoFiscal(IStringBuilder stringBuilder, IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            // One line per distinct Serial, whose document number SetMovimento looks up.
            var movimento = movimentoAgrupado.GroupBy(c => new { c.Serial });
            foreach (var grupoBy in movimento)
            {
                var movimentoAgrupados = grupoBy.ToList();
                SetMovimento(movimentoAgrupados);
                AppendLine(stringBuilder);
            }
        }

        private void AppendCliente(IStringBuilder stringBuilder, IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            // All three values form the key, so a customer whose rows differ in CNPJ or Cpf
            // appears on more than one line.
            var movimento = movimentoAgrupado.GroupBy(c => new { c.CardCode, c.CNPJ, c.Cpf });
            foreach (var grupoBy in movimento)
            {
                var movimentoAgrupados = grupoBy.ToList();
                // SetMovimento must run before AppendLine, because the line is written from the
                // shared field objects it fills.
                SetMovimento(movimentoAgrupados);
                AppendLine(stringBuilder);
            }
        }

        private void SetMovimento(IEnumerable<MovimentoReceitaCaixa> movimentoAgrupado)
        {
            // Reuses the list the grouping methods pass instead of enumerating the group again.
            var movimentos = movimentoAgrupado as IList<MovimentoReceitaCaixa> ?? movimentoAgrupado.ToList();

            // Example: rows with SumAppliedLine 100.00 and 50.50 give 150.50, written as both
            // VL_REC and VL_REC_DET.
            var valorLinhaTotal = movimentos.Sum(v => v.SumAppliedLine);
            // GroupBy never yields an empty group, so First finds a row; the identifiers, CSTs and
            // account come from that first row only.
            var movimento = movimentos.First();

            _vlrTotalReceitaRecebida.Value = valorLinhaTotal;
            _indicadorComposicaoReceita.Value = _storeContrib.IndicadorComposicaoReceita;
            // An empty CNPJ falls back to Cpf; the next line then clears the value unless the
            // indicator is Clientes.
            _cnpjCpf.Value = movimento.CNPJ == string.Empty ? movimento.Cpf : movimento.CNPJ;
            _cnpjCpf.Value = _storeContrib.IndicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.Clientes ? _cnpjCpf.Value : null;
            if (_storeContrib.IndicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.DocumentoFiscal)
            {
                // The first movement with the same Serial supplies SerialPrefeitura as NUM_DOC;
                // when none matches, this method does not assign the field.
                var documentoFiscal = _storeContrib.Movimentos.Where(c => c.Serial == movimento.Serial).FirstOrDefault();
                if (documentoFiscal != null)
                {
                    _numeroDocumento.Value = documentoFiscal.SerialPrefeitura;
                }
            }
            // COD_ITEM is filled only for the item grouping and is null for the others.
            _codigoItem.Value = _storeContrib.IndicadorComposicaoReceita == IndicadorComposicaoReceitaEnum.ItemVendido ? movimento.ItemCode : null;
            _valorReceitaDetalhada.Value = valorLinhaTotal;
            _cstPis.Value = movimento.CstPis;
            _cstCofins.Value = movimento.CstCofins;
            _informacaoComplementar.Value = string.Empty;
            _codigoConta.Value = movimento.AcctCode;
        }
    }
}
