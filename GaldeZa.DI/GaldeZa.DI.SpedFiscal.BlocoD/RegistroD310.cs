/*
 * Summarises a list of movements into D310 lines, one per distinct CodigoIbgeMunicipio, with the
 * service value, ICMS base and ICMS summed over that municipality's movements. The four field
 * objects are registered once in the constructor. For each group they are overwritten and then
 * written by AppendLine, so afterwards they hold the last group's values.
 */
namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Campos;

    public class RegistroD310 : Registro, IRegistroMovimentoFilho
    {
        private readonly NumericoCodigoIdentificacao _codigoIbgeOrigem =
            new NumericoCodigoIdentificacao("COD_MUN_ORIG", 7, true);

        private readonly Numerico _valorTotalServico = new Numerico("VL_SERV", 18, false, false, 2);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18, false, false, 2);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS", 18, false, false, 2);

        public RegistroD310()
            : base("D310")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField<NumericoCodigoIdentificacao>(_codigoIbgeOrigem);
            AddField<Numerico>(_valorTotalServico);
            AddField<Numerico>(_valorBaseIcms);
            AddField<Numerico>(_valorIcms);
        }

        /// <summary>
        /// Writes nothing, so D310 lines come only from the overload that takes a movement list.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder,  params object[] chaveRegistroSuperior) {}

        public void Append(IStringBuilder stringBuilder,  List<Movimento> movimentos)
        {
            // Example: movements in municipalities 1111111, 1111111 and 2222222 form two groups,
            // so two lines are written and the first sums both 1111111 rows. An empty list writes
            // no line.
            var movimentosAgrupadosCodigoIbge = movimentos.GroupBy(c => new
            {
                c.CodigoIbgeMunicipio
            });

            foreach (var movimentoAgrupado in movimentosAgrupadosCodigoIbge)
            {
                _codigoIbgeOrigem.Value = movimentoAgrupado.Key.CodigoIbgeMunicipio;
                // VL_SERV is filled from each movement's ValorMercadoria.
                _valorTotalServico.Value = movimentoAgrupado.Sum(c => c.ValorMercadoria);
                _valorBaseIcms.Value = movimentoAgrupado.Sum(c => c.BaseIcms);
                _valorIcms.Value = movimentoAgrupado.Sum(c => c.ValorIcms);

                AppendLine(stringBuilder);
            }
        }
    }
}
