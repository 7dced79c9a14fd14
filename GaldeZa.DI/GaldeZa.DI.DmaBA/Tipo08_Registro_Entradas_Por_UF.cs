/*
 * Writes the type "08" records that total inbound movements per state. ObterMovimentosEntrada
 * picks from ParametroDmaBa.Movimentos the movements whose CFOP belongs to any of the inbound CFOP
 * lists. Append passes that set through SomenteSemEstados with "BA" and "EX", groups it by Estado
 * in ascending order and writes one line per state. It finishes with a "ZZ" line that totals the
 * whole set. All lines share the same field objects, and every field is reassigned before each
 * AppendLine, so no value carries over from one line to the next.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using TaxOne.Tipos;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo08_Entradas_Por_UF : RegistroDmaBaWithDefaults
    {
        private readonly AlphaDmaBa _siglaUf = new AlphaDmaBa("UF", 2);
        private readonly NumericoZeroEsquerda _valorContabilEntradas = new NumericoZeroEsquerda("VL_CONTABIL_ENTRADAS",
            12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorBaseCalculoEntradas = new NumericoZeroEsquerda("VL_BASE_CALCULO_ENTRADAS",
            12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorOutrasEntradas = new NumericoZeroEsquerda("VL_OUTRAS_ENTRADAS",
            12, true, true, 2, true);

        private readonly NumericoZeroEsquerda _valorIcmsSTEnergiaPetroleo = new NumericoZeroEsquerda("VL_ICMS_ST",
            12, true, true, 2, true);
        private readonly NumericoZeroEsquerda _valorIcmsSTOutrosProdutosEntradas = new NumericoZeroEsquerda("VL_ICMS_ST_PRODUTOS",
            12, true, true, 2, true);


        public Tipo08_Entradas_Por_UF() : base("08")
        {
            AddFields();
        }
        private void AddFields()
        {
            this.AddField(_siglaUf);
            this.AddField(_valorContabilEntradas);
            this.AddField(_valorBaseCalculoEntradas);
            this.AddField(_valorOutrasEntradas);
            this.AddField(_valorIcmsSTEnergiaPetroleo);
            this.AddField(_valorIcmsSTOutrosProdutosEntradas);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // ToList materialises the filtered set, so the grouping and the later ZZ sums work on
            // the same movements without running the filters again.
            var entradas = ObterMovimentosEntrada().SomenteSemEstados("BA", "EX").ToList();
            // The anonymous-type key compares by value, so all movements with equal Estado strings
            // fall into one group; OrderBy sorts the states with the default string comparer.
            var entradasPorUf = entradas.GroupBy(c => new { c.Estado }).OrderBy(c => c.Key.Estado);
            foreach (var entradasUf in entradasPorUf)
            {
                _siglaUf.Value = entradasUf.Key.Estado;


                if (!entradasUf.IsEmpty())
                {

                    _valorContabilEntradas.Value = entradasUf.Sum(c => c.ValorContabil);
                    _valorBaseCalculoEntradas.Value = entradasUf.Sum(c => c.BaseIcms);
                    _valorOutrasEntradas.Value = entradasUf.Sum(c => c.ValorIcmsOutras);
                    // Only movements kept by SomenteEnergiaEletrica feed this ST field, and the
                    // other ST field is set to zero on every line.
                    _valorIcmsSTEnergiaPetroleo.Value = entradasUf.SomenteEnergiaEletrica().Sum(c => c.ValorIcmsSt);
                    _valorIcmsSTOutrosProdutosEntradas.Value = 0;
                    AppendLine(stringBuilder);
                }


            }


            // The ZZ line is written even when no movement qualifies; Sum over an empty sequence
            // yields 0, so every value is then zero. Example: MG movements of 100 and 50 and an SP
            // movement of 200 produce MG 150, SP 200 and ZZ 350 in the contábil column.
            _siglaUf.Value = "ZZ";
            _valorContabilEntradas.Value = entradas.Sum(c => c.ValorContabil);
            _valorBaseCalculoEntradas.Value = entradas.Sum(c => c.BaseIcms);
            _valorOutrasEntradas.Value = entradas.Sum(c => c.ValorIcmsOutras);
            _valorIcmsSTEnergiaPetroleo.Value = entradas.SomenteEnergiaEletrica().Sum(c => c.ValorIcmsSt);
            _valorIcmsSTOutrosProdutosEntradas.Value = 0;
            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Joins the CFOP lists from CfopsDma into one list; a code found in two lists is repeated
        /// in it. The array is then handed to SomenteComCfops on the shared movement collection.
        /// </summary>
        private IEnumerable<Movimento> ObterMovimentosEntrada()
        {
            var todosCfops = new List<string>();

            todosCfops.AddRange(CfopsDma.CfopsEnergiaEletricaPetroleo);
            todosCfops.AddRange(CfopsDma.CfopsEntradasCompras);
            todosCfops.AddRange(CfopsDma.cfopsEntradasTransferencias);
            todosCfops.AddRange(CfopsDma.cfopsEntradasDevolucoesAnulacoes);
            todosCfops.AddRange(CfopsDma.cfopsEntradasComunicacoes);
            todosCfops.AddRange(CfopsDma.cfopsEntradasTransportes);
            todosCfops.AddRange(CfopsDma.cfopsEntradasAtivoImob);
            todosCfops.AddRange(CfopsDma.cfopsEntradasMatUsoConsumo);
            todosCfops.AddRange(CfopsDma.cfopsEntradasOutras);
            todosCfops.AddRange(CfopsDma.cfopsExteriorDevolucoesAnulacoesEntradas);
            todosCfops.AddRange(CfopsDma.cfopsExteriorComunicacoesEntradas);
            todosCfops.AddRange(CfopsDma.cfopsExteriorAtivoImob);
            todosCfops.AddRange(CfopsDma.cfopsExteriorMatUsoConsumo);
            todosCfops.AddRange(CfopsDma.cfopsExteriorOutrasEntradas);

            todosCfops.AddRange(CfopsDma.cfopAquisicaoMaterial);
            todosCfops.AddRange(CfopsDma.cfopTransfParaAtivoImob);
            todosCfops.AddRange(CfopsDma.cfopTransfMaterial);
            todosCfops.AddRange(CfopsDma.cfopEntradasRetornos);
            todosCfops.AddRange(CfopsDma.cfopOutrasEntradasAquisicoes);


            // The result is materialised here, so the caller receives a list rather than a
            // deferred query.
            return ParametroDmaBa.Movimentos.SomenteComCfops(todosCfops.ToArray()).ToList();
        }


    }
}
