/*
 * Emits one B440 line per operation indicator and participant code, totalling withheld ISS over
 * non-cancelled Bloco B movements whose item is a service item. Unlike B420 it keeps both
 * directions, so one participant can get separate lines when the indicator differs. Each group's
 * values are written into the shared field objects just before its AppendLine call.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SpedFiscal.BlocoB
{
    public class RegistroB440 : Registro, IRegistroMovimentoPai
    {
        private readonly IFiscalStore _fiscalStore;

        private readonly Numerico _indicadorOperacao = new Numerico("IND_OPER", 1, isMandatory: true, isFixed: false, scale: 0);
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60, isFixed: true);
        private readonly Numerico _valordocumento = new Numerico("VL_CONT_RT", 18, isMandatory: false, scale: 2);
        private readonly Numerico _valorBaseIssRetido = new Numerico("VL_BC_ISS_RT", 18, isMandatory: false);
        private readonly Numerico _valorIssRetido = new Numerico("VL_ISS_RT", 18, isMandatory: false);


        public RegistroB440(IFiscalStore fiscalStore) : base("B440")
        {
            _fiscalStore = fiscalStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_indicadorOperacao);
            AddField(_codigoParticipante);
            AddField(_valordocumento);
            AddField(_valorBaseIssRetido);
            AddField(_valorIssRetido);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // There is no direction filter; IndicadorOperacao in the grouping key is what
            // separates incoming from outgoing movements.
            var movimentosB020 = _fiscalStore.Movimentos.SomenteModelos(BlocoB.ModelosBlocoB020).SomenteNaoCancelados();
            AppendTotalizarPrestacoes(stringBuilder, movimentosB020);
        }

        private void AppendTotalizarPrestacoes(IStringBuilder stringBuilder, IEnumerable<Movimento> documentoservico)
        {
            // The join serves only as a filter: movements without a matching service item are
            // dropped, and a movement matching several is summed several times. Every joined
            // movement needs a non-null Participante, because its code is read for the key.
            foreach (var grupo in documentoservico.Join(_fiscalStore.ItensServico, m => m.Item, it => it.Codigo, (m, it) => m)
                                                  .GroupBy(c => new { c.IndicadorOperacao, c.Participante.Codigo }))
            {
                _indicadorOperacao.Value = grupo.Key.IndicadorOperacao;
                _codigoParticipante.Value = grupo.Key.Codigo;
                // Sums are per group; for example, two movements of 300 and 200 give a VL_CONT_RT
                // of 500.
                _valordocumento.Value = grupo.Sum(c => c.ValorContabil);
                _valorBaseIssRetido.Value = grupo.Sum(c => c.BaseIssRetido);
                _valorIssRetido.Value = grupo.Sum(c => c.ValorIssRetido);

                AppendLine(stringBuilder);
            }
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
