/*
 * Item-level child of "0205" with four fields, run from the parent's per-item loop through
 * IRegistroItem. The item overload stores the given Item in _item and then calls the params
 * overload, whose body here is empty.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using Campos = GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0205 : Registro, IRegistroItem
    {
        private readonly IStoreSef _parameterSef;
        private Item _item;

        private readonly Campos.Alpha _codItemAnt = new Campos.Alpha("COD_ITEM_ANT");
        private readonly Campos.Alpha _descItemAnt = new Campos.Alpha("DESC_ITEM_ANT");
        private readonly Campos.NumericoData _dataIni = new Campos.NumericoData("DATA_INI");
        private readonly Campos.NumericoData _dataFin = new Campos.NumericoData("DATA_FIN");

        public Registro0205(IStoreSef parameterSef) : base("0205")
        {
            _parameterSef = parameterSef;
            AddField();
        }

        private void AddField()
        {
            this.AddField(_codItemAnt);
            this.AddField(_descItemAnt);
            this.AddField(_dataIni);
            this.AddField(_dataFin);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

        }

        public void Append(IStringBuilder stringBuilder, Item item)
        {
            _item = item;
            // With one argument this binds to the params Append overload in expanded form, not
            // back to Append(IStringBuilder, Item), so there is no recursion.
            Append(stringBuilder);
        }
    }
}
