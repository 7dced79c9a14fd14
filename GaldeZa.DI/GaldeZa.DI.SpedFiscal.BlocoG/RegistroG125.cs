/*
 * Writes the G125 lines of block G. Each line is one asset movement, and each asset's parcel
 * details are passed on to the child records in RegistroFilhos. Append picks one of two sources.
 * If the imported block G period has items, each item gives one line. Otherwise the lines are
 * built from the store's CIAP closing details, assets and asset movements between DataInicio and
 * DataFinal. The same field objects are reused for every line, and AppendLine writes whatever
 * values they hold at that moment. So each branch sets all nine fields before it calls AppendLine.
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
    public class RegistroG125 : Registro, IRegistroPaiCiap, IRegistroFilhoCiap
    {
        #region Propriedades

        /// <summary>
        /// The shared store supplies every input: the imported period, the closing details, the
        /// assets, the asset movements and the period bounds.
        /// </summary>
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha COD_IND_BEM = new Alpha("COD_IND_BEM", 60, false, false);
        private readonly NumericoData DT_MOV = new NumericoData("DT_MOV", true);
        private readonly Alpha TIPO_MOV = new Alpha("TIPO_MOV", 2, false, false);
        private readonly Numerico VL_IMOB_ICMS_OP = new Numerico("VL_IMOB_ICMS_OP", 18, false, false, 2);
        private readonly Numerico VL_IMOB_ICMS_ST = new Numerico("VL_IMOB_ICMS_ST", 18, false, false, 2);
        private readonly Numerico VL_IMOB_ICMS_FRT = new Numerico("VL_IMOB_ICMS_FRT", 18, false, false, 2);
        private readonly Numerico VL_IMOB_ICMS_DIF = new Numerico("VL_IMOB_ICMS_DIF", 18, false, false, 2);
        private readonly Alpha NUM_PARC = new Alpha("NUM_PARC", 3, false, false);
        private readonly Numerico VL_PARC_PASS = new Numerico("VL_PARC_PASS", 18, false, false, 2);


        #endregion
        public RegistroG125(IFiscalStore fiscalStore) : base("G125")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(COD_IND_BEM);
            AddField(DT_MOV);
            AddField(TIPO_MOV);
            AddField(VL_IMOB_ICMS_OP);
            AddField(VL_IMOB_ICMS_ST);
            AddField(VL_IMOB_ICMS_FRT);
            AddField(VL_IMOB_ICMS_DIF);
            AddField(NUM_PARC);
            AddField(VL_PARC_PASS);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Imported period data takes precedence; the CIAP-based path runs only when the
            // imported list is empty.
            if (!_fiscalStore.BlocoGPeriodo.Items.IsEmpty())
            {
                BlocoGMovimentoImportacao(stringBuilder);
            }
            else
            {
                BlocoGMovimento(stringBuilder);
            }



        }

        private void BlocoGMovimento(IStringBuilder stringBuilder)
        {
            // Grouping by asset and parcel puts all closing details of one parcel of one asset
            // together, and the later VL_PARC_PASS sums run over that group.
            var encerramentos = _fiscalStore.CiapEncerramentosDetalhe
                .GroupBy(c => new { c.CiapBemId, c.ParcelaId }).ToList();

            var lastId = 0;
            // Groups are ordered by asset ID, and lastId remembers the previous group's asset. So
            // only the first group of each asset is written, and later groups of that asset hit
            // continue. For example, groups (5,1), (5,2) and (8,1) write asset 5 with parcel 1 and
            // asset 8 with parcel 1, and skip (5,2).
            foreach (var encerramento in encerramentos.OrderBy(c => c.Key.CiapBemId))
            {
                if (lastId != encerramento.Key.CiapBemId)
                {
                    lastId = encerramento.Key.CiapBemId;
                }
                else
                {
                    lastId = encerramento.Key.CiapBemId;
                    continue;
                }

                // A new CiapBem stands in when no asset matches, so the fields below still get
                // values; SingleOrDefault throws if two assets share the ID.
                var ciapBem = _fiscalStore.CiapBens
                    .Where(c => c.ID == encerramento.Key.CiapBemId).SingleOrDefault() ?? new CiapBem();

                // Opening balance: SI and IM movements dated before DataInicio whose four ICMS
                // values add up to more than zero are summed into one SI line dated DataInicio.
                var ciapMovSI = _fiscalStore.CiapBensMov
                    .Where(c => c.CiapBemId == ciapBem.ID)
                    .Where(c => (c.TipoMovId == "SI" || c.TipoMovId == "IM") && 
                                c.DataMov < _fiscalStore.DataInicio)
                    .Where(c => c.ValorICMSRecuperar + c.ValorICMSFrete + c.ValorDifAliqICMS + c.ValorICMSSt > 0).ToList();

                if (ciapMovSI.Any())
                {
                    COD_IND_BEM.Value = ciapBem.CodBem;
                    DT_MOV.Value = _fiscalStore.DataInicio;
                    TIPO_MOV.Value = "SI";
                    VL_IMOB_ICMS_OP.Value = ciapMovSI.Sum(c => c.ValorICMSRecuperar);
                    VL_IMOB_ICMS_ST.Value = ciapMovSI.Sum(c => c.ValorICMSSt);
                    VL_IMOB_ICMS_FRT.Value = ciapMovSI.Sum(c => c.ValorICMSFrete);
                    VL_IMOB_ICMS_DIF.Value = ciapMovSI.Sum(c => c.ValorDifAliqICMS);
                    // The parcel number is left-padded with zeros to three characters, so parcel 7
                    // becomes "007".
                    NUM_PARC.Value = encerramento.Key.ParcelaId.ToString().PadLeft(3, '0');
                    VL_PARC_PASS.Value = encerramento.Sum(c => c.ValorPrevistoApropriacao);
                    AppendLine(stringBuilder);
                }

                // SI and IM movements dated inside the period, inclusive at both ends, with a
                // positive ICMS total are summed into one IM line. Its date comes from the first
                // matching movement in store order.
                var ciapImSI = _fiscalStore.CiapBensMov
                    .Where(c => c.CiapBemId == ciapBem.ID)
                    .Where(c => (c.TipoMovId == "IM" || c.TipoMovId == "SI") &&
                                c.DataMov >= _fiscalStore.DataInicio &&
                                c.DataMov <= _fiscalStore.DataFinal)
                    .Where(c => c.ValorICMSRecuperar + c.ValorICMSFrete + c.ValorDifAliqICMS + c.ValorICMSSt > 0).ToList();

                if (ciapImSI.Any())
                {
                    COD_IND_BEM.Value = ciapBem.CodBem;
                    DT_MOV.Value = ciapImSI.FirstOrDefault().DataMov;
                    TIPO_MOV.Value = "IM";
                    VL_IMOB_ICMS_OP.Value = ciapImSI.Sum(c => c.ValorICMSRecuperar);
                    VL_IMOB_ICMS_ST.Value = ciapImSI.Sum(c => c.ValorICMSSt);
                    VL_IMOB_ICMS_FRT.Value = ciapImSI.Sum(c => c.ValorICMSFrete);
                    VL_IMOB_ICMS_DIF.Value = ciapImSI.Sum(c => c.ValorDifAliqICMS);
                    NUM_PARC.Value = encerramento.Key.ParcelaId.ToString().PadLeft(3, '0');
                    VL_PARC_PASS.Value = encerramento.Sum(c => c.ValorPrevistoApropriacao);
                    AppendLine(stringBuilder);
                }

                // With no qualifying movement before or inside the period, an SI line is still
                // written, using the asset's own ValorICMS as the operation value and zero for the
                // other three values.
                if (!ciapMovSI.Any() && !ciapImSI.Any())
                {
                    COD_IND_BEM.Value = ciapBem.CodBem;
                    DT_MOV.Value = _fiscalStore.DataInicio;
                    TIPO_MOV.Value = "SI";
                    VL_IMOB_ICMS_OP.Value = ciapBem.ValorICMS;
                    VL_IMOB_ICMS_ST.Value = 0m;
                    VL_IMOB_ICMS_FRT.Value = 0m;
                    VL_IMOB_ICMS_DIF.Value = 0m;
                    NUM_PARC.Value = encerramento.Key.ParcelaId.ToString().PadLeft(3, '0');
                    VL_PARC_PASS.Value = encerramento.Sum(c => c.ValorPrevistoApropriacao);
                    AppendLine(stringBuilder);
                }

                // BA, AT, PE and OT movements inside the period are grouped by type, giving one
                // line per type dated by that type's earliest movement. These lines leave NUM_PARC
                // empty and VL_PARC_PASS null.
                var ciapBemOts = _fiscalStore.CiapBensMov
                    .Where(c => c.CiapBemId == ciapBem.ID)
                    .Where(c => (c.TipoMovId == "BA" || c.TipoMovId == "AT" || c.TipoMovId == "PE" || c.TipoMovId == "OT") && 
                                c.DataMov >= _fiscalStore.DataInicio && c.DataMov <= _fiscalStore.DataFinal)
                    .GroupBy(c=>c.TipoMovId).ToList();

                foreach (var ciapBemOt in ciapBemOts)
                {
                    COD_IND_BEM.Value = ciapBem.CodBem;
                    DT_MOV.Value = ciapBemOt.Min(c => c.DataMov);
                    TIPO_MOV.Value = ciapBemOt.Key;
                    VL_IMOB_ICMS_OP.Value = ciapBemOt.Sum(c => c.ValorICMSRecuperar);
                    VL_IMOB_ICMS_ST.Value = ciapBemOt.Sum(c => c.ValorICMSSt);
                    VL_IMOB_ICMS_FRT.Value = ciapBemOt.Sum(c => c.ValorICMSFrete);
                    VL_IMOB_ICMS_DIF.Value = ciapBemOt.Sum(c => c.ValorDifAliqICMS);
                    NUM_PARC.Value = string.Empty;
                    VL_PARC_PASS.Value = null;
                    AppendLine(stringBuilder);
                }

                // Parcel 48 with no BA, AT, PE or OT movement in the period still gets a BA line
                // dated DataFinal with all values null.
                if (encerramento.Key.ParcelaId == 48 && !ciapBemOts.Any())
                {
                    COD_IND_BEM.Value = ciapBem.CodBem;
                    DT_MOV.Value = _fiscalStore.DataFinal;
                    TIPO_MOV.Value = "BA";
                    VL_IMOB_ICMS_OP.Value = null;
                    VL_IMOB_ICMS_ST.Value = null;
                    VL_IMOB_ICMS_FRT.Value = null;
                    VL_IMOB_ICMS_DIF.Value = null;
                    NUM_PARC.Value = string.Empty;
                    VL_PARC_PASS.Value = null;
                    AppendLine(stringBuilder);
                }

                // The group's closing details travel to the child records as the first key
                // element, which is where RegistroG126 reads them.
                FiscalExtensions.Append(RegistroFilhos, stringBuilder, encerramento.ToList());
            }
        }

        private void BlocoGMovimentoImportacao(IStringBuilder stringBuilder)
        {
            // Each imported item gives one line, built from its first movement. An item with no
            // movements falls back to a new BlocoGMovimento, whose default values fill the line.
            // Every movement of the item is then passed to the children.
            foreach (var blocoGMovimento in _fiscalStore.BlocoGPeriodo.Items)
            {
                var movimentos = blocoGMovimento.Movimentos.FirstOrDefault() ?? new BlocoGMovimento();

                COD_IND_BEM.Value = blocoGMovimento.CodigoItem;
                DT_MOV.Value = movimentos.DataMovimento;
                TIPO_MOV.Value = movimentos.TipoMovimento;
                VL_IMOB_ICMS_OP.Value = movimentos.ValorIcmsOperacaoPropria;
                VL_IMOB_ICMS_ST.Value = movimentos.ValorIcmsStOperacaoPropria;
                VL_IMOB_ICMS_FRT.Value = movimentos.ValorIcmsFrete;
                VL_IMOB_ICMS_DIF.Value = movimentos.ValorIcmsDifAliq;
                NUM_PARC.Value = movimentos.NumeroParcela.ToString().PadLeft(3, '0');
                VL_PARC_PASS.Value = movimentos.ValorParcela;
                AppendLine(stringBuilder);

                var blocoGMovimentos = blocoGMovimento.Movimentos.ToList();
                FiscalExtensions.Append(RegistroFilhos, stringBuilder, blocoGMovimentos);
            }
        }

        public void Append(IStringBuilder stringBuilder, List<BlocoGMovimento> movimentos)
        {
            
        }

        

        /// <summary>
        /// Propriedade obrigatoria pois o registro G125 se relaciona apenas com G126
        /// </summary>
        public List<IRegistroFilhoCiap> RegistroFilhos { get; set; }
    }
}
