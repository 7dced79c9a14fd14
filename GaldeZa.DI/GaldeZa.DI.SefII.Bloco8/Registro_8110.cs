/*
 * Writes register 8110 lines: non-cancelled movements are grouped by Estado and each group yields
 * one line of ICMS totals for electric energy, communication and the fixed-asset CFOPs below. The
 * five field objects are shared instance state, overwritten for every group just before AppendLine
 * emits them.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.Bloco8
{
    public class Registro8110 : Registro, IRegistroMovimentoFilho
    {
        private readonly Numerico _indOrigem = new Numerico("IND_ORIG", length: 2);
        private readonly Numerico _valorIcmsEnergia = new Numerico("VL_EEL", length: 2);
        private readonly Numerico _valorIcmsServicoComunicacao = new Numerico("VL_COM", length: 2);
        private readonly Numerico _valorIcmsAtivoFixo = new Numerico("VL_ATV", length: 2);
        private readonly Numerico _valorIcmsUsoConsumoEnergia = new Numerico("VL_OUT", 1, true);

        /// <summary>
        /// CFOP codes whose movements' ValorIcms is summed into VL_ATV by SomenteComCfops.
        /// </summary>
        public static string[] CfopsAtivoFixo = new[] { "1406", "1551", "1552", "1553", "1554", "1555", "2406", "2551", "2552", "2553", "2554", "2555", "3551", "3553" };

        public Registro8110() : base("8110")
        {
            AddFields();
        }

        private void AddFields()
        {
            // Fields are added in the order IND_ORIG, VL_EEL, VL_COM, VL_ATV, VL_OUT.
            AddField<Numerico>(_indOrigem);
            AddField<Numerico>(_valorIcmsEnergia);
            AddField<Numerico>(_valorIcmsServicoComunicacao);
            AddField<Numerico>(_valorIcmsAtivoFixo);
            AddField<Numerico>(_valorIcmsUsoConsumoEnergia);
        }

        /// <summary>
        /// Totalização da Prestação de Serviços de Comunicação de Imposto Retido em NFCOM – MENSAL
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // An empty or fully cancelled list gives no groups, so no 8110 line is written.
            var stringEstados = movimentos.SomenteNaoCancelados().GroupBy(c => c.Estado);

            foreach (var movimento in stringEstados)
            {
                // Each field is set again on every pass, so no total from a previous state's group
                // carries into this line.
                _indOrigem.Value = 0;//PRESTADORES DE SERVICOS (0)
                _valorIcmsEnergia.Value = movimento.SomenteEnergiaEletrica().Sum(c => c.ValorIcms);
                _valorIcmsServicoComunicacao.Value = movimento.SomenteComunicacao().Sum(c => c.ValorIcms);
                _valorIcmsAtivoFixo.Value = movimento.SomenteComCfops(CfopsAtivoFixo).Sum(c => c.ValorIcms);

                // VL_OUT is written as zero for every group.
                _valorIcmsUsoConsumoEnergia.Value = 0m;
                AppendLine(stringBuilder);
            }
        }
    }
}
