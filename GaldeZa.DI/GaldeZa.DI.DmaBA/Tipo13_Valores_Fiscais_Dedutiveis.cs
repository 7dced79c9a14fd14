/*
 * Writes two lines of record "13" per call: one marked "E" that totals entry movements by CFOP
 * group, then one marked "S" that totals exit movements. Movements come from
 * ParametroDmaBa.Movimentos, narrowed with SomenteComCfops against CFOP arrays from CfopsDma or
 * built by the private helpers at the bottom. Both lines reuse the same field objects. Each branch
 * therefore assigns every field before AppendLine, so the exit line carries nothing over from the
 * entry line.
 */
using System;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.DmaBA
{
    /// <summary>
    /// Passes "13" to the base constructor as the record code and registers the eight fields that
    /// AppendLine serialises.
    /// </summary>
    public class Tipo13_Valores_Fiscais_Dedutiveis : RegistroDmaBaWithDefaults
    {
        /// <summary>
        /// One-character status ("E" or "S") written before the amounts, built with isFixed and
        /// isMandatory both false.
        /// </summary>
        private readonly AlphaDmaBa
            _statusEntradaSaida = new AlphaDmaBa("STATUS_ENTRADA_SAIDA", 1, isFixed: false, isMandatory: false);

        /// <summary>
        /// Every amount field in this record uses the same constructor arguments (12, true, true,
        /// 2) and receives a decimal Value in Append.
        /// </summary>
        private readonly NumericoZeroEsquerda
            _valorComprasAtivoImob = new NumericoZeroEsquerda("VL_COMPRAS_ATIVO_IMOB", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
        _valorAquisicaoMaterial = new NumericoZeroEsquerda("VL_AQUIS_MATERIAL", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorTransfParaAtivoImob = new NumericoZeroEsquerda("VL_TRANSF_ATIVO_IMOB", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorTransfMaterial = new NumericoZeroEsquerda("VL_TRANSF_MATERIAL", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorEntradasRetornos = new NumericoZeroEsquerda("VL_ENTRADAS_RETORNOS", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorOutras = new NumericoZeroEsquerda("VL_OUTRAS", 12, true, true, 2);

        private readonly NumericoZeroEsquerda
            _valorTotal = new NumericoZeroEsquerda("VL_TOTAL", 12, true, true, 2);

        public Tipo13_Valores_Fiscais_Dedutiveis() : base("13")
        {
            AddFields();
        }

        /// <summary>
        /// Fields are handed to the base in this order: status first, then the seven amounts ending
        /// with the total.
        /// </summary>
        private void AddFields()
        {
            AddField(_statusEntradaSaida);
            AddField(_valorComprasAtivoImob);
            AddField(_valorAquisicaoMaterial);
            AddField(_valorTransfParaAtivoImob);
            AddField(_valorTransfMaterial);
            AddField(_valorEntradasRetornos);
            AddField(_valorOutras);
            AddField(_valorTotal);
        }

        /// <summary>
        /// Always emits exactly two lines, entry first and exit second, even when there are no
        /// movements at all. chaveRegistroSuperior is not read.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            //valores de entradas
            var movimentosEntrada = ObterMovimentosEntrada().ToList().ToList();
            // With no matching entry movements, the else branch writes an all-zero "E" line
            // instead.
            if (movimentosEntrada.Any())
            {
                _statusEntradaSaida.Value = "E";
                // Each CFOP-group column sums ValorIcmsOutras + BaseIcms + ValorIcsmIsentas over
                // the matching movements. For example, a movement with BaseIcms 100,
                // ValorIcmsOutras 20 and ValorIcsmIsentas 5 adds 125.
                _valorComprasAtivoImob.Value = movimentosEntrada.SomenteComCfops(CfopsDma.cfopsEntradasAtivoImob).Sum(
                   c => c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);
                _valorAquisicaoMaterial.Value = movimentosEntrada.SomenteComCfops(CfopsDma.cfopsAquisicaoMateriaisConsumo).Sum(
                   c => c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);
                _valorTransfParaAtivoImob.Value = movimentosEntrada.SomenteComCfops(CfopsDma.cfopTransfParaAtivoImob).Sum(
                   c => c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);
                _valorTransfMaterial.Value = movimentosEntrada.SomenteComCfops(CfopsDma.cfopsTransferenciaMateriaisConsumo).Sum(
                   c => c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);

                //regra especifica para campo VL_ENTRADAS_RETORNOS

                decimal valorDebito = movimentosEntrada.SomenteComCfops(CfopsDma.cfopEntradasRetornos).Where(c => !c.Cfop.StartsWith("3")).Sum(c =>
                    c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);

                // Movements in cfopEntradasRetornos are split into two sums by whether the CFOP
                // starts with "3".
                decimal valorCredito = movimentosEntrada.SomenteComCfops(CfopsDma.cfopEntradasRetornos).Where(c => c.Cfop.StartsWith("3")).Sum(c =>
                    c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);


                // Adding the two partial sums gives the three-component total over every
                // cfopEntradasRetornos movement, whatever its first digit. For example, 300
                // (non-"3") plus 50 ("3") gives 350.
                _valorEntradasRetornos.Value = valorDebito + valorCredito;

                // The "outras" entry CFOPs are used only after removing the return CFOPs (see
                // ObterCfopsEntradasOutas), so a return movement is counted in
                // VL_ENTRADAS_RETORNOS and not here as well.
                _valorOutras.Value = movimentosEntrada.SomenteComCfops(ObterCfopsEntradasOutas()).Sum(c => c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);
                // The total uses ValorContabil over all selected entry movements, not the three
                // ICMS components used by the other columns.
                _valorTotal.Value = movimentosEntrada.Sum(c => c.ValorContabil);
               
                AppendLine(stringBuilder);
            }
            else
            {
                // The "E" line is still written, with every amount explicitly zeroed.
                _statusEntradaSaida.Value = "E";
                _valorComprasAtivoImob.Value = 0m;
                _valorAquisicaoMaterial.Value = 0m;
                _valorTransfParaAtivoImob.Value = 0m;
                _valorTransfMaterial.Value = 0m;
                _valorEntradasRetornos.Value = 0m;
                _valorOutras.Value = 0m;
                _valorTotal.Value = 0m;
                AppendLine(stringBuilder);
            }

            // Exit movements are collected the same way from the exit CFOP groups.
            var movimentosSaidas = ObterMovimentosSaidas().ToList().ToList();
            if (movimentosSaidas.Any())
            {
                _statusEntradaSaida.Value = "S";
                // The acquisition and transfer columns apply only to the entry line, so the exit
                // line zeroes them.
                _valorComprasAtivoImob.Value = 0;
                _valorAquisicaoMaterial.Value = 0;
				_valorTransfParaAtivoImob.Value = 0;
                _valorTransfMaterial.Value = 0;
                // On the exit line this column uses the fixed code list from
                // ObterCfopsCampoEntradasRetornos rather than a CfopsDma group.
                _valorEntradasRetornos.Value = movimentosSaidas.SomenteComCfops(ObterCfopsCampoEntradasRetornos()).Sum(
                    c => c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);
                // "Outras" for exits is taken from cfopsSaidasOutras minus the codes already
                // counted in VL_ENTRADAS_RETORNOS.
                var calculoOutras = movimentosSaidas.SomenteComCfops(ObterCfopsSaidasCampoOutras()).Sum(c =>
                   c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);

                // The cfopsSaidasEstado75 amount is subtracted from both "outras" and the total.
                // For example, outras 1000, estado75 200 and ValorContabil 5000 give VL_OUTRAS 800
                // and VL_TOTAL 4800.
                var cfopsPrestacao = movimentosSaidas.SomenteComCfops(CfopsDma.cfopsSaidasEstado75).Sum(c =>
                    c.ValorIcmsOutras + c.BaseIcms + c.ValorIcsmIsentas);

                _valorOutras.Value = calculoOutras - cfopsPrestacao;
                _valorTotal.Value = movimentosSaidas.Sum(c => c.ValorContabil) - cfopsPrestacao;
                AppendLine(stringBuilder);
            }
            else
            {
                // As on the entry side, an all-zero "S" line is written when there are no exit
                // movements.
                _statusEntradaSaida.Value = "S";
                _valorComprasAtivoImob.Value = 0m;
                _valorAquisicaoMaterial.Value = 0m;
                _valorTransfParaAtivoImob.Value = 0m;
                _valorTransfMaterial.Value = 0m;
                _valorEntradasRetornos.Value = 0m;
                _valorOutras.Value = 0m;
                _valorTotal.Value = 0m;
                AppendLine(stringBuilder);
            }


        }

        /// <summary>
        /// Concatenates the entry CFOP groups, including the groups needed for the specific
        /// columns, and returns the matching movements already materialised as a list.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Movimento> ObterMovimentosEntrada()
        {
            var cfops = new System.Collections.Generic.List<string>();
            cfops.AddRange(CfopsDma.CfopsEnergiaEletricaPetroleo);
            cfops.AddRange(CfopsDma.CfopsEntradasCompras);
            cfops.AddRange(CfopsDma.cfopsEntradasTransferencias);
            cfops.AddRange(CfopsDma.cfopsEntradasDevolucoesAnulacoes);
            cfops.AddRange(CfopsDma.cfopsEntradasComunicacoes);
            cfops.AddRange(CfopsDma.cfopsEntradasTransportes);
            cfops.AddRange(CfopsDma.cfopsEntradasAtivoImob);
            cfops.AddRange(CfopsDma.cfopsEntradasMatUsoConsumo);
            cfops.AddRange(CfopsDma.cfopsEntradasOutras);
            cfops.AddRange(CfopsDma.cfopsExteriorDevolucoesAnulacoesEntradas);
            cfops.AddRange(CfopsDma.cfopsExteriorComunicacoesEntradas);
            cfops.AddRange(CfopsDma.cfopsExteriorAtivoImob);
            cfops.AddRange(CfopsDma.cfopsExteriorMatUsoConsumo);
            cfops.AddRange(CfopsDma.cfopsExteriorOutrasEntradas);
            // Cfops para calculo de colunas especificas
            cfops.AddRange(CfopsDma.cfopAquisicaoMaterial);
            cfops.AddRange(CfopsDma.cfopTransfParaAtivoImob);
            cfops.AddRange(CfopsDma.cfopTransfMaterial);
            cfops.AddRange(CfopsDma.cfopEntradasRetornos);
            cfops.AddRange(CfopsDma.cfopOutrasEntradasAquisicoes);

            // Obtendo os movimentos de entradas e cruzando com as CFOPs DMA


            return ParametroDmaBa.Movimentos.SomenteComCfops(cfops.ToArray()).ToList();
        }

        /// <summary>
        /// Concatenates the exit CFOP groups and returns the matching movements as a list.
        /// </summary>
        private System.Collections.Generic.IEnumerable<Movimento> ObterMovimentosSaidas()
        {
            var cfops = new System.Collections.Generic.List<string>();
            cfops.AddRange(CfopsDma.cfopsSaidasVendas);
            cfops.AddRange(CfopsDma.cfopsSaidasTransferencias);
            cfops.AddRange(CfopsDma.cfopsSaidasDevolucoesAnulacoes);
            cfops.AddRange(CfopsDma.cfopsSaidasEnergia);
            cfops.AddRange(CfopsDma.cfopsSaidasComunicacoes);
            cfops.AddRange(CfopsDma.cfopsSaidasTransportes);
            cfops.AddRange(CfopsDma.cfopsSaidasOutras);
            cfops.AddRange(CfopsDma.cfopsExteriorDevolucoesAnulacoes);
            cfops.AddRange(CfopsDma.cfopsExteriorComunicacoes);
            cfops.AddRange(CfopsDma.cfopsExteriorOutras);
            // Obtendo os movimentos de saidas e cruzando com as CFOPs DMA
            return ParametroDmaBa.Movimentos.SomenteComCfops(cfops.ToArray()).ToList();
        }

        /// <summary>
        /// Fixed code list used on the exit line, both to fill VL_ENTRADAS_RETORNOS and to exclude
        /// those codes from VL_OUTRAS.
        /// </summary>
        private string[] ObterCfopsCampoEntradasRetornos()
        {
            var cfops = new System.Collections.Generic.List<string>()
            {
                "5901",
                "5942",
                "5949",
                "5915",
                "6915",
                "6901",
                "6942",
                "6949",
                "6901",
                "2901",
                "2942",
                "2949",
                "2915",
                "3901",
                "3942",
                "3949",
                "3915"
            };
            return cfops.ToArray();
        }

        private string[] ObterCfopsSaidasCampoOutras()
        {
            var cfops = new System.Collections.Generic.List<string>();
            cfops.AddRange(CfopsDma.cfopsSaidasOutras);

            // Keeps each cfopsSaidasOutras code that is absent from the fixed list in
            // ObterCfopsCampoEntradasRetornos.
            return cfops.Where(c => !ObterCfopsCampoEntradasRetornos().Contains(c)).ToList().ToArray();
        }

        private string[] ObterCfopsEntradasOutas()
        {

            var cfops = new System.Collections.Generic.List<string>();
            var cfopsEntradasRetorno = new System.Collections.Generic.List<string>();
            cfops.AddRange(CfopsDma.cfopsEntradasOutras);
            // OfType<string> keeps only the string elements, so any non-string entry is dropped
            // from the exclusion list.
            cfopsEntradasRetorno.AddRange(CfopsDma.cfopEntradasRetornos
                .OfType<string>().ToList()); //evitar exceção porque é um readonly List<dynamic>;

            // Returns the cfopsEntradasOutras codes that are not return CFOPs, preserving their
            // original order.
            return cfops.Where(c => !cfopsEntradasRetorno.Contains(c)).ToList().ToArray();
        }
    }
}
