/*
 * Writes DIME record 46 lines for special-authorization credits taken from the store. Append
 * handles three credit kinds in a fixed order: DCIP as origin 14, transfer credits as origin 01
 * and substituição tributária as origin 16. Each kind is grouped by declaration number, and each
 * group yields one line with the next sequence number and the group's summed value. A running
 * total is passed by ref through the three writers and ends in a closing line with sequence 990,
 * identification 0 and origin 00.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Alpha = GaldeZa.DI.Sped.Campos.Alpha;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro46 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;
        /// <summary>
        /// Sequence counter shared by the three writers. It is set to zero only in the constructor,
        /// so a second Append on the same instance continues numbering from where the first
        /// stopped.
        /// </summary>
        private int _seq;
        
        #region Campos
        private readonly Alpha _quadro = new Alpha("quadro", 2, false);
        private readonly NumericoCodigoIdentificacao _sequencial = new NumericoCodigoIdentificacao("Sequencial", 3, true);
        private readonly NumericoCodigoIdentificacao _identificacao = new NumericoCodigoIdentificacao("Identificacao", 15, true);
        private readonly NumericoGiaSp _valorTotal = new NumericoGiaSp("ValorTotal", 17, false, true, 2);
        private readonly Alpha _origem = new Alpha("origem", 2, false);
        #endregion Campos

        private string[] _codigosOrigemOutrosContribuintes = new[] { "SC020056" };
        
        public Registro46(IDimeStore dimeStore)
            : base("46")
        {
            _dimeStore = dimeStore;
            AddFields();
            _seq = 0;
        }
        
        private void AddFields()
        {
            AddField<Alpha>(_quadro);
            AddField<NumericoCodigoIdentificacao>(_sequencial);
            AddField<NumericoCodigoIdentificacao>(_identificacao);
            AddField<NumericoGiaSp>(_valorTotal);
            AddField<Alpha>(_origem);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // The call order fixes numbering: with two DCIP groups and one transfer group, they
            // get sequences 1, 2 and 3.
            decimal totalRegistro46 = 0;
            EscreverAjustesOrigem14(stringBuilder, ref totalRegistro46);
            EscreverAjustesOrigem1(stringBuilder, ref totalRegistro46);
            EscreverAjustesOrigem16(stringBuilder, ref totalRegistro46);
            
            EscreverTotalizador(stringBuilder, ref totalRegistro46);
        }

        private void EscreverAjustesOrigem14(IStringBuilder stringBuilder, ref decimal totalRegistro46)
        {
            List<CreditosAutorizacaoEspeciais> creditos = _dimeStore.ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial.CreditoDCIP);

            var origemRegistro46 = "14";
            // Credits sharing a NumDeclaracao collapse into one line: values 100 and 50 under the
            // same number give a single line of 150, and the total grows by 150.
            var creditosPorNumeroDesclaracao = creditos.GroupBy(c => c.NumDeclaracao).ToList();

            foreach (var credito in creditosPorNumeroDesclaracao)
            {
                // Incremented before use, so the first line of the record is sequence 1.
                _seq++;
                _quadro.Value = "46";
                _sequencial.Value = _seq;
                _identificacao.Value = credito.Key;
                _valorTotal.Value = credito.Sum(c=> c.Valor);
                _origem.Value = origemRegistro46;
                totalRegistro46 += credito.Sum(c => c.Valor);
                AppendLine(stringBuilder);
            }
        }

        private void EscreverAjustesOrigem1(IStringBuilder stringBuilder, ref decimal totalRegistro46)
        {
            List<CreditosAutorizacaoEspeciais> creditos = _dimeStore.ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial.CreditoTransferencia);

            var origemRegistro46 = "01";
            var creditosPorNumeroDesclaracao = creditos.GroupBy(c => c.NumDeclaracao).ToList();

            foreach (var credito in creditosPorNumeroDesclaracao)
            {
                _seq++;
                _quadro.Value = "46";
                _sequencial.Value = _seq;
                _identificacao.Value = credito.Key;
                _valorTotal.Value = credito.Sum(c=> c.Valor);
                _origem.Value = origemRegistro46;
                totalRegistro46 += credito.Sum(c => c.Valor);
                AppendLine(stringBuilder);
            }
        }

        private void EscreverAjustesOrigem16(IStringBuilder stringBuilder, ref decimal totalRegistro46)
        {
            var creditos = _dimeStore.ObterCreditosAutorizacaoEspeciais(TipoCreditoAutorizacaoEspecial.SubstituicaoTributaria);

            var origemRegistro46 = "16";
            var creditosPorNumeroDesclaracao = creditos.GroupBy(c => c.NumDeclaracao).ToList();

            foreach (var credito in creditosPorNumeroDesclaracao)
            {
                _seq++;
                _quadro.Value = "46";
                _sequencial.Value = _seq;
                _identificacao.Value = credito.Key;
                _valorTotal.Value = credito.Sum(c=> c.Valor);
                _origem.Value = origemRegistro46;
                totalRegistro46 += credito.Sum(c => c.Valor);
                AppendLine(stringBuilder);
            }
        }
        
        /// <summary>
        /// Writes the closing line only when the accumulated total is nonzero; if every group sums
        /// to zero, the detail lines are still written but no 990 line follows. A negative total is
        /// still written.
        /// </summary>
        private void EscreverTotalizador(IStringBuilder stringBuilder, ref decimal totalRegistro46)
        {
            var identificacaomZerada = 0;
            if(totalRegistro46 == 0m)
                return;
            _quadro.Value = "46";
            // 990 is given as text here, while detail lines assign the integer counter.
            _sequencial.Value = "990";
            _identificacao.Value = identificacaomZerada;
            _valorTotal.Value = totalRegistro46;
            _origem.Value = "00";
            AppendLine(stringBuilder);
        }
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new System.NotImplementedException();
        }
    }
}
