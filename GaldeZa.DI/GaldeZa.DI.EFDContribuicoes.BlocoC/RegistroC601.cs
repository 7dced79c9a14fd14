/*
 * Writes one PIS detail line per CST and rate combination for the movements of its parent group.
 * Each line's totals are summed from that combination, and the grouped movement is also registered
 * with the contribution store as part of the calculation base.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Constantes;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC601 : Registro
    {


        private readonly IContribStore _storeContrib;

        private readonly NumericoCodigoIdentificacao _cstPis = new NumericoCodigoIdentificacao("CST_PIS", 2, true);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, scale: 2);
        private readonly Numerico _valorBasePis = new Numerico("VL_BC_PIS", 19, true, scale: 2);
        private readonly Numerico _aliqPis = new Numerico("ALIQ_PIS", 8, true, scale: 4);
        private readonly Numerico _valorPis = new Numerico("VL_PIS", 19, true, scale: 2);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60, false);


        public RegistroC601(IContribStore contribStore) : base(RegistrosDefinicoes.REGISTRO_C601)
        {
            _storeContrib = contribStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_cstPis);
            AddField(_valorItem);
            AddField(_valorBasePis);
            AddField(_aliqPis);
            AddField(_valorPis);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent passes its group's movements as the key; they are converted back to
            // movements here.
            var movimentosChaveSuperior = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs();

            // For example, two movements with the same CST and rate plus one with another CST give
            // two lines.
            var grupos = movimentosChaveSuperior.GroupBy(c => new { c.CstPis, AliqPis = c.AliqPIS });


            foreach (var lancamento in grupos)
            {
                _cstPis.Value = lancamento.Key.CstPis;
                _valorItem.Value = lancamento.Sum(c => c.ValorContabil);
                _valorBasePis.Value = lancamento.Sum(c => c.BasePIS);
                _aliqPis.Value = lancamento.Key.AliqPis;
                _valorPis.Value = lancamento.Sum(c => c.ValorPIS);
                // The account code is taken only from the first movement of the group.
                _codigoContaContabil.Value = lancamento.First().AccountCode;

                // The group is merged into a single movement and recorded in the calculation base
                // under C601 before its line is written.
                var movimento = _storeContrib.ObterMovimentoDeAgrupamento(lancamento);

                _storeContrib.ConsiderarBaseApuracao(movimento, ConstsPisCofins.RegistroC601);
                AppendLine(stringBuilder);
            }
        }
    }

}
