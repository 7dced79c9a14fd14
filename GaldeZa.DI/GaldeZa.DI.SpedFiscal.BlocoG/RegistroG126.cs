/*
 * Writes G126 lines, one for each G126 entry of each CIAP closing detail that the parent G125
 * passes as its first key element. Details are visited in list order, and the entries of each
 * detail in their own order. The field objects are reused, and AppendLine writes their current
 * values. Without a key, nothing is written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Ciap;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.SpedFiscal.BlocoGImport;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.BlocoG
{
    public class RegistroG126 : Registro, IRegistroMovimentoFilho, IRegistroFilhoCiap
    {
        #region Propriedades

        private readonly IFiscalStore _fiscalStore;
        private readonly NumericoData DT_INI = new NumericoData("DT_INI", true);
        private readonly NumericoData DT_FIM = new NumericoData("DT_FIM", true);
        private readonly Numerico NUM_PARC = new Numerico("NUM_PARC", 3, true, false, 0);
        private readonly Numerico VL_PARC_PASS = new Numerico("VL_PARC_PASS", 18, false, false, 2);
        private readonly Numerico VL_TRIB_OC = new Numerico("VL_TRIB_OC", 18, false, false, 2);
        private readonly Numerico VL_TOTAL = new Numerico("VL_TOTAL", 18, false, false, 2);
        private readonly Numerico IND_PER_SAI = new Numerico("IND_PER_SAI", 18, false, false, 8);
        private readonly Numerico VL_PARC_APROP = new Numerico("VL_PARC_APROP", 18, false, false, 2);

        #endregion
        public RegistroG126(IFiscalStore fiscalStore) : base("G126")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(DT_INI);
            AddField(DT_FIM);
            AddField(NUM_PARC);
            AddField(VL_PARC_PASS);
            AddField(VL_TRIB_OC);
            AddField(VL_TOTAL);
            AddField(IND_PER_SAI);
            AddField(VL_PARC_APROP);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            BlocoGMovimento(stringBuilder, chaveRegistroSuperior);
        }

        private void BlocoGMovimento(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A call without a parent key has no detail list to read, so it writes nothing.
            if (chaveRegistroSuperior.Length == 0)
                return;

            // The first key element is expected to be the List<CiapEncerramentoDetalhe> that
            // RegistroG125 hands over for one asset's parcel group.
            var encerramentoDetalhes = (chaveRegistroSuperior.FirstOrDefault() as List<CiapEncerramentoDetalhe>);
            encerramentoDetalhes.ForEach(c =>
            {
                // Each G126 entry becomes its own line with all eight fields copied straight from
                // the entry; no values are summed or derived here.
                foreach (var encerramentoG126 in c.CiapEncerramentoG126List)
                {
                    DT_INI.Value = encerramentoG126.DataInicio;
                    DT_FIM.Value = encerramentoG126.DataFinal;
                    NUM_PARC.Value = encerramentoG126.NumeroParcela;
                    VL_PARC_PASS.Value = encerramentoG126.ValorParcelaICMS;
                    VL_TRIB_OC.Value = encerramentoG126.ValorSaidasTributada;
                    VL_TOTAL.Value = encerramentoG126.ValorTotalSaidas;
                    IND_PER_SAI.Value = encerramentoG126.IndicePercSaidas;
                    VL_PARC_APROP.Value = encerramentoG126.ValorParcelaApropriada;
                    AppendLine(stringBuilder);
                }

            });
        }

        /// <summary>
        /// Both movement-list overloads throw NotSupportedException, so G126 lines can only come
        /// through Append with a closing-detail key.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            throw new System.NotSupportedException();
        }

        public void Append(IStringBuilder stringBuilder, List<BlocoGMovimento> movimentos)
        {
            throw new System.NotSupportedException();
        }
    }
}
