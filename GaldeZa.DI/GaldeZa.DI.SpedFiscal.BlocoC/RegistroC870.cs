/*
 * Writes one C870 line per distinct item, unit, CST and CFOP among the movements passed as the
 * first argument, then appends the child records for that group.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using System.Linq;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC870 : Registro
    {
        public RegistroC870() : base("C870")
        {
            AddFields();
        }

        private readonly Alpha _codigoItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _qtd = new Numerico("QTD", 18, scale: 4);
        private readonly Alpha _unidade = new Alpha("UNID", 6);
        private readonly Alpha _cstIcms = new Alpha("CST_ICMS", 3);
        private readonly Alpha _cfop = new Alpha("CFOP", 4);

        private void AddFields()
        {
            AddField(_codigoItem);
            AddField(_qtd);
            AddField(_unidade);
            AddField(_cstIcms);
            AddField(_cfop);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The first argument must be an IEnumerable<Movimento>; otherwise the cast yields null
            // and GroupBy throws, and an empty argument list fails on the index.
            foreach (var grp in (chaveRegistroSuperior[0] as System.Collections.Generic.IEnumerable<Movimento>)
                .GroupBy(c => new { c.Item, c.UnitMsr, c.CstIcms, c.Cfop }))
            {
                _codigoItem.Value = grp.Key.Item;
                // Quantities add up across the group; rows with 2 and 3 of the same item, unit,
                // CST and CFOP produce one line with QTD 5.
                _qtd.Value = grp.Sum(c => c.Qtd);
                _unidade.Value = grp.Key.UnitMsr;
                _cstIcms.Value = grp.Key.CstIcms.OnlyNumbers();
                _cfop.Value = grp.Key.Cfop;

                AppendLine(stringBuilder);

                AppendFilhos(stringBuilder, grp);
            }
        }
    }
}
