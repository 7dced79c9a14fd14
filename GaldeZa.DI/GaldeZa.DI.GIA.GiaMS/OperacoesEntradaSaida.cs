/*
 * Writes record "01" of a GIA MS file. It produces one line for each combination of CFOP, state,
 * ICMS rate and ICMS-ST rate among the store's movements, ordered by CFOP. The field objects are
 * created once and reused. Append overwrites their Value for each group with the group key and
 * with sums over its movements. It then calls the inherited AppendLine, which refreshes the
 * identification fields and writes the whole field list.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using CampoGiaMs = GaldeZa.DI.GIA.GiaMS.Campos;

namespace GaldeZa.DI.GIA.GiaMS
{
    public class OperacoesEntradaSaida : RegistroGiaMs
    {
        private readonly CampoGiaMs.NumericoGiaMs _cfopCodigo = new CampoGiaMs.NumericoGiaMs("Gia_CfopCodigo", 4, true, true, 0);       
        private readonly CampoGiaMs.NumericoGiaMs _cargaTributariaLiquida = new CampoGiaMs.NumericoGiaMs("Gia_CargaTributariaLiquida", 5, true, true, 2);
        private readonly CampoGiaMs.AlphaGiaMs _ufSigla = new CampoGiaMs.AlphaGiaMs("Gia_UfSigla", 2);
        private readonly CampoGiaMs.NumericoGiaMs _valorContabil = new CampoGiaMs.NumericoGiaMs("Gia_ValorContabil", 15, true, true, 2);
        private readonly CampoGiaMs.NumericoGiaMs _valorBaseCalculo = new CampoGiaMs.NumericoGiaMs("Gia_ValorBaseCalculo", 15, true, true, 2);
        private readonly CampoGiaMs.NumericoGiaMs _valorImposto = new CampoGiaMs.NumericoGiaMs("Gia_ValorImposto", 15, true, true, 2);
        private readonly CampoGiaMs.NumericoGiaMs _valorIsentasNaoTributadas = new CampoGiaMs.NumericoGiaMs("Gia_ValorIsentasNaoTributadas", 15, true, true, 2);
        private readonly CampoGiaMs.NumericoGiaMs _valorOutras = new CampoGiaMs.NumericoGiaMs("Gia_ValorOUtras", 15, true, true, 2);
        private readonly CampoGiaMs.NumericoGiaMs _valorBaseCalcSubstTrib = new CampoGiaMs.NumericoGiaMs("Gia_BaseCalcSubstTrib", 15, true, true, 2);
        private readonly CampoGiaMs.NumericoGiaMs _valorImpostoRetidoSubstTrib = new CampoGiaMs.NumericoGiaMs("Gia_ValorImpostoRetidoSubstTrib", 15, true, true, 2);

        /// <summary>
        /// "01" is stored by RegistroGiaMs in the REG field and names this record in error
        /// messages.
        /// </summary>
        public OperacoesEntradaSaida() : base("01")
        {
            AddFields();        
        }

        /// <summary>
        /// AddField is called in this order, which fixes the order of these fields within the
        /// record.
        /// </summary>
        private void AddFields()
        {
            AddField(_cfopCodigo);
            AddField(_cargaTributariaLiquida);
            AddField(_ufSigla);
            AddField(_valorContabil);
            AddField(_valorBaseCalculo);
            AddField(_valorImposto);
            AddField(_valorIsentasNaoTributadas);
            AddField(_valorOutras);
            AddField(_valorBaseCalcSubstTrib);
            AddField(_valorImpostoRetidoSubstTrib);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // ParametroGiaMs must be set before Append runs, because it is used here before
            // SetIdentificacao's null check is reached. OrderBy is stable, so groups with the same
            // CFOP keep their first-appearance order. For example, two movements with key (5102,
            // MS, 17, 0) and one with (1102, MS, 12, 0) give two lines. The 1102 line comes first,
            // and the 5102 line carries the sums of both of its movements.
            var grupoMovimentos = ParametroGiaMs.Movimentos.GroupBy(c => new { c.Cfop, c.Estado, c.AliqIcms, c.AliqIcmsSt }).OrderBy(c => c.Key.Cfop);            
            
            foreach (var movimentosAgrupados in grupoMovimentos)
            {
                // Every field is assigned on each pass, so no value carries over from the previous
                // group.
                _cfopCodigo.Value = movimentosAgrupados.Key.Cfop;
                _ufSigla.Value = movimentosAgrupados.Key.Estado;
                _cargaTributariaLiquida.Value = movimentosAgrupados.Key.AliqIcms;
                _valorContabil.Value = movimentosAgrupados.Sum(c => c.ValorContabil);
                _valorBaseCalculo.Value = movimentosAgrupados.Sum(c => c.BaseIcms);
                _valorImposto.Value = movimentosAgrupados.Sum(c => c.ValorIcms);
                _valorIsentasNaoTributadas.Value = movimentosAgrupados.Sum(c => c.ValorIcsmIsentas);
                _valorOutras.Value = movimentosAgrupados.Sum(c => c.ValorIcmsOutras);
                _valorBaseCalcSubstTrib.Value = movimentosAgrupados.Sum(c => c.BaseIcmsSt);
                _valorImpostoRetidoSubstTrib.Value = movimentosAgrupados.Sum(c => c.ValorIcmsSt);

                // Each call writes one line. AppendLine puts the newline before the line, and only
                // when the builder already has text.
                AppendLine(stringBuilder);
            }
        }
    }
}
