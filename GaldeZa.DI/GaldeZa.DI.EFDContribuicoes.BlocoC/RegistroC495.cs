/*
 * Writes C495 lines that total COFINS figures for movements taken from the parent register's key.
 * Append filters those movements, groups them by item, COFINS CST, CFOP, account code and COFINS
 * rate, then fills every field object for each group and calls AppendLine. The field objects
 * therefore act as shared per-line state that is reused from one group to the next.
 */
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoC
{
    public class RegistroC495 : Registro
    {
        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly NumericoCodigoIdentificacao _cstCofins = new NumericoCodigoIdentificacao("CST_COFINS", 2);
        private readonly NumericoCodigoIdentificacao _cfop = new NumericoCodigoIdentificacao("CFOP", 4);
        private readonly Numerico _valorItem = new Numerico("VL_ITEM", 19, true, false, 2);
        private readonly Numerico _valorBaseCofins = new Numerico("VL_BC_COFINS", 19);
        private readonly Numerico _aliqCofins = new Numerico("ALIQ_COFINS", 8, false, false, 4);
        private readonly Numerico _quantidadeBaseCofins = new Numerico("QUANT_BC_COFINS", 19, false, false, 3);
        private readonly Numerico _quantidadeAliqCofins = new Numerico("ALIQ_COFINS_QUANT", 8, false, false, 4);
        private readonly Numerico _valorCofins = new Numerico("VL_COFINS", 19);
        private readonly Alpha _codigoContaContabil = new Alpha("COD_CTA", 60);

        public RegistroC495() : base("C495")
        {
            AddFields();
        }

        private void AddFields()
        {
            // Fields are registered in the order of these calls, so reordering them changes the
            // registered field order.
            AddField(_codigoItem);
            AddField(_cstCofins);
            AddField(_cfop);
            AddField(_valorItem);
            AddField(_valorBaseCofins);
            AddField(_aliqCofins);
            AddField(_quantidadeBaseCofins);
            AddField(_quantidadeAliqCofins);
            AddField(_valorCofins);
            AddField(_codigoContaContabil);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The parent key is read as movements, and only those with detailed ECF movement that
            // are not cancelled are kept. If nothing survives the filters, no lines are written.
            var movimentos = chaveRegistroSuperior.ChaveSuperiorComoMovimentoContribs()
                .SomenteComMovimentoDetalhadoEcf()
                .SomenteNaoCancelados();

            // Movements that share all five key values collapse into one line. For example, two
            // movements with the same item, CST, CFOP, account and rate, with ValorContabil 100
            // and 50, give one line with VL_ITEM 150.
            var agrupados = movimentos.GroupBy(c => new
            {
                c.Item,
                CstCofins = c.CstCOFINS,
                Cfop = c.CFOP,
                c.AccountCode,
                AliqCofins = c.AliqCOFINS
            });

            foreach (var agrupado in agrupados)
            {
                // Every field is assigned on each pass, so no value from the previous group
                // carries into the next line.
                _codigoItem.Value = agrupado.Key.Item;
                _cstCofins.Value = agrupado.Key.CstCofins;
                _cfop.Value = agrupado.Key.Cfop;
                _valorItem.Value = agrupado.Sum(c => c.ValorContabil);
                _valorBaseCofins.Value = agrupado.Sum(c => c.BaseCofinsSomada());
                _aliqCofins.Value = agrupado.Key.AliqCofins;
                // The quantity-based base and rate are cleared for every group, so these lines
                // carry only the value-based COFINS calculation.
                _quantidadeBaseCofins.Value = null;
                _quantidadeAliqCofins.Value = null;
                _valorCofins.Value = agrupado.Sum(c => c.ValorCOFINS);
                _codigoContaContabil.Value = agrupado.Key.AccountCode;
                AppendLine(stringBuilder);
            }
        }
    }
}
