/*
 * Defines the layout of record 1010: five field objects (item code, unit, quantity, total item
 * value, complementary text) are created with each instance and handed to the base Registro by the
 * constructor.
 */
using GaldeZa.DI.Helpers;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Infra.Helpers;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1010 : Registro
    {
        #region Declarations

        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        
        private readonly Alpha _cod_Item = new Alpha("COD_ITEM", 60, false, true, null);
        
        private readonly Alpha _unid_Item = new Alpha("UNID_ITEM", 10, false, true, null);
        
        private readonly Numerico _qtd = new Numerico("QTD", 1, true, false, 3);
        
        private readonly Numerico _vl_Total_Item = new Numerico("VL_TOTAL_ITEM", 1, true, false, 2);

        private readonly Alpha _txt_Compl = new Alpha("TXT_COMPL", 100, false, false, null);

        #endregion

        #region Constructor

        public Registro1010(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore) : 
            base("1010")
        {
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            NotIncludeLineDelimiter = true;

            // Fields are registered once, after the store and the delimiter flag are set, and each
            // instance owns its own field objects.
            AddFields();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The base record receives the fields in this call sequence, so reordering the calls
        /// changes the sequence it holds.
        /// </summary>
        private void AddFields()
        {
            AddField(_cod_Item);
            AddField(_unid_Item);
            AddField(_qtd);
            AddField(_vl_Total_Item);
            AddField(_txt_Compl);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
        #endregion
    }
}
