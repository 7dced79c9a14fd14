/*
 * Describes record 1400 as four Numerico fields, QTD_TOT_SAIDA, VL_TOT_ICMS_EFETIVO,
 * VL_CONFRONTO_ICMS_ENTRADA and APUR_ICMSST_RECUPERAR_RESSARCIR, built with each instance and
 * handed to the base Registro by the constructor.
 */
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1400 : Registro
    {
        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly Numerico _qtd_Tot_Saida = new Numerico("QTD_TOT_SAIDA", 1, true, true, 3);
        private readonly Numerico _vl_Tot_ICMS_Efetivo = new Numerico("VL_TOT_ICMS_EFETIVO", 1, true, false, 2);
        private readonly Numerico _vl_Confronto_ICMS_Entrada = new Numerico("VL_CONFRONTO_ICMS_ENTRADA", 1, true, false, 2);
        private readonly Numerico _apur_ICMSST_Recuperar_Ressarcir = new Numerico("APUR_ICMSST_RECUPERAR_RESSARCIR", 1, true, false, 2);

        public Registro1400(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore) : base("1400")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            NotIncludeLineDelimiter = true;
            // Field initialisers run before the constructor body, so all four fields already exist
            // when AddFields registers them.
            AddFields();
        }

        private void AddFields()
        {
            // The order of these calls is the order in which the fields are handed to the base
            // Registro.
            AddField(_qtd_Tot_Saida);
            AddField(_vl_Tot_ICMS_Efetivo);
            AddField(_vl_Confronto_ICMS_Entrada);
            AddField(_apur_ICMSST_Recuperar_Ressarcir);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
