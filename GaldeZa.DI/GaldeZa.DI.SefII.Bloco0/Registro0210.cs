/*
 * Item-level child of "0210" with eight fields, reached from the parent's per-item loop through
 * IRegistroItem. Append(stringBuilder, item) keeps the current Item in _item and forwards to the
 * params overload, which has an empty body here.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0210 : Registro, IRegistroItem
    {
        private readonly IStoreSef _parameterSef;
        private Item _item;

        private readonly Campos.Alpha _codItemComp = new Campos.Alpha("COD_ITEM_COMP");
        private readonly Campos.Alpha _unidItem = new Campos.Alpha("UNID_ITEM");
        private readonly Campos.Numerico _qtdComp = new Campos.Numerico("QTD_COMP", 1);
        private readonly Campos.Alpha _unidComp = new Campos.Alpha("UNID_COMP");
        private readonly Campos.NumericoData _dataInicComp = new Campos.NumericoData("DT_INI_COMP");
        private readonly Campos.NumericoData _dataFinComp = new Campos.NumericoData("DT_FIN_COMP");
        private readonly Campos.Numerico _indAlt = new Campos.Numerico("IND_ALT", 1);
        private readonly Campos.Numerico _txAlt = new Campos.Numerico("TX_ALT", 1);

        public Registro0210(IStoreSef parameterSef) : base("0210")
        {
            _parameterSef = parameterSef;
            AddField();
        }

        /// <summary>
        /// Registers the eight fields in the sequence below, which follows the field names
        /// alphabetically rather than their declaration order.
        /// </summary>
        private void AddField()
        {
            this.AddField(_codItemComp);
            this.AddField(_dataFinComp);
            this.AddField(_dataInicComp);
            this.AddField(_indAlt);
            this.AddField(_qtdComp);
            this.AddField(_txAlt);
            this.AddField(_unidComp);
            this.AddField(_unidItem);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, Item item)
        {
            _item = item;
            // A single argument binds to the params overload, not to this method, so the call does
            // not recurse.
            Append(stringBuilder);
        }
    }
}
