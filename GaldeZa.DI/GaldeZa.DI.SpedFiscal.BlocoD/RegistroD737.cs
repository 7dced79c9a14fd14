/*
 * Turns the adjustment movements passed as parameters into D737 lines. They are grouped by tax,
 * item, adjustment, UF and SEFAZ code and kept only for the establishment's UF. They are then
 * joined with the store's adjustment list, and each aggregate is written as one line.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.ApuracaoAjustes;
using static GaldeZa.DI.Sped.Extentions.MovimentoExtentions;
using System.Linq;

namespace GaldeZa.DI.SpedFiscal.BlocoD
{
    public class RegistroD737 : Registro
    {
        readonly IFiscalStore _fiscalStore;
        public RegistroD737(IFiscalStore fiscalStore)
            : base("D737")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        #region Ctor

        private readonly Alpha _codAjuste = new Alpha("COD_AJ", 10);
        private readonly Alpha _descComp = new Alpha("DESCR_COMPL_AJ", 200);
        private readonly Alpha _codItem = new Alpha("COD_ITEM", 60);
        private readonly Numerico _valorBaseIcms = new Numerico("VL_BC_ICMS", 18);
        private readonly Numerico _aliqIcms = new Numerico("ALIQ_ICMS", 6);
        private readonly Numerico _valorIcms = new Numerico("VL_ICMS ", 18);
        private readonly Numerico _valorOutros = new Numerico("VL_OUTROS", 18);

        #endregion

        private void AddFields()
        {
            AddField(_codAjuste);
            AddField(_descComp);
            AddField(_codItem);
            AddField(_valorBaseIcms);
            AddField(_aliqIcms);
            AddField(_valorIcms);
            AddField(_valorOutros);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Every parameter must be an AjusteApuracaoMovimento, because any other object becomes
            // null under the as cast and fails when its key is read. Groups whose SEFAZ code has 8
            // characters or fewer are dropped.
            var ajustesMovimento = from ajuste in chaveRegistroSuperior.Select(x => x as AjusteApuracaoMovimento).ToList()
                                   group ajuste by new
                                   {
                                       // Imposto is part of the key but is not written, so the
                                       // same item and code under two taxes give two lines.
                                       ajuste.Imposto,
                                       ajuste.Item,
                                       ajuste.AjusteApuracao,
                                       ajuste.UF,
                                       ajuste.CodigoAjusteSefaz
                                   }
                into ajm
                                   where ajm.Key.UF == _fiscalStore.Estabelecimento.UF &&
                                        ajm.Key.CodigoAjusteSefaz.Length > 8
                                   select ajm;

            // The join drops a group whose AjusteApuracao has no matching ID in AjusteDaApuracao,
            // and repeats it once for each matching entry.
            var ajustes = from ajm in ajustesMovimento.ToList()
                          join aj in _fiscalStore.AjusteDaApuracao on ajm.Key.AjusteApuracao equals aj.ID
                          select new
                          {
                              Item = ajm.Key.Item,
                              BaseIcms = ajm.Sum(c => c.BaseImposto),
                              Complemento = ajm.Max(c => c.Complemento),
                              AliqImposto = ajm.Max(c => c.AliqImposto),
                              Valor = ajm.Sum(c => c.Valor),
                              ValorOutros = ajm.Sum(c => c.ValorOutros),
                              Sefaz = ajm.Key.CodigoAjusteSefaz,
                              Cfop = ajm.Select(c => c.Cfop).FirstOrDefault()
                          };

            foreach (var ajuste in ajustes.ToList())
            {
                _codAjuste.Value = ajuste.Sefaz;
                // For codes that EhAjusteCat66SP accepts, the description carries the group's
                // first CFOP instead of the complement.
                _descComp.Value = ajuste.Sefaz.EhAjusteCat66SP() ? ajuste.Cfop : ajuste.Complemento;
                _codItem.Value = ajuste.Item;
                _valorBaseIcms.Value = ajuste.BaseIcms;
                _aliqIcms.Value = ajuste.AliqImposto;
                _valorIcms.Value = ajuste.Valor;
                _valorOutros.Value = ajuste.ValorOutros;
                AppendLine(stringBuilder);
            }
        }
    }

}
